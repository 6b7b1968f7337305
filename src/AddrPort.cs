/*
 * Wraps a native address-and-port object behind a pointer, and frees that object on Dispose or
 * finalization only when the wrapper owns it.
 */
using System;
using System.Runtime.InteropServices;

namespace Nettention.Proud
{

	/// <summary>
	/// IP address and port of a remote host.
	/// </summary>
	public class AddrPort : IDisposable {
	  private HandleRef swigCPtr;
	  protected bool swigCMemOwn;

	  public AddrPort(IntPtr cPtr, bool cMemoryOwn) {
		swigCMemOwn = cMemoryOwn;
		swigCPtr = new HandleRef(this, cPtr);
	  }

	  ~AddrPort() {
	  Dispose();
	  }

	  /// <summary>
	  /// Dispose
	  /// </summary>
	  public virtual void Dispose() {
		lock(this) {
		  // A zero handle marks a disposed wrapper, so a second Dispose, such as the finalizer's
		  // after an explicit call, does nothing.
		  if (swigCPtr.Handle != IntPtr.Zero) {
			if (swigCMemOwn) {
			  swigCMemOwn = false;
			  ProudNetClientPluginPINVOKE.delete_AddrPort(swigCPtr);
			}
			swigCPtr = new HandleRef(null, IntPtr.Zero);
		  }
		  GC.SuppressFinalize(this);
		}
	  }
	}

}
