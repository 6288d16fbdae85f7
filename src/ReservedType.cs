/// <summary>
/// Public class with no members beyond an empty parameterless constructor.
/// </summary>
public sealed class ReservedType
{
	public ReservedType()
	{
	}
}
