/*
 * Builds the native event sink for one NetClient and turns each native callback into a call of
 * that client's handler. The constructor wraps the handler calls in delegates, keeps them in
 * fields and hands them to new_NativeNetClientEvent, and GetNativeNetClientEvent returns the
 * resulting pointer. Each callback reads the handler from the client only when the event arrives,
 * so a handler set after construction still takes effect, and a null handler drops the event.
 * Integer codes are cast to ErrorType, RmiID or HostID, and native byte ranges are copied into
 * ByteArray values.
 */
using System;
using System.Runtime.InteropServices;

namespace Nettention.Proud
{

	/// <summary>
	/// Owns the native event sink of a NetClient. The sink calls one callback per event, and each
	/// callback hands the event to the NetClient's handler for it, when that is set.
	/// </summary>
	internal class NativeInternalNetClientEvent : IDisposable {
	  private HandleRef swigCPtr;
	  private NetClient m_client;

	  public delegate void ErrorInfoCallback(int errorType, string comment);
	  public delegate void NoRmiProcessedCallback(int rmiID);
	  public delegate void ReceivedUserMessageCallback(int sender, IntPtr rmiContext, IntPtr payload, int payloadLength);
	  public delegate void JoinServerCompleteCallback(int errorType, string comment, IntPtr reply, int replyLength);
	  public delegate void ChangeServerUdpStateCallback(int reason);

	  /// <summary>
	  /// Held here so the delegates live as long as the native sink which calls them.
	  /// </summary>
	  private ErrorInfoCallback m_error, m_warning, m_information, m_leaveServer;
	  private NoRmiProcessedCallback m_noRmiProcessed;
	  private ReceivedUserMessageCallback m_receivedUserMessage;
	  private JoinServerCompleteCallback m_joinServerComplete;
	  private ChangeServerUdpStateCallback m_changeServerUdpState;

	  public NativeInternalNetClientEvent(NetClient client) {
		m_client = client;
		m_error = (type, comment) => Raise(m_client.errorHandler, type, comment);
		m_warning = (type, comment) => Raise(m_client.warningHandler, type, comment);
		m_information = (type, comment) => Raise(m_client.informationHandler, type, comment);
		m_noRmiProcessed = OnNoRmiProcessed;
		m_receivedUserMessage = OnReceivedUserMessage;
		m_joinServerComplete = OnJoinServerComplete;
		m_leaveServer = OnLeaveServer;
		m_changeServerUdpState = OnChangeServerUdpState;
		swigCPtr = new HandleRef(this, ProudNetClientPluginPINVOKE.new_NativeNetClientEvent(m_error, m_warning, m_information,
			m_noRmiProcessed, m_receivedUserMessage, m_joinServerComplete, m_leaveServer, m_changeServerUdpState));
	  }

	  ~NativeInternalNetClientEvent() {
	  Dispose();
	  }

	  /// <summary>
	  /// Dispose
	  /// </summary>
	  public virtual void Dispose() {
		lock(this) {
		  // Unlike AddrPort there is no ownership flag: the constructor always creates the sink,
		  // so Dispose always deletes it once.
		  if (swigCPtr.Handle != IntPtr.Zero) {
			ProudNetClientPluginPINVOKE.delete_NativeNetClientEvent(swigCPtr);
			swigCPtr = new HandleRef(null, IntPtr.Zero);
		  }
		  GC.SuppressFinalize(this);
		}
	  }

	  public IntPtr GetNativeNetClientEvent() {
		return swigCPtr.Handle;
	  }

	  /// <summary>
	  /// The integer is cast without a check, so a code outside ErrorType's named members still
	  /// yields an ErrorInfo with that raw value.
	  /// </summary>
	  private static ErrorInfo MakeErrorInfo(int errorType, string comment) {
		return new ErrorInfo { errorType = (ErrorType)errorType, comment = comment };
	  }

	  /// <summary>
	  /// Copies native bytes into a ByteArray which the handler may keep.
	  /// </summary>
	  private static ByteArray MakeByteArray(IntPtr data, int length) {
		byte[] bytes = new byte[length];
		// A zero length skips the copy, so a null pointer such as IntPtr.Zero with length 0 gives
		// an empty array, not a failure.
		if (length > 0)
		  Marshal.Copy(data, bytes, 0, length);
		return new ByteArray(bytes);
	  }

	  private static void Raise(NetClient.ErrorInfoDelegate handler, int errorType, string comment) {
		if (handler != null)
		  handler(MakeErrorInfo(errorType, comment));
	  }

	  private void OnNoRmiProcessed(int rmiID) {
		if (m_client.noRmiProcessedHandler != null)
		  m_client.noRmiProcessedHandler((RmiID)rmiID);
	  }

	  private void OnReceivedUserMessage(int sender, IntPtr rmiContext, IntPtr payload, int payloadLength) {
		if (m_client.receivedUserMessageHandler != null)
		  m_client.receivedUserMessageHandler((HostID)sender, new RmiContext(rmiContext, false), MakeByteArray(payload, payloadLength));
	  }

	  private void OnJoinServerComplete(int errorType, string comment, IntPtr reply, int replyLength) {
		if (m_client.joinServerCompleteHandler != null)
		  m_client.joinServerCompleteHandler(MakeErrorInfo(errorType, comment), MakeByteArray(reply, replyLength));
	  }

	  private void OnLeaveServer(int errorType, string comment) {
		if (m_client.leaveServerHandler != null)
		  m_client.leaveServerHandler(MakeErrorInfo(errorType, comment));
	  }

	  private void OnChangeServerUdpState(int reason) {
		if (m_client.changeServerUdpStateHandler != null)
		  m_client.changeServerUdpStateHandler((ErrorType)reason);
	  }
	}

}
