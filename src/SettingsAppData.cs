using System.Collections.Generic;
using PrivoVex.Settings;

/// <summary>
/// The user's settings that AppGlobals holds for the running program.
/// </summary>
public sealed class SettingsAppData
{
    /// <summary>
    /// The user's custom rules.
    /// </summary>
    public List<FilterRule> lstFilterRules = new List<FilterRule>();
}
