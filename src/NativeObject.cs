using System;
using System.Runtime.InteropServices;

/// <summary>
/// Wraps a native filter object handle. Only an owning wrapper frees the handle, on Dispose or
/// finalization.
/// </summary>
public sealed class NativeObject : IDisposable
{
	private IntPtr handle;

	private bool disposed = false;

	/// <summary>
	/// A non-owning wrapper never frees its handle, so whoever handed it over remains responsible
	/// for releasing it.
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
		// The finalizer runs only if Dispose was never called, because Dispose suppresses
		// finalization.
		Dispose(false);
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// The disposed flag ensures Free runs at most once.
	/// </summary>
	private void Dispose(bool disposing)
	{
		bool flag = !disposed;
		if (flag)
		{
			bool flag2 = isOwner;
			if (flag2)
			{
				Free();
			}
			disposed = true;
		}
	}

	public static NativeObject Create(ProtocolObjectType type, int streamCount)
	{
		// The returned handle is not checked, so a zero handle produces a wrapper whose Free does
		// nothing.
		NativeObject result = new NativeObject(PFObject_create(type, streamCount), isOwner: true);
		return result;
	}

	public IntPtr GetHandle()
	{
		IntPtr result = handle;
		return result;
	}

	public ProtocolObjectType GetObjectType()
	{
		ProtocolObjectType result = (ProtocolObjectType)PFObject_getType(handle);
		return result;
	}

	public void SetObjectType(ProtocolObjectType type)
	{
		PFObject_setType(handle, type);
	}

	public bool IsReadOnly()
	{
		bool result = PFObject_isReadOnly(handle) != 0;
		return result;
	}

	public void SetReadOnly(bool readOnly)
	{
		PFObject_setReadOnly(handle, readOnly ? 1 : 0);
	}

	public int GetStreamCount()
	{
		int result = PFObject_getStreamCount(handle);
		return result;
	}

	public ProtocolStream GetStream(int index)
	{
		IntPtr intPtr = PFObject_getStream(handle, index);
		// Returns null when the native side has no stream at that index.
		ProtocolStream result = (intPtr != IntPtr.Zero) ? new ProtocolStream(intPtr) : null;
		return result;
	}

	public void Clear()
	{
		PFObject_clear(handle);
	}

	public NativeObject Clone()
	{
		IntPtr intPtr = PFObject_clone(handle);
		// The clone is owned by the new wrapper and must be disposed separately from this one.
		// Null means cloning failed.
		NativeObject result = (intPtr != IntPtr.Zero) ? new NativeObject(intPtr, isOwner: true) : null;
		return result;
	}

	public NativeObject Detach()
	{
		IntPtr intPtr = PFObject_detach(handle);
		// The detached object is owned by the returned wrapper. Null means nothing was detached.
		NativeObject result = (intPtr != IntPtr.Zero) ? new NativeObject(intPtr, isOwner: true) : null;
		return result;
	}

	public void Free()
	{
		// The handle is zeroed after freeing, so a repeated Free or a later Dispose does not free
		// it twice.
		bool flag = handle != IntPtr.Zero;
		if (flag)
		{
			PFObject_free(handle);
			handle = IntPtr.Zero;
		}
	}
}
