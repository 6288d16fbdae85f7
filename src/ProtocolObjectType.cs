/// <summary>
/// The kind of a native filter object, an int on the native side.
/// </summary>
public enum ProtocolObjectType
{
    Null = 0,
    HttpRequest = 1,
    HttpResponse = 2
}
