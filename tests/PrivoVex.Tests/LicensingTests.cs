/*
 * Checks the tray expiry notice's wording for trial versus registered users, and RelayCommand's
 * action and predicate wiring.
 */
using System.Collections.Generic;
using App;
using App.Licensing;
using PrivoVex.Base;
using Xunit;

public class LicensingTests
{
    [Fact]
    public void TrayNoticeTellsTrialFromSubscriptionExpiry()
    {
        // AppGlobals.oRegDetails is shared global state, so the test swaps in a fresh RegDetails
        // and restores the saved one in finally, leaving other tests unaffected.
        var saved = AppGlobals.oRegDetails;
        try
        {
            AppGlobals.oRegDetails = new RegDetails();
            AppGlobals.oRegDetails.RegStatus(eRegStats.TrialExpired);
            var notice = new TrayTrialExpiredViewModel();
            Assert.Equal("Your free trial has expired.", notice.sAppStatus);

            var changed = new List<string>();
            notice.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            // Assigning sAppStatus must raise PropertyChanged exactly once, naming that property.
            notice.sAppStatus = "x";
            Assert.Equal(new[] { "sAppStatus" }, changed);

            AppGlobals.oRegDetails.RegStatus(eRegStats.Registered);
            // With status Registered, a newly built notice gives the subscription wording instead.
            Assert.Equal("Your subscription has expired.", new TrayTrialExpiredViewModel().sAppStatus);
        }
        finally
        {
            AppGlobals.oRegDetails = saved;
        }
    }

    [Fact]
    public void CommandRunsItsActionAndAsksItsPredicate()
    {
        object ran = null;
        var command = new RelayCommand(p => ran = p, p => (int)p > 1);
        Assert.False(command.CanExecute(1));
        Assert.True(command.CanExecute(2));
        command.Execute(7);
        Assert.Equal(7, ran);
        Assert.True(new RelayCommand(p => { }, null).CanExecute(null));
    }
}
