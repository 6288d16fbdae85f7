/// <summary>
/// Abstract base that holds one string, one bool and one short. Anyone can read them through the
/// Get methods, but only the constructor or a subclass can change them, and each subclass supplies
/// Run.
/// </summary>
public abstract class ConfigItemBase
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private bool boolValue;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private string stringValue;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private short shortValue;

	public abstract void Run();

	/// <summary>
	/// The constructor is internal, so only types in this assembly can derive from this class.
	/// </summary>
	internal ConfigItemBase(string stringValue, bool boolValue, short shortValue)
	{
		SetStringValue(stringValue);
		SetBoolValue(boolValue);
		SetShortValue(shortValue);
	}

	public bool GetBoolValue()
	{
		return boolValue;
	}

	protected void SetBoolValue(bool value)
	{
		boolValue = value;
	}

	public string GetStringValue()
	{
		return stringValue;
	}

	protected void SetStringValue(string value)
	{
		stringValue = value;
	}

	public short GetShortValue()
	{
		return shortValue;
	}

	protected void SetShortValue(short value)
	{
		shortValue = value;
	}
}
