using System;

/// <summary>
/// Wraps a native stream handle of a filter object; the object owns the stream.
/// </summary>
public sealed class ProtocolStream
{
    private readonly IntPtr handle;

    public ProtocolStream(IntPtr handle)
    {
        this.handle = handle;
    }
}
