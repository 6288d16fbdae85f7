/*
 * Holds one block rule's settings (category, weight, pattern, port bounds, several flags and text)
 * in private fields reached only through paired Get and Set methods. Each setter stores its value
 * exactly as given, with no checks and no reference to other fields. Each getter returns the
 * stored value unchanged. Until set, each field keeps its type's default: zero, false or null.
 */
using static global::PrivoVex.Base.cEnums;
using System;

public sealed class BlockRuleSettings
{
    private eBlockCategory _category;
    private Int32 _weight;
    private String _pattern;
    /// <summary>
    /// Int16 spans -32768 to 32767, so port numbers above 32767 cannot be held here as positive
    /// values.
    /// </summary>
    private Int16 _minPort;
    private Int16 _maxPort;
    private Boolean _isEnabled;
    private String _description;
    private Boolean _isLogged;
    private String _reason;
    private Boolean _isNotified;

    #region Get/Set_Props
    public eBlockCategory GetCategory()
    {
        eBlockCategory ret = _category;
        return ret;
    }

    public void SetCategory(eBlockCategory value)
    {
        _category = value;
    }

    public Int32 GetWeight()
    {
        Int32 ret = _weight;
        return ret;
    }

    public void SetWeight(Int32 value)
    {
        _weight = value;
    }

    public String GetPattern()
    {
        String ret = _pattern;
        return ret;
    }

    public void SetPattern(String value)
    {
        _pattern = value;
    }

    public Int16 GetMinPort()
    {
        Int16 ret = _minPort;
        return ret;
    }

    /// <summary>
    /// The new minimum is not compared with the maximum, so callers decide whether min must not
    /// exceed max.
    /// </summary>
    public void SetMinPort(Int16 value)
    {
        _minPort = value;
    }

    public Int16 GetMaxPort()
    {
        Int16 ret = _maxPort;
        return ret;
    }

    public void SetMaxPort(Int16 value)
    {
        _maxPort = value;
    }

    public Boolean GetIsEnabled()
    {
        Boolean ret = _isEnabled;
        return ret;
    }

    public void SetIsEnabled(Boolean value)
    {
        _isEnabled = value;
    }

    public String GetDescription()
    {
        String ret = _description;
        return ret;
    }

    public void SetDescription(String value)
    {
        _description = value;
    }

    public Boolean GetIsLogged()
    {
        Boolean ret = _isLogged;
        return ret;
    }

    public void SetIsLogged(Boolean value)
    {
        _isLogged = value;
    }

    public String GetReason()
    {
        String ret = _reason;
        return ret;
    }

    public void SetReason(String value)
    {
        _reason = value;
    }

    public Boolean GetIsNotified()
    {
        Boolean ret = _isNotified;
        return ret;
    }

    public void SetIsNotified(Boolean value)
    {
        _isNotified = value;
    }

    #endregion Get/Set_Props
}
