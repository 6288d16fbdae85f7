/// <summary>
/// Details of an address from the IP detail service.
/// </summary>
public sealed class IpDetail
{
    public string postal { get; set; }
}
