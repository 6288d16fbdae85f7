using System;
using System.Threading;
using PrivoVex.Data;
using PrivoVex.Stubs;
using Xunit;
using static PrivoVex.Base.cEnums;

public class DispatcherTests
{
    private readonly string address = "net.tcp://127.0.0.1:" + TestEnv.FreePort() + "/PrivoVex/ClientService";

    public DispatcherTests()
    {
        TestEnv.ClearRegistry();
        TestEnv.SetRegistry("urlclientservice", address);
    }

    private static cBlockData Block(string category) => new cBlockData { sBlockCategory = category, nBlockURL = "http://ads.example/a.js", sProductName = "Browser" };

    /// <summary>
    /// Mono's WCF client leaves an ambient transaction on the thread of a call that failed, which
    /// would reach the tests that run on that thread later: each call runs on a thread of its own.
    /// </summary>
    private static eErrorCodes Call(Func<eErrorCodes> submit)
    {
        var result = eErrorCodes.NONE;
        var thread = new Thread(() => result = submit());
        thread.Start();
        thread.Join();
        return result;
    }

    /// <summary>
    /// Holds the gate's write lock on another thread while the action runs.
    /// </summary>
    private static void WhileHeld(PrivoVex.Utility.SyncGate<eErrorCodes> gate, Action action)
    {
        var held = new ManualResetEventSlim();
        var release = new ManualResetEventSlim();
        var holder = new Thread(() => { gate._requestModifier.EnterWriteLock(); held.Set(); release.Wait(); gate._requestModifier.ExitWriteLock(); });
        holder.Start();
        held.Wait();
        try
        {
            action();
        }
        finally
        {
            release.Set();
            holder.Join();
        }
    }

    [Fact]
    public void RequestsReachTheClientService()
    {
        using (var service = new ClientService(address))
        {
            var dispatcher = new FirewallRequestDispatcher();
            Assert.Equal(eErrorCodes.SUCCESS, Call(() => dispatcher.SubmitBlockData(Block("Ads"), new cBlockDataCount { nAdBlockerCount = 1 })));
            Assert.Equal(eErrorCodes.SUCCESS, Call(() => dispatcher.SubmitBlockData(Block("Ads"), new cBlockDataCount())));
            Assert.Equal(eErrorCodes.SUCCESS, Call(() => dispatcher.SubmitBlockData(Block("Tracker"), null)));
            Assert.Equal(eErrorCodes.SUCCESS, Call(() => dispatcher.SubmitUrlDetails(new cURLDetails { sURL = "http://example.com/" })));
            Assert.Equal(eErrorCodes.SUCCESS, Call(() => dispatcher.SubmitAllowBlockerRequest()));
            Assert.Equal(2, service.BlockCount("Ads"));
            Assert.Equal(1, service.BlockCount("Tracker"));

            // Missing data is refused by the service and leaves the gate free.
            Assert.Equal(eErrorCodes.INVALID_DATA, Call(() => dispatcher.SubmitBlockData(null, null)));
            Assert.Equal(eErrorCodes.INVALID_DATA, Call(() => dispatcher.SubmitUrlDetails(null)));
            Assert.Equal(eErrorCodes.SUCCESS, Call(() => dispatcher.SubmitBlockData(Block("Ads"), null)));
        }
    }

    [Fact]
    public void AServiceThatIsNotRunningGivesAFailureAndFreesTheGate()
    {
        var dispatcher = new FirewallRequestDispatcher();
        Assert.Equal(eErrorCodes.FAILED, Call(() => dispatcher.SubmitBlockData(Block("Ads"), null)));
        Assert.Equal(eErrorCodes.FAILED, Call(() => dispatcher.SubmitUrlDetails(new cURLDetails())));
        foreach (var gate in new[] { dispatcher.blockAccess, dispatcher.urlAccess })
        {
            Assert.True(gate._requestModifier.TryEnterWriteLock(0));
            gate._requestModifier.ExitWriteLock();
        }

        // Once the service runs, the same dispatcher reaches it.
        using (new ClientService(address))
            Assert.Equal(eErrorCodes.SUCCESS, Call(() => dispatcher.SubmitAllowBlockerRequest()));
    }

    [Fact]
    public void ACallWhileItsGateIsHeldIsRefused()
    {
        using (new ClientService(address))
        {
            var dispatcher = new FirewallRequestDispatcher();
            WhileHeld(dispatcher.blockAccess, () =>
            {
                Assert.Equal(eErrorCodes.REQUEST_ALREADY_IN_PROCESS, Call(() => dispatcher.SubmitBlockData(Block("Ads"), null)));
                Assert.Equal(eErrorCodes.REQUEST_ALREADY_IN_PROCESS, Call(() => dispatcher.SubmitAllowBlockerRequest()));
                // URL details go through their own gate.
                Assert.Equal(eErrorCodes.SUCCESS, Call(() => dispatcher.SubmitUrlDetails(new cURLDetails { sURL = "http://example.com/" })));
            });
            WhileHeld(dispatcher.urlAccess, () => Assert.Equal(eErrorCodes.REQUEST_ALREADY_IN_PROCESS, Call(() => dispatcher.SubmitUrlDetails(new cURLDetails()))));
            Assert.Equal(eErrorCodes.SUCCESS, Call(() => dispatcher.SubmitBlockData(Block("Ads"), null)));
        }
    }
}
