using System;
using System.Reflection;
using System.Collections.Generic;

namespace Nettention.Proud
{
	/// <summary>
	/// Managed facade over NativeNetClient. It validates RMI IDs and connection parameters, owns
	/// the native client and its event sink, and keeps attached proxies and stubs alive until
	/// Dispose.
	/// </summary>
	public class NetClient : IRmiHost , IDisposable 
	{
		/// <summary>
		/// Set to null by Dispose(true). Only GetLocalHostID checks for that, so other members must
		/// not be called after disposal.
		/// </summary>
		private NativeNetClient m_native_NetClient;
		/// <summary>
		/// Bridges native callbacks to the handler fields below. It is created with this client so
		/// those callbacks can reach them.
		/// </summary>
		private NativeInternalNetClientEvent m_native_NetClientEvent;
		
		private const string DuplicatedRmiIDErrorText = "Duplicated RMI ID is found. Review RMI ID declaration in .PIDL files.";
		private const string AsyncCallbackMayOccurErrorText = "Already async callback may occur! server start or client connection should have not been done before here!";
		private const string BadRmiIDErrorText = "Wrong RMI ID is found. RMI ID should be >=1300 or <63000.";
		private bool m_disposed = false;

		/// <summary>
		/// These handler fields are assigned only through the write-only properties below. They are
		/// internal so the event bridge in this assembly can invoke them.
		/// </summary>
		internal ErrorInfoDelegate errorHandler;
		internal ErrorInfoDelegate warningHandler;
		internal ErrorInfoDelegate informationHandler;
		internal ExceptionDelegate exceptionHandler;
		internal NoRmiProcessedDelegate noRmiProcessedHandler;
		internal ReceiveUserMessageDelegate receivedUserMessageHandler;
		internal JoinServerCompleteDelegate joinServerCompleteHandler;
		internal LeaveServerDelegate leaveServerHandler;
		internal P2PMemberJoinDelegate p2pMemberJoinHandler;
		internal P2PMemberLeaveDelegate p2pMemberLeaveHandler;
		internal ChangeP2PRelayStateDelegate changeP2PRelayStateHandler;
		internal ChangeServerUdpStateDelegate changeServerUdpStateHandler;
		internal SynchronizeServerTimeDelegate synchronizeServerTimeHandler;
		internal ServerOfflineDelegate serverOfflineHandler;
		internal ServerOnlineDelegate serverOnlineHandler;
		internal P2PMemberOfflineDelegate p2pMemberOfflineHandler;
		internal P2PMemberOnlineDelegate p2pMemberOnlineHandler;
		
		/// <summary>
		/// Holding proxies and stubs here keeps their native parts alive until Dispose, which frees
		/// them.
		/// </summary>
		private List<RmiProxy> m_proxyList = new List<RmiProxy>();
		private List<RmiStub> m_stubList = new List<RmiStub>();
		
		/// <summary>
		/// Taken IDs are tracked per direction. A proxy ID may equal a stub ID, but not another
		/// proxy ID.
		/// </summary>
		protected List<RmiID> m_proxyRmiIDList = new List<RmiID>();
		protected List<RmiID> m_stubRmiIDList = new List<RmiID>();
		
		/// <summary>
		/// Nothing in this class assigns this after initialisation, so IsExceptionEventAllowed
		/// returns true.
		/// </summary>
		private bool m_allowExceptionEvent = true;

		/// <summary>
		/// Constructor
		/// </summary>
		public NetClient()
		{
			// Runs before any native object is created, so the error-reaction setting is already
			// in place when the runtime starts.
			ChangeErrorReactionTypeToDebugOutputType();
			
			try
			{
				// The sink is created before the native client so it can be installed right after
				// Create, before any Connect can raise events.
				m_native_NetClientEvent = new NativeInternalNetClientEvent(this);
				
				// Passing true makes the wrapper own the native client, so its Dispose deletes it.
				m_native_NetClient = NativeNetClient.Create(true);
				m_native_NetClient.SetEventSink(m_native_NetClientEvent.GetNativeNetClientEvent());
				
				//now you can use ProxyStub
			}
			catch(TypeInitializationException)
			{
				// A type-initialisation failure in the interop layer is reported as a missing
				// native plugin DLL.
				throw new Exception("Please check if ProudNetServerPlugin.dll or ProudNetClientPlugin.dll exists on program working directory. If there's no such files, you should copy ProudNetServerPlugin.dll or ProudNetClientPlugin.dll on program working directory.");
			}
		}
		
		/// <summary>
		/// If the process works in unity environment, return true
		/// </summary>
		static private bool IsWorkingInUnityRuntime()
		{
			// Any failure to load the UnityEngine assembly counts as not running in Unity. The
			// final catch(Exception) already covers the specific catches above it.
			bool unityRunTime = false;
			try
			{
				if(System.Reflection.Assembly.Load(new System.Reflection.AssemblyName("UnityEngine")) != null)
					unityRunTime = true;
			}
			catch(System.IO.FileNotFoundException)
			{
			}
			catch(TargetInvocationException)
			{
			}
			catch(System.MethodAccessException)
			{
			}
			catch(Exception)
			{
			}
			return unityRunTime;
		}
		/// <summary>
		/// set the setting of debug to output log message
		/// </summary>
		private void ChangeErrorReactionTypeToDebugOutputType()
		{
			// Outside Unity, the native error reaction is left unchanged.
			if(IsWorkingInUnityRuntime())
			{
				ProudNetClientPlugin.ChangeErrorReactionTypeToDebugOutputTypeWhenUnityEngine();
			}
		}

		~NetClient()
		{
			// Passes false because other managed objects may already be finalised. Only the flag
			// is set, and the native wrappers rely on their own finalizers.
			Dispose(false);
		}
		
		/// <summary>
		/// Dispose
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			// Explicit disposal has already released everything, so the finalizer is skipped.
			GC.SuppressFinalize(this);
		}
		
		protected virtual void Dispose(bool disposing)
		{
			// Prevents a second Dispose from repeating Disconnect or disposing children twice.
			if(!m_disposed)
			{
				if (disposing)
				{
					if(m_native_NetClient != null)
					{
						// Disconnect runs first, so the connection is shut down while the native
						// client still exists.
						m_native_NetClient.Disconnect();
						m_native_NetClient.Dispose();
						m_native_NetClient = null;
					}
					
					// The sink is disposed after the native client, so it is never released while
					// that client still points at it.
					m_native_NetClientEvent.Dispose();
					
					// Native proxy and stub objects are freed only after the client they were
					// attached to is gone.
					for(int i = 0; i < m_proxyList.Count; ++i)
						m_proxyList[i].m_native_Internal.Dispose();
					m_proxyList.Clear();
					m_proxyRmiIDList.Clear();
					
					for(int i = 0; i < m_stubList.Count; ++i)
						m_stubList[i].m_native_Internal.Dispose();
					m_stubList.Clear();
					m_stubRmiIDList.Clear();
				}

				m_disposed = true;
			}
		}
		
		/// <summary>
		/// It invoking ExceptionHandler.
		/// </summary>
		/// <param name="hostID">The user defined callback which is called when an exception is detected</param>
		/// <param name="ex">The exception occured</param>
		public void NotifyException(HostID hostID, Exception ex)
		{
			// With no handler set, the exception is silently dropped. FrameMove routes its
			// failures through here.
			if (exceptionHandler != null)
				exceptionHandler(hostID, ex);
		}
		
		/// <summary>
		/// Whether ExceptionDelegate is processed or not
		/// </summary>
		public bool IsExceptionEventAllowed()
		{
			return m_allowExceptionEvent;
		}

		/// <summary>
		/// Registers RMI proxy to ProudNet. Operation will fail if the RMI has duplicated ID.
		/// </summary>
		/// <param name="proxy">RmiProxy you want to attach</param>
		public void AttachProxy(RmiProxy proxy)
		{
			if (proxy == null)
				throw new NullReferenceException();
			
			// Each ID is added to the taken list as soon as it passes. If a later ID fails,
			// earlier IDs from the same proxy stay reserved, and the proxy is not attached.
			RmiID[] list = proxy.GetRmiIDList;
			for (int i = 0; i < list.Length; ++i)
			{
				if ((ushort)list[i] < 1300 || (ushort)list[i] >= 63000)
					throw new Exception(BadRmiIDErrorText);
				
				// Contains is a linear scan, so attaching n IDs in total costs O(n²) comparisons.
				if (m_proxyRmiIDList.Contains(list[i]))
					throw new Exception(DuplicatedRmiIDErrorText);
				
				m_proxyRmiIDList.Add(list[i]);
			}
			
			// The back-reference is set before the native attach, so the proxy can reach this host
			// once native calls start.
			proxy.m_core = this;
			m_proxyList.Add(proxy);
			
			// The native attach comes last, so a proxy rejected during ID validation never reaches
			// the native client.
			m_native_NetClient.AttachProxy(proxy.m_native_Internal.GetNativeProxy());
		}

		/// <summary>
		/// Registers RMI stub to ProudNet. Operation will fail if the RMI has duplicated ID.
		/// </summary>
		/// <param name="stub">RmiStub you want to attach</param>
		public void AttachStub(RmiStub stub)
		{
			if (stub == null)
				throw new NullReferenceException();

			RmiID[] list = stub.GetRmiIDList;
			for (int i = 0; i < list.Length; ++i)
			{
				if ((ushort)list[i] < 1300 || (ushort)list[i] >= 63000)
					throw new Exception(BadRmiIDErrorText);
				
				// Stub IDs are checked only against other stub IDs, never against proxy IDs.
				if (m_stubRmiIDList.Contains(list[i]))
					throw new Exception(DuplicatedRmiIDErrorText);
				
				m_stubRmiIDList.Add(list[i]);
			}
			
			// As with proxies, the native attach follows only after every ID has been accepted.
			stub.m_core = this;
			m_stubList.Add(stub);
			
			m_native_NetClient.AttachStub(stub.m_native_Internal.GetNativeStub());
		}
		
		/// <param name="RMIName">RMI name which is not implemented</param>
		public void ShowNotImplementedRmiWarning(string RMIName)
		{
		}
		
		/// <param name="msg">Message you used in the RMI</param>
		/// <param name="RMIName">RMI name you used</param>
		public void PostCheckReadMessage(Message msg, string RMIName)
		{
		}
		
		/// <summary>
		/// It is for peers simple packet mode or not
		/// </summary>
		/// <returns>Whether simple packet mode or not</returns>
		public bool IsSimplePacketMode()
		{
			// Always false, so callers using this host never take the simple packet path.
			return false;
		}
		
		/// <summary>
		/// Connects to the ProudNetServer with specifying connection parameters and protocol version.
		/// </summary>
		/// <param name="param">Parameters for connection, containing server address and port, protocol version information, and etc.</param>
		/// <returns>The value result</returns>
		public bool Connect(NetConnectionParam param)
		{
			string comment = "";
			if(!IsValidConnectionParam(param, out comment))
			{
				// Invalid parameters throw before any native call, with the reason as the message.
				throw new Exception(comment);
			}
			return m_native_NetClient.Connect(param);
		}

		private bool IsValidConnectionParam(NetConnectionParam param, out string comment)
		{
			comment = "";
			if(param == null)
			{
				comment = "Nettention.Proud.NetConnectionParam is null";
				return false;
			}
			// serverPort is a ushort, so this rejects only 0.
			if (param.serverPort <= 0)
			{
				
				// Example message: "NetConnectionParam.serverPort is invalid value, serverPort =
				// 0".
				comment = string.Format("{0}, serverPort = {1}", "NetConnectionParam.serverPort is invalid value", param.serverPort);
				return false;
			}		
			return true;
		}

		/// <summary>
		/// Disconnects from the ProudNetServer immediately.
		/// </summary>
		public void Disconnect() {
			m_native_NetClient.Disconnect();
		}

		/// <summary>
		/// It returns HostID of the local host.
		/// </summary>
		/// <returns>Host ID to the local host</returns>
		public HostID GetLocalHostID()
		{
			// After Dispose this returns HostID_None instead of calling into a released native
			// client.
			if(m_native_NetClient == null)
				return HostID.HostID_None;
		  	
			return m_native_NetClient.GetLocalHostID();
		}

		/// <summary>
		/// It indicates whether the client has a connection to the ProudNetServer.
		/// </summary>
		/// <returns>Connection result.A FALSE value indicates the client has no connection to the ProudNetServer.</returns>
		public bool HasServerConnection()
		{
			return m_native_NetClient.HasServerConnection();
		}

		/// <summary>
		/// Executes ProudNet network subsystem.
		/// </summary>
		/// <example>
		///	m_netClient.FrameMove();
		///	</example>
		public void FrameMove()
		{
			try
			{
				// Exceptions from the native loop go to ExceptionHandler instead of propagating
				// into the game loop. Without a handler they are dropped.
				m_native_NetClient.FrameMove();
			}
			catch(Exception e)
			{
				// GetLocalHostID is used so the report carries this client's own host ID.
				NotifyException(GetLocalHostID(), e);
			}
		}

		public int GetRecentReliablePingMs(HostID remoteHostID) {
			// The HostID is passed to native as its int value.
			return m_native_NetClient.GetRecentReliablePingMs(remoteHostID);
		}

		/// <summary>
		/// ErrorHandler queue accessor.
		/// This is called by ProudNetClient thread.
		/// A ProudNetClient thread exists per a NetClient object.
		/// One operation at a time you should be processed in the callback.
		/// If the exchange of two or more processing, the callback to be processed asynchronously, you may need to design the processing mechanism.
		/// </summary>
		/// <value>ErrorInfoDelegate</value>
		public ErrorInfoDelegate ErrorHandler {
			// Write-only, like the other handler properties here. A handler can be replaced or
			// cleared with null but not read back.
			set
			{ errorHandler = value; }
		}
		
		/// <summary>
		/// WarningHandler queue accessor.
		/// This is called by ProudNetClient thread.
		/// A ProudNetClient thread exists per a NetClient object.
		/// One operation at a time you should be processed in the callback.
		/// If the exchange of two or more processing, the callback to be processed asynchronously, you may need to design the processing mechanism.
		/// </summary>
		/// <value>ErrorInfoDelegate</value>
		public ErrorInfoDelegate WarningHandler {
			set
			{ warningHandler = value; }
		}
		
		/// <summary>
		/// InformationHandler queue accessor.
		/// This is called by ProudNetClient thread.
		/// A ProudNetClient thread exists per a NetClient object.
		/// One operation at a time you should be processed in the callback.
		/// If the exchange of two or more processing, the callback to be processed asynchronously, you may need to design the processing mechanism.
		/// </summary>
		/// <value>ErrorInfoDelegate</value>
		public ErrorInfoDelegate InformationHandler {
			set
			{ informationHandler = value; }
		}
		
		/// <summary>
		/// ExceptionHandler queue accessor.
		/// This is called by ProudNetClient thread.
		/// A ProudNetClient thread exists per a NetClient object.
		/// One operation at a time you should be processed in the callback.
		/// If the exchange of two or more processing, the callback to be processed asynchronously, you may need to design the processing mechanism.
		/// </summary>
		/// <value>ExceptionDelegate</value>
		public ExceptionDelegate ExceptionHandler {
			set
			{ exceptionHandler = value; }
		}
		
		/// <summary>
		/// NoRmiProcessedHandler queue accessor.
		/// This is called by ProudNetClient thread.
		/// A ProudNetClient thread exists per a NetClient object.
		/// One operation at a time you should be processed in the callback.
		/// If the exchange of two or more processing, the callback to be processed asynchronously, you may need to design the processing mechanism.
		/// </summary>
		/// <value>NoRmiProcessedDelegate</value>
		public NoRmiProcessedDelegate NoRmiProcessedHandler {
			set
			{ noRmiProcessedHandler = value; }
		}
		
		/// <summary>
		/// ReceivedUserMessageHandler queue accessor.
		/// This is called by ProudNetClient thread.
		/// A ProudNetClient thread exists per a NetClient object.
		/// One operation at a time you should be processed in the callback.
		/// If the exchange of two or more processing, the callback to be processed asynchronously, you may need to design the processing mechanism.
		/// </summary>
		/// <value>ReceiveUserMessageDelegate</value>
		public ReceiveUserMessageDelegate ReceivedUserMessageHandler {
			set
			{ receivedUserMessageHandler = value; }
		}
		
		/// <summary>
		/// JoinServerCompleteHandler queue accessor.
		/// This is called by ProudNetClient thread.
		/// A ProudNetClient thread exists per a NetClient object.
		/// One operation at a time you should be processed in the callback.
		/// If the exchange of two or more processing, the callback to be processed asynchronously, you may need to design the processing mechanism.
		/// </summary>
		/// <value>JoinServerCompleteDelegate</value>
		public JoinServerCompleteDelegate JoinServerCompleteHandler {
			set
			{ joinServerCompleteHandler = value; }
		}
		
		/// <summary>
		/// LeaveServerHandler queue accessor.
		/// This is called by ProudNetClient thread.
		/// A ProudNetClient thread exists per a NetClient object.
		/// One operation at a time you should be processed in the callback.
		/// If the exchange of two or more processing, the callback to be processed asynchronously, you may need to design the processing mechanism.
		/// </summary>
		/// <value>LeaveServerDelegate</value>
		public LeaveServerDelegate LeaveServerHandler {
			set
			{ leaveServerHandler = value; }
		}
		
		/// <summary>
		/// ChangeServerUdpStateHandler queue accessor.
		/// This is called by ProudNetClient thread.
		/// A ProudNetClient thread exists per a NetClient object.
		/// One operation at a time you should be processed in the callback.
		/// If the exchange of two or more processing, the callback to be processed asynchronously, you may need to design the processing mechanism.
		/// </summary>
		/// <value>ChangeServerUdpStateDelegate</value>
		public ChangeServerUdpStateDelegate ChangeServerUdpStateHandler {
			set
			{ changeServerUdpStateHandler = value; }
		}
		
		/// <summary>
		/// P2PMemberJoinHandler queue delegate
		/// This is delegate should be written by user client/server developer.
		/// client/server developer uses this event when the core notifying event which occured new P2P member joined.
		/// When you use this callback, the callback function will be called by ProudNetClient thread.
		/// One operation at a time you should be processed in the callback.
		/// If the exchange of two or more processing, the callback to be processed asynchronously, you may need to design the processing mechanism.
		/// </summary>
		/// <example>
		/// P2PMemberJoinDelegate();
		/// </example>
		public delegate void P2PMemberJoinDelegate(HostID memberHostID, HostID groupHostID, int memberCount, ByteArray customField);

		/// <summary>
		/// ChangeP2PRelayStateHandler queue delegate
		/// This is delegate should be written by user client/server developer.
		/// client/server developer uses this event when the core notifying event which occured abandon joined group because of failing P2P connection.
		/// When you use this callback, the callback function will be called by ProudNetClient thread.
		/// One operation at a time you should be processed in the callback.
		/// If the exchange of two or more processing, the callback to be processed asynchronously, you may need to design the processing mechanism.
		/// </summary>
		/// <example>
		/// ChangeP2PRelayStateDelegate();
		/// </example>
		public delegate void ChangeP2PRelayStateDelegate(HostID remoteHostID, ErrorType reason);
		
		/// <summary>
		/// ChangeServerUdpStateHandler queue delegate
		/// This is delegate should be written by user client/server developer.
		/// client/server developer uses this event when the core notifying event which occured that the UDP state to the server changed.
		/// When you use this callback, the callback function will be called by ProudNetClient thread.
		/// One operation at a time you should be processed in the callback.
		/// If the exchange of two or more processing, the callback to be processed asynchronously, you may need to design the processing mechanism.
		/// </summary>
		/// <example>
		/// ChangeServerUdpStateDelegate();
		/// </example>
		public delegate void ChangeServerUdpStateDelegate(ErrorType reason);
		
		/// <summary>
		/// P2PMemberLeaveHandler queue delegate
		/// This is delegate should be written by user client/server developer.
		/// client/server developer uses this event when the core notifying event which occured left a member from a group.
		/// When you use this callback, the callback function will be called by ProudNetClient thread.
		/// One operation at a time you should be processed in the callback.
		/// If the exchange of two or more processing, the callback to be processed asynchronously, you may need to design the processing mechanism.
		/// </summary>
		/// <example>
		/// P2PMemberLeaveDelegate();
		/// </example>
		public delegate void P2PMemberLeaveDelegate(HostID memberHostID, HostID groupHostID, int memberCount);
		
		/// <summary>
		/// ReceiveUserMessageHandler queue delegate
		/// This is delegate should be written by user client/server developer.
		/// client/server developer uses this event when the core notifying event which occured receive message from user.
		/// When you use this callback, the callback function will be called by ProudNetClient thread.
		/// One operation at a time you should be processed in the callback.
		/// If the exchange of two or more processing, the callback to be processed asynchronously, you may need to design the processing mechanism.
		/// </summary>
		/// <example>
		/// ReceiveUserMessageDelegate();
		/// </example>
		public delegate void ReceiveUserMessageDelegate(HostID sender, RmiContext rmiContext, ByteArray payload);
		
		/// <summary>
		/// LeaveServerDelegate queue delegate
		/// This is delegate should be written by user client/server developer.
		/// client/server developer uses this event when the core notifying event which occured that leave a peer from a server because of shutting down the server.
		/// When you use this callback, the callback function will be called by ProudNetClient thread.
		/// One operation at a time you should be processed in the callback.
		/// If the exchange of two or more processing, the callback to be processed asynchronously, you may need to design the processing mechanism.
		/// </summary>
		/// <example>
		/// LeaveServerDelegate();
		/// </example>
		public delegate void LeaveServerDelegate(ErrorInfo info);
		
		/// <summary>
		/// JoinServerCompleteHandler queue delegate
		/// This is delegate should be written by user client/server developer.
		/// client/server developer uses this event when the core notifying event which occured that complete to connect to the server.
		/// When you use this callback, the callback function will be called by ProudNetClient thread.
		/// One operation at a time you should be processed in the callback.
		/// If the exchange of two or more processing, the callback to be processed asynchronously, you may need to design the processing mechanism.
		/// </summary>
		/// <example>
		/// JoinServerCompleteDelegate();
		/// </example>
		public delegate void JoinServerCompleteDelegate(ErrorInfo info, ByteArray replyFromServer);
		
		/// <summary>
		/// NoRmiProcessedHandler queue delegate
		/// This is delegate should be written by user client/server developer.
		/// client/server developer uses this event when the core notifying event which occured that the received RMI call is unknown.
		/// When you use this callback, the callback function will be called by ProudNetClient thread.
		/// One operation at a time you should be processed in the callback.
		/// If the exchange of two or more processing, the callback to be processed asynchronously, you may need to design the processing mechanism.
		/// </summary>
		/// <example>
		/// NoRmiProcessedDelegate();
		/// </example>
		public delegate void NoRmiProcessedDelegate(RmiID rmiID);
		
		/// <summary>
		/// ErrorHandler queue delegate
		/// This is delegate should be written by user client/server developer.
		/// client/server developer uses this event when the core notifying event which occured that a serious error report.
		/// When you use this callback, the callback function will be called by ProudNetClient thread.
		/// One operation at a time you should be processed in the callback.
		/// If the exchange of two or more processing, the callback to be processed asynchronously, you may need to design the processing mechanism.
		/// </summary>
		/// <example>
		/// ErrorInfoDelegate();
		/// </example>
		public delegate void ErrorInfoDelegate(ErrorInfo errorInfo);
		
		/// <summary>
		/// ExceptionHandler queue delegate
		/// This is delegate should be written by user client/server developer.
		/// client/server developer uses this event when the core notifying event which occured that a processing exceptional case.
		/// When you use this callback, the callback function will be called by ProudNetClient thread.
		/// One operation at a time you should be processed in the callback.
		/// If the exchange of two or more processing, the callback to be processed asynchronously, you may need to design the processing mechanism.
		/// </summary>
		/// <example>
		/// ExceptionDelegate();
		/// </example>
		public delegate void ExceptionDelegate(HostID remoteID, Exception e);
		
		/// <summary>
		/// SynchronizeServerTimeHandler queue delegate
		/// </summary>
		/// <example>
		/// SynchronizeServerTimeDelegate();
		/// </example>		
		public delegate void SynchronizeServerTimeDelegate();
		
		/// <summary>
		/// ServerOfflineHandler queue delegate
		/// This is delegate should be written by user client/server developer.
		/// client/server developer uses this event when the core notifying event which occured occured that the peer is detected server offline.
		/// When you use this callback, the callback function will be called by ProudNetClient thread.
		/// One operation at a time you should be processed in the callback.
		/// If the exchange of two or more processing, the callback to be processed asynchronously, you may need to design the processing mechanism.
		/// </summary>
		/// <example>
		/// ServerOfflineDelegate();
		/// </example>
		public delegate void ServerOfflineDelegate(RemoteOfflineEventArgs args);
		
		/// <summary>
		/// ServerOnlineHandler queue delegate
		/// This is delegate should be written by user client/server developer.
		/// client/server developer uses this event when the core notifying event which occured that the peer is detected server online again within hidden time.
		/// When you use this callback, the callback function will be called by ProudNetClient thread.
		/// One operation at a time you should be processed in the callback.
		/// If the exchange of two or more processing, the callback to be processed asynchronously, you may need to design the processing mechanism.
		/// </summary>
		/// <example>
		/// ServerOnlineDelegate();
		/// </example>
		public delegate void ServerOnlineDelegate(RemoteOnlineEventArgs args);
		
		/// <summary>
		/// P2PMemberOfflineHandler queue delegate
		/// This is delegate should be written by user client/server developer.
		/// client/server developer uses this event when the core notifying event which occured occured that the peer is detected p2pmember offline.
		/// When you use this callback, the callback function will be called by ProudNetClient thread.
		/// One operation at a time you should be processed in the callback.
		/// If the exchange of two or more processing, the callback to be processed asynchronously, you may need to design the processing mechanism.
		/// </summary>
		/// <example>
		/// P2PMemberOfflineDelegate();
		/// </example>
		public delegate void P2PMemberOfflineDelegate(RemoteOfflineEventArgs args);
		
		/// <summary>
		/// P2PMemberOnlineHandler queue delegate
		/// This is delegate should be written by user client/server developer.
		/// client/server developer uses this event when the core notifying event which occured that the peer is detected p2pmember online again within hidden time.
		/// When you use this callback, the callback function will be called by ProudNetClient thread.
		/// One operation at a time you should be processed in the callback.
		/// If the exchange of two or more processing, the callback to be processed asynchronously, you may need to design the processing mechanism.
		/// </summary>
		/// <example>
		/// P2PMemberOnlineDelegate();
		/// </example>
		public delegate void P2PMemberOnlineDelegate(RemoteOnlineEventArgs args);
	}
}
