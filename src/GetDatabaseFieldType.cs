/// <summary>
/// How ProfileStore stores a value given as a string: BitField as a boolean or number, counter as
/// text.
/// </summary>
public enum GetDatabaseFieldType : byte
{
    BitField = 1,
    counter = 2
}
