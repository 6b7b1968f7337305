using System;
using System.Runtime.InteropServices;

namespace Nettention.Proud
{

	/// <summary>
	/// Owns the native stub object of an RmiStub. The native stub hands each received RMI to the
	/// RmiStub through a callback.
	/// </summary>
	internal class NativeInternalRmiStub : IDisposable {
	  private HandleRef swigCPtr;
	  private RmiStub m_stub;

	  /// <summary>
	  /// Returns whether the stub handled the message at msgPtr, which the native side owns.
	  /// </summary>
	  public delegate bool ProcessMessageCallback(IntPtr msgPtr);
	  /// <summary>
	  /// Held here so the delegate lives as long as the native stub which calls it.
	  /// </summary>
	  private ProcessMessageCallback m_processMessage;

	  public NativeInternalRmiStub(RmiStub stub) {
		m_stub = stub;
		m_processMessage = ProcessMessage;
		swigCPtr = new HandleRef(this, ProudNetClientPluginPINVOKE.new_NativeRmiStub(m_processMessage));
	  }

	  ~NativeInternalRmiStub() {
	  Dispose();
	  }

	  /// <summary>
	  /// Dispose
	  /// </summary>
	  public virtual void Dispose() {
		lock(this) {
		  if (swigCPtr.Handle != IntPtr.Zero) {
			ProudNetClientPluginPINVOKE.delete_NativeRmiStub(swigCPtr);
			swigCPtr = new HandleRef(null, IntPtr.Zero);
		  }
		  GC.SuppressFinalize(this);
		}
	  }

	  public IntPtr GetNativeStub() {
		return swigCPtr.Handle;
	  }

	  private bool ProcessMessage(IntPtr msgPtr) {
		return m_stub.ProcessReceivedMessage(new Message(msgPtr, false));
	  }
	}

}
