using System;
using System.Runtime.InteropServices;

namespace Nettention.Proud
{

	/// <summary>
	/// This is interface object for ProudNet client core.
	/// It represents ProudNet client runtime.
	/// </summary>
	public class NativeNetClient : IDisposable {
	  /// <summary>
	  /// Handle to the native client. HandleRef keeps this wrapper reachable while a native call
	  /// that uses the pointer is still running.
	  /// </summary>
	  private HandleRef swigCPtr;
	  /// <summary>
	  /// When true, Dispose deletes the native client. When false, only the handle is cleared and
	  /// the native side keeps the object.
	  /// </summary>
	  protected bool swigCMemOwn;

	  public NativeNetClient(IntPtr cPtr, bool cMemoryOwn) {
		swigCMemOwn = cMemoryOwn;
		swigCPtr = new HandleRef(this, cPtr);
	  }

	  /// <summary>
	  /// This is the finalizer path. It releases the native object when the wrapper was never
	  /// disposed explicitly.
	  /// </summary>
	  ~NativeNetClient() {
	  Dispose();
	  }

	  /// <summary>
	  /// Dispose
	  /// </summary>
	  public virtual void Dispose() {
		lock(this) {
		  // A zero handle makes any later Dispose call a no-op. That covers an explicit call
		  // followed by the finalizer.
		  if (swigCPtr.Handle != IntPtr.Zero) {
			if (swigCMemOwn) {
			  // The flag is cleared before the delete, so a second pass cannot delete the same
			  // native object again.
			  swigCMemOwn = false;
			  ProudNetClientPluginPINVOKE.delete_NativeNetClient(swigCPtr);
			}
			swigCPtr = new HandleRef(null, IntPtr.Zero);
		  }
		  GC.SuppressFinalize(this);
		}
	  }

	  /// <summary>
	  /// Create NativeNetClient
	  /// </summary>
	  /// <returns>NativeNetClient instance</returns>
	internal static NativeNetClient Create(bool cMemoryOwn)
	{
	  IntPtr cPtr = ProudNetClientPluginPINVOKE.NativeNetClient_Create();
	  // A zero pointer from the native factory gives null rather than a wrapper around a zero
	  // handle.
	  if( cPtr == IntPtr.Zero ) return null;
	  return new NativeNetClient(cPtr, cMemoryOwn);
	}
	
	/// <summary>
	/// Shutdowns ProudNet runtime immediately.
	/// </summary>
	internal void Disconnect() {
	ProudNetClientPluginPINVOKE.NativeNetClient_Disconnect__SWIG_0(swigCPtr);
	}

	public virtual HostID GetLocalHostID() {
	  return (HostID)ProudNetClientPluginPINVOKE.NativeNetClient_GetLocalHostID(swigCPtr);
	}

	/// <summary>
	/// This function indicates whether the client has a connection to the ProudNetServer.
	/// It returns FALSE if the client has no connection to the ProudNetServer.
	/// </summary>
	/// <returns>true if the client has a connection to the ProudNetServer, false otherwise</returns>
	public bool HasServerConnection()
	{
	  return ProudNetClientPluginPINVOKE.NativeNetClient_HasServerConnection(swigCPtr);
	}
	
	/// <summary>
	/// Connects to the ProudNetServer with specifying connection parameters and protocol version.
	/// </summary>
	/// <param name="param">connection parameters</param>
	/// <returns>when synchronous connect is success, return value is true</returns>
	internal bool Connect(NetConnectionParam param) {
	  bool ret = ProudNetClientPluginPINVOKE.NativeNetClient_Connect__SWIG_0(swigCPtr, NetConnectionParam.getCPtr(param));
	  // Native errors are held as a pending exception during the call and rethrown here on the
	  // managed caller's stack.
	  if (ProudNetClientPluginPINVOKE.SWIGPendingException.Pending) throw ProudNetClientPluginPINVOKE.SWIGPendingException.Retrieve();
	  return ret;
	  }
	
	/// <summary>
	/// Executes ProudNet network subsystem. If ProudNetClient runs in
	/// timer mode, this function should be called in single client loop
	/// periodically.
	/// </summary>
	public void FrameMove() {
	  ProudNetClientPluginPINVOKE.NativeNetClient_FrameMove__SWIG_0(swigCPtr);
	  if (ProudNetClientPluginPINVOKE.SWIGPendingException.Pending) throw ProudNetClientPluginPINVOKE.SWIGPendingException.Retrieve();
	}
	
	/// <summary>
	/// It sets NetClientEvent object.
	/// ProudNetClient will call that event object when joining / leaving other peers event/errors occur.
	/// </summary>
	/// <param name="obj">NetClientEvent object to set</param>
	public void SetEventSink(IntPtr obj) {
	  ProudNetClientPluginPINVOKE.NativeNetClient_SetEventSink(swigCPtr, obj);
	  if (ProudNetClientPluginPINVOKE.SWIGPendingException.Pending) throw ProudNetClientPluginPINVOKE.SWIGPendingException.Retrieve();
	}

	/// <summary>
	/// Sets RMI Proxy.
	/// </summary>
	/// <param name="obj">RMI Proxy object to register</param>
	public void AttachProxy(IntPtr obj) {
	  ProudNetClientPluginPINVOKE.NativeNetClient_AttachProxy(swigCPtr, obj);
	  if (ProudNetClientPluginPINVOKE.SWIGPendingException.Pending) throw ProudNetClientPluginPINVOKE.SWIGPendingException.Retrieve();
	}

	/// <summary>
	/// Registers RMI stub.
	/// </summary>
	/// <param name="obj">RMI stub object to register</param>
	public void AttachStub(IntPtr obj) {
	  ProudNetClientPluginPINVOKE.NativeNetClient_AttachStub(swigCPtr, obj);
	  if (ProudNetClientPluginPINVOKE.SWIGPendingException.Pending) throw ProudNetClientPluginPINVOKE.SWIGPendingException.Retrieve();
	}

	internal int GetRecentReliablePingMs(HostID remoteHostID) {
	  return ProudNetClientPluginPINVOKE.NativeNetClient_GetRecentReliablePingMs(swigCPtr, (int)remoteHostID);
	}
	
  }
}
