using System;
using System.Runtime.InteropServices;

namespace Nettention.Proud
{
	
	public class NetConnectionParam : IDisposable {
	  private HandleRef swigCPtr;
	  protected bool swigCMemOwn;

	  public NetConnectionParam(IntPtr cPtr, bool cMemoryOwn) {
		swigCMemOwn = cMemoryOwn;
		swigCPtr = new HandleRef(this, cPtr);
	  }

	  /// <summary>
	  /// Allocates and owns a native parameter object, so Dispose frees it.
	  /// </summary>
	  public NetConnectionParam() : this(ProudNetClientPluginPINVOKE.new_NetConnectionParam(), true) {
	  }

	  /// <summary>
	  /// A null object maps to a zero handle. NetClient.Connect rejects null before reaching this.
	  /// </summary>
	  public static HandleRef getCPtr(NetConnectionParam obj) {
		return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
	  }

	  ~NetConnectionParam() {
	  Dispose();
	  }

	  /// <summary>
	  /// Dispose
	  /// </summary>
	  public virtual void Dispose() {
		lock(this) {
		  if (swigCPtr.Handle != IntPtr.Zero) {
			if (swigCMemOwn) {
			  swigCMemOwn = false;
			  ProudNetClientPluginPINVOKE.delete_NetConnectionParam(swigCPtr);
			}
			swigCPtr = new HandleRef(null, IntPtr.Zero);
		  }
		  GC.SuppressFinalize(this);
		}
	  }
	  
	  /// <summary>
	  /// Name of the server to connect.
	  /// IP address or host name must be passed.
	  /// </summary>
	  public string serverIP {
		// Write-only. A native error raised during the set is rethrown here as a managed
		// exception.
		set {
		  ProudNetClientPluginPINVOKE.NetConnectionParam_serverIP_set(swigCPtr, value);
		  if (ProudNetClientPluginPINVOKE.SWIGPendingException.Pending) throw ProudNetClientPluginPINVOKE.SWIGPendingException.Retrieve();
		} 
	  }

	  /// <summary>
	  /// Server's TCP port to connect
	  /// </summary>
	  public ushort serverPort {
		// A ushort limits the port to 0..65535, and NetClient.Connect rejects 0.
		set {
		  ProudNetClientPluginPINVOKE.NetConnectionParam_serverPort_set(swigCPtr, value);
		} 
		get {
		  return ProudNetClientPluginPINVOKE.NetConnectionParam_serverPort_get(swigCPtr);
		} 
	  }

	  /// <summary>
	  /// Protocol version info. Used to detect protocol version conflict between client and server.
	  /// </summary>
	  public Guid protocolVersion {
		get {
		  IntPtr cPtr = ProudNetClientPluginPINVOKE.NetConnectionParam_protocolVersion_get(swigCPtr);
		  // This Guid is built from a native pointer without ownership and can be null, so it is a
		  // wrapper type rather than System.Guid.
		  return (cPtr == IntPtr.Zero) ? null : new Guid(cPtr, false);
		} 
	  }

	  /// <summary>
	  /// If set to true, ProudNetClient attempts to reconnect with server automatically
	  /// right after the connection loss.
	  /// It continues to attempt to recover it until HostID_Server becomes unrecoverable.
	  /// </summary>
	  public bool enableAutoConnectionRecovery {
		// Write-only; the value set cannot be read back through this wrapper.
		set {
		  ProudNetClientPluginPINVOKE.NetConnectionParam_enableAutoConnectionRecovery_set(swigCPtr, value);
		} 
	  }
	}

}
