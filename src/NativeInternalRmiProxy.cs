/*
 * Creates one native proxy object for each RmiProxy and deletes it once, on Dispose or
 * finalization; GetNativeProxy hands out its pointer, which is zero after disposal.
 */
using System;
using System.Runtime.InteropServices;

namespace Nettention.Proud
{

	/// <summary>
	/// Owns the native proxy object of an RmiProxy.
	/// </summary>
	internal class NativeInternalRmiProxy : IDisposable {
	  private HandleRef swigCPtr;

	  public NativeInternalRmiProxy() {
		swigCPtr = new HandleRef(this, ProudNetClientPluginPINVOKE.new_NativeRmiProxy());
	  }

	  ~NativeInternalRmiProxy() {
	  Dispose();
	  }

	  /// <summary>
	  /// Dispose
	  /// </summary>
	  public virtual void Dispose() {
		lock(this) {
		  // The zero check makes a later Dispose, such as the finalizer's after an explicit call,
		  // do nothing.
		  if (swigCPtr.Handle != IntPtr.Zero) {
			ProudNetClientPluginPINVOKE.delete_NativeRmiProxy(swigCPtr);
			swigCPtr = new HandleRef(null, IntPtr.Zero);
		  }
		  GC.SuppressFinalize(this);
		}
	  }

	  public IntPtr GetNativeProxy() {
		return swigCPtr.Handle;
	  }
	}

}
