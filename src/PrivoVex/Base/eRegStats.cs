namespace PrivoVex.Base
{
    /// <summary>
    /// Registration status held by RegDetails.
    /// </summary>
    public enum eRegStats
    {
        Trial,
        Registered,
        TrialExpired,
        SubscriptionExpired,
        Free
    }
}
