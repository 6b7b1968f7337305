using System;
using System.Runtime.InteropServices;

namespace Nettention.Proud
{

	/// <summary>
	/// RmiContext object specifies delivery options of the RMI.
	/// </summary>
	public class NativeRmiContext : IDisposable {
	  private HandleRef swigCPtr;
	  protected bool swigCMemOwn;

	  public NativeRmiContext(IntPtr cPtr, bool cMemoryOwn) {
		swigCMemOwn = cMemoryOwn;
		swigCPtr = new HandleRef(this, cPtr);
	  }

	  /// <summary>
	  /// Allocates a fresh native context and owns it, so this wrapper's Dispose frees it.
	  /// </summary>
	  public NativeRmiContext() : this(ProudNetClientPluginPINVOKE.new_NativeRmiContext__SWIG_0(), true) {
	  }

	  public static HandleRef getCPtr(NativeRmiContext obj) {
		// A null context maps to a zero handle, so null can be passed straight through to native
		// calls.
		return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
	  }

	  ~NativeRmiContext() {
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
			  ProudNetClientPluginPINVOKE.delete_NativeRmiContext(swigCPtr);
			}
			swigCPtr = new HandleRef(null, IntPtr.Zero);
		  }
		  GC.SuppressFinalize(this);
		}
	  }

	  /// <summary>
	  /// Indicates whether the RMI is relayed by ProudNetServer
	  /// </summary>
	  public bool relayed {
		set {
		  ProudNetClientPluginPINVOKE.NativeRmiContext_relayed_set(swigCPtr, value);
		} 
		get {
		  return ProudNetClientPluginPINVOKE.NativeRmiContext_relayed_get(swigCPtr);
		} 
	  }

	  /// <summary>
	  /// HostID of UdpPacket sender
	  /// </summary>
	  public HostID sentFrom {
		set {
		  // HostID is marshalled as its int value. The getter casts it back unchecked, so values
		  // outside the enum's named members pass through.
		  ProudNetClientPluginPINVOKE.NativeRmiContext_sentFrom_set(swigCPtr, (int)value);
		} 
		get {
		  return (HostID)ProudNetClientPluginPINVOKE.NativeRmiContext_sentFrom_get(swigCPtr);
		} 
	  }

	  /// <summary>
	  /// Specifies the maximum number of DirectP2PMulticast
	  /// </summary>
	  public int maxDirectP2PMulticastCount {
		set {
		  ProudNetClientPluginPINVOKE.NativeRmiContext_maxDirectP2PMulticastCount_set(swigCPtr, value);
		} 
		get {
		  return ProudNetClientPluginPINVOKE.NativeRmiContext_maxDirectP2PMulticastCount_get(swigCPtr);
		} 
	  }

	  /// <summary>
	  /// Unique ID of UDP packet
	  /// </summary>
	  public long uniqueID {
		// Stored as a 64-bit value on the native side; no range check is made here.
		set {
		  ProudNetClientPluginPINVOKE.NativeRmiContext_uniqueID_set(swigCPtr, value);
		} 
		get {
		  return ProudNetClientPluginPINVOKE.NativeRmiContext_uniqueID_get(swigCPtr);
		} 
	  }

	  /// <summary>
	  /// Specifies priority of your packet sending
	  /// </summary>
	  public MessagePriority priority {
		set {
		  // Priority and reliability cross to native as plain ints, like the other enum-typed
		  // members.
		  ProudNetClientPluginPINVOKE.NativeRmiContext_priority_set(swigCPtr, (int)value);
		} 
		get {
		  return (MessagePriority)ProudNetClientPluginPINVOKE.NativeRmiContext_priority_get(swigCPtr);
		} 
	  }

	  /// <summary>
	  /// Specifies Reliable or Unreliable
	  /// </summary>
	  public MessageReliability reliability {
		set {
		  ProudNetClientPluginPINVOKE.NativeRmiContext_reliability_set(swigCPtr, (int)value);
		} 
		get {
		  return (MessageReliability)ProudNetClientPluginPINVOKE.NativeRmiContext_reliability_get(swigCPtr);
		} 
	  }

	  /// <summary>
	  /// Write-only, as are the next three members. There is no getter, so only the caller can
	  /// track the value that was set.
	  /// </summary>
	  public bool enableLoopback {
		set {
		  ProudNetClientPluginPINVOKE.NativeRmiContext_enableLoopback_set(swigCPtr, value);
		} 
	  }
	  
	  public bool enableP2PJitTrigger {
		set {
		  ProudNetClientPluginPINVOKE.NativeRmiContext_enableP2PJitTrigger_set(swigCPtr, value);
		} 
	  }
	  
	  /// <summary>
	  /// Indicates whether the runtime allows server-relayed sending instead of direct P2P.
	  /// </summary>
	  public bool allowRelaySend {
		set {
		  ProudNetClientPluginPINVOKE.NativeRmiContext_allowRelaySend_set(swigCPtr, value);
		} 
	  }
	  
	  /// <summary>
	  /// Specifies a threshold that allows switching from direct P2P to server-relayed send.
	  /// </summary>
	  public double forceRelayThresholdRatio {
		// The ratio goes to native exactly as given; no range is enforced in this wrapper.
		set {
		  ProudNetClientPluginPINVOKE.NativeRmiContext_forceRelayThresholdRatio_set(swigCPtr, value);
		} 
	  }

	  /// <summary>
	  /// Encrypt packet by EncryptMode
	  /// </summary>
	  public EncryptMode encryptMode {
		set {
		  ProudNetClientPluginPINVOKE.NativeRmiContext_encryptMode_set(swigCPtr, (int)value);
		} 
		get {
		  return (EncryptMode)ProudNetClientPluginPINVOKE.NativeRmiContext_encryptMode_get(swigCPtr);
		} 
	  }

	  /// <summary>
	  /// Compress packet by CompressMode
	  /// </summary>
	  public CompressMode compressMode {
		set {
		  ProudNetClientPluginPINVOKE.NativeRmiContext_compressMode_set(swigCPtr, (int)value);
		} 
		get {
		  return (CompressMode)ProudNetClientPluginPINVOKE.NativeRmiContext_compressMode_get(swigCPtr);
		} 
	  }

	}

}
