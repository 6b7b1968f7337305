using System;
using System.Runtime.InteropServices;

namespace Nettention.Proud
{

	/// <summary>
	/// ReceivedMessage object specifies message which is received from remote peer.
	/// </summary>
	public class NativeReceivedMessage : IDisposable {
	  private HandleRef swigCPtr;
	  protected bool swigCMemOwn;

	  /// <summary>
	  /// cMemoryOwn decides whether Dispose deletes the native message. Pass false when the native
	  /// side keeps ownership.
	  /// </summary>
	  public NativeReceivedMessage(IntPtr cPtr, bool cMemoryOwn) {
		swigCMemOwn = cMemoryOwn;
		swigCPtr = new HandleRef(this, cPtr);
	  }

	  ~NativeReceivedMessage() {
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
			  ProudNetClientPluginPINVOKE.delete_NativeReceivedMessage(swigCPtr);
			}
			swigCPtr = new HandleRef(null, IntPtr.Zero);
		  }
		  GC.SuppressFinalize(this);
		}
	  }

	  /// <summary>
	  /// Remote HostID which sent the message
	  /// </summary>
	  public HostID remoteHostID {
		get {
		  return (HostID)ProudNetClientPluginPINVOKE.NativeReceivedMessage_remoteHostID_get(swigCPtr);
		} 
	  }

	  /// <summary>
	  /// IP & port which sent the message. This value makes sense only if the message is sent by UDP socket. In default, the message is sent in TCP mode which is no needed the information.
	  /// </summary>
	  public AddrPort remoteAddr_onlyUdp {
		get {
		  IntPtr cPtr = ProudNetClientPluginPINVOKE.NativeReceivedMessage_remoteAddr_onlyUdp_get(swigCPtr);
		  // A zero pointer gives null. The AddrPort is created without ownership, so disposing it
		  // never frees the native address.
		  return (cPtr == IntPtr.Zero) ? null : new AddrPort(cPtr, false);
		} 
	  }

	  /// <summary>
	  /// It means the message is relayed by serverHost.
	  /// </summary>
	  public bool relayed {
		get {
		  return ProudNetClientPluginPINVOKE.NativeReceivedMessage_relayed_get(swigCPtr);
		} 
	  }

	  /// <summary>
	  /// It means the message is encrypted
	  /// </summary>
	  public EncryptMode encryptMode {
		get {
		  return (EncryptMode)ProudNetClientPluginPINVOKE.NativeReceivedMessage_encryptMode_get(swigCPtr);
		} 
	  }

	  /// <summary>
	  /// It means the message is compressed
	  /// </summary>
	  public CompressMode compressMode {
		get {
		  return (CompressMode)ProudNetClientPluginPINVOKE.NativeReceivedMessage_compressMode_get(swigCPtr);
		} 
	  }

	  /// <summary>
	  /// Return buffer ptr which is saved entire buffer received
	  /// </summary>
	  /// <returns>a pointer of buffer</returns>
	  public IntPtr GetMsgBuffer() {
		// Returns a raw native pointer, not a managed copy. Use GetMsgBufferLength for the byte
		// count and GetMsgReadOffset for where reading currently stands.
		return ProudNetClientPluginPINVOKE.NativeReceivedMessage_GetMsgBuffer(swigCPtr);
	  }

	  /// <summary>
	  /// Return length of buffer
	  /// </summary>
	  /// <returns>length of buffer</returns>
	  public int GetMsgBufferLength() {
		return ProudNetClientPluginPINVOKE.NativeReceivedMessage_GetMsgBufferLength(swigCPtr);
	  }

	  /// <summary>
	  /// Return current read offset of message buffer.
	  /// </summary>
	  /// <returns>read offset of buffer</returns>
	  public int GetMsgReadOffset() {
		return ProudNetClientPluginPINVOKE.NativeReceivedMessage_GetMsgReadOffset(swigCPtr);
	  }
	}

}
