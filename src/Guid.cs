using System;
using System.Runtime.InteropServices;

namespace Nettention.Proud
{

	/// <summary>
	/// Globally unique ID, such as the protocol version of NetConnectionParam.
	/// </summary>
	public class Guid : IDisposable {
	  private HandleRef swigCPtr;
	  protected bool swigCMemOwn;

	  public Guid(IntPtr cPtr, bool cMemoryOwn) {
		swigCMemOwn = cMemoryOwn;
		swigCPtr = new HandleRef(this, cPtr);
	  }

	  ~Guid() {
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
			  ProudNetClientPluginPINVOKE.delete_Guid(swigCPtr);
			}
			swigCPtr = new HandleRef(null, IntPtr.Zero);
		  }
		  GC.SuppressFinalize(this);
		}
	  }

	  /// <summary>
	  /// Value of the ID
	  /// </summary>
	  public System.Guid value {
		set {
		  ProudNetClientPluginPINVOKE.Guid_value_set(swigCPtr, value);
		} 
		get {
		  return ProudNetClientPluginPINVOKE.Guid_value_get(swigCPtr);
		} 
	  }
	}

}
