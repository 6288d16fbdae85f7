/*
 * Wraps a handle to a native protocol object from the ProtocolFilters library and forwards each
 * operation to the matching exported function. The isOwner flag decides whether Dispose or the
 * finalizer frees the native object. Create, Clone and Detach return owning wrappers, while a
 * wrapper built from a borrowed handle leaves freeing to whoever owns it. Free clears the handle,
 * so freeing twice does nothing; every other call passes whatever handle is current, which is
 * IntPtr.Zero after Free.
 */
using System;
using System.Runtime.InteropServices;

public sealed class NativeObject : IDisposable
{
	private IntPtr handle;

	private bool disposed = false;

	/// <summary>
	/// When false, Dispose and the finalizer leave the native object alone, but Free is public and
	/// still releases it if called directly.
	/// </summary>
	private bool isOwner;

	[DllImport("ProtocolFilters", EntryPoint = "PFObject_create", CallingConvention = CallingConvention.Cdecl)]
	private static extern IntPtr PFObject_create(ProtocolObjectType type, int streamCount);

	[DllImport("ProtocolFilters", EntryPoint = "PFObject_getType", CallingConvention = CallingConvention.Cdecl)]
	private static extern int PFObject_getType(IntPtr obj);

	[DllImport("ProtocolFilters", EntryPoint = "PFObject_setType", CallingConvention = CallingConvention.Cdecl)]
	private static extern void PFObject_setType(IntPtr obj, ProtocolObjectType type);

	[DllImport("ProtocolFilters", EntryPoint = "PFObject_isReadOnly", CallingConvention = CallingConvention.Cdecl)]
	private static extern int PFObject_isReadOnly(IntPtr obj);

	[DllImport("ProtocolFilters", EntryPoint = "PFObject_setReadOnly", CallingConvention = CallingConvention.Cdecl)]
	private static extern int PFObject_setReadOnly(IntPtr obj, int readOnly);

	[DllImport("ProtocolFilters", EntryPoint = "PFObject_getStreamCount", CallingConvention = CallingConvention.Cdecl)]
	private static extern int PFObject_getStreamCount(IntPtr obj);

	[DllImport("ProtocolFilters", EntryPoint = "PFObject_getStream", CallingConvention = CallingConvention.Cdecl)]
	private static extern IntPtr PFObject_getStream(IntPtr obj, int index);

	[DllImport("ProtocolFilters", EntryPoint = "PFObject_clear", CallingConvention = CallingConvention.Cdecl)]
	private static extern void PFObject_clear(IntPtr obj);

	[DllImport("ProtocolFilters", EntryPoint = "PFObject_clone", CallingConvention = CallingConvention.Cdecl)]
	private static extern IntPtr PFObject_clone(IntPtr obj);

	[DllImport("ProtocolFilters", EntryPoint = "PFObject_detach", CallingConvention = CallingConvention.Cdecl)]
	private static extern IntPtr PFObject_detach(IntPtr obj);

	[DllImport("ProtocolFilters", EntryPoint = "PFObject_free", CallingConvention = CallingConvention.Cdecl)]
	private static extern void PFObject_free(IntPtr obj);

	public NativeObject(IntPtr handle, bool isOwner)
	{
		this.handle = handle;
		this.isOwner = isOwner;
	}

	~NativeObject()
	{
		Dispose(false);
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Shared by Dispose and the finalizer; the disposed flag turns a second call into a no-op, and
	/// Free itself also ignores a zero handle.
	/// </summary>
	private void Dispose(bool disposing)
	{
		if (!disposed)
		{
			if (isOwner)
			{
				Free();
			}
			disposed = true;
		}
	}

	/// <summary>
	/// The returned pointer is wrapped without a zero check, unlike the results of Clone and
	/// Detach.
	/// </summary>
	public static NativeObject Create(ProtocolObjectType type, int streamCount)
	{
		return new NativeObject(PFObject_create(type, streamCount), isOwner: true);
	}

	public IntPtr GetHandle()
	{
		return handle;
	}

	public ProtocolObjectType GetObjectType()
	{
		return (ProtocolObjectType)PFObject_getType(handle);
	}

	public void SetObjectType(ProtocolObjectType type)
	{
		PFObject_setType(handle, type);
	}

	public bool IsReadOnly()
	{
		return PFObject_isReadOnly(handle) != 0;
	}

	public void SetReadOnly(bool readOnly)
	{
		PFObject_setReadOnly(handle, readOnly ? 1 : 0);
	}

	public int GetStreamCount()
	{
		return PFObject_getStreamCount(handle);
	}

	public ProtocolStream GetStream(int index)
	{
		IntPtr intPtr = PFObject_getStream(handle, index);
		// The stream wrapper receives only the pointer and no ownership flag; a zero pointer from
		// the library becomes null.
		return (intPtr != IntPtr.Zero) ? new ProtocolStream(intPtr) : null;
	}

	public void Clear()
	{
		PFObject_clear(handle);
	}

	public NativeObject Clone()
	{
		IntPtr intPtr = PFObject_clone(handle);
		return (intPtr != IntPtr.Zero) ? new NativeObject(intPtr, isOwner: true) : null;
	}

	/// <summary>
	/// The detached handle comes back as a new owning wrapper, while this wrapper keeps its own
	/// handle unchanged.
	/// </summary>
	public NativeObject Detach()
	{
		IntPtr intPtr = PFObject_detach(handle);
		return (intPtr != IntPtr.Zero) ? new NativeObject(intPtr, isOwner: true) : null;
	}

	public void Free()
	{
		if (handle != IntPtr.Zero)
		{
			PFObject_free(handle);
			handle = IntPtr.Zero;
		}
	}
}
