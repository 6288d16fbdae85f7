/*
 * Exercises NativeObject over its native handle. It covers creation with a type and a stream
 * count, and cloning into an independent handle. It also covers detaching into a new object that
 * empties the source, and releasing a handle only from an owning object.
 */
using System;
using Xunit;

public class NativeObjectTests
{
    [Fact]
    public void CreateKeepsTypeFlagAndStreams()
    {
        using (var obj = NativeObject.Create(ProtocolObjectType.HttpRequest, 2))
        {
            Assert.Equal(ProtocolObjectType.HttpRequest, obj.GetObjectType());
            Assert.Equal(2, obj.GetStreamCount());
            Assert.NotNull(obj.GetStream(0));
            Assert.NotNull(obj.GetStream(1));
            // Indexes outside 0 to count − 1 give null rather than throwing.
            Assert.Null(obj.GetStream(2));
            Assert.Null(obj.GetStream(-1));

            obj.SetObjectType(ProtocolObjectType.HttpResponse);
            Assert.Equal(ProtocolObjectType.HttpResponse, obj.GetObjectType());
            Assert.False(obj.IsReadOnly());
            obj.SetReadOnly(true);
            Assert.True(obj.IsReadOnly());
            // Clear leaves the streams made at creation in place.
            obj.Clear();
            Assert.Equal(2, obj.GetStreamCount());
        }
    }

    [Fact]
    public void CloneStaysApartAndDetachEmptiesTheSource()
    {
        var source = NativeObject.Create(ProtocolObjectType.HttpRequest, 3);
        source.SetReadOnly(true);
        var clone = source.Clone();
        // The clone has its own handle, so changing its type and read-only flag leaves the source
        // as it was.
        Assert.NotEqual(source.GetHandle(), clone.GetHandle());
        Assert.Equal(ProtocolObjectType.HttpRequest, clone.GetObjectType());
        Assert.True(clone.IsReadOnly());
        Assert.Equal(3, clone.GetStreamCount());
        clone.SetObjectType(ProtocolObjectType.HttpResponse);
        clone.SetReadOnly(false);
        Assert.Equal(ProtocolObjectType.HttpRequest, source.GetObjectType());
        Assert.True(source.IsReadOnly());

        // Detach moves the type, the flag and the streams to a new object; afterwards the source
        // reads as type Null with no streams.
        var detached = source.Detach();
        Assert.Equal(ProtocolObjectType.HttpRequest, detached.GetObjectType());
        Assert.True(detached.IsReadOnly());
        Assert.Equal(3, detached.GetStreamCount());
        Assert.Equal(ProtocolObjectType.Null, source.GetObjectType());
        Assert.Equal(0, source.GetStreamCount());
        Assert.Null(source.GetStream(0));

        // Disposing the source doesn't touch the clone's separate handle.
        source.Dispose();
        Assert.Equal(3, clone.GetStreamCount());
        clone.Dispose();
        detached.Dispose();
    }

    [Fact]
    public void OnlyAnOwnerReleasesItsHandleAndOnlyOnce()
    {
        var owner = NativeObject.Create(ProtocolObjectType.HttpRequest, 1);
        // Passing false makes an object that doesn't own the handle, so disposing it leaves the
        // owner's streams intact.
        var borrowed = new NativeObject(owner.GetHandle(), false);
        borrowed.Dispose();
        Assert.Equal(1, owner.GetStreamCount());

        owner.Free();
        Assert.Equal(IntPtr.Zero, owner.GetHandle());
        // With the handle already zero, a second Free and a Dispose change nothing.
        owner.Free();
        owner.Dispose();
        Assert.Equal(IntPtr.Zero, owner.GetHandle());
    }
}
