// Stand-in for the native client plugin: the P/Invoke class that the Native* wrappers in src/
// call, written in C# and compiled into the library in place of the native library. Native
// objects are managed objects behind GCHandle pointers. The client talks to the game server's
// stand-in (stubs/GameServer) over TCP in the framing of Framing.cs, and does all of its work,
// raising events included, on the thread that calls FrameMove. It has no UDP, P2P, encryption,
// compression or connection recovery.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Nettention.Proud.Stubs;

namespace Nettention.Proud
{
	internal static class ProudNetClientPluginPINVOKE
	{
		/// <summary>
		/// Holds a native error until the wrapper which made the call rethrows it.
		/// </summary>
		public static class SWIGPendingException
		{
			[ThreadStatic]
			private static Exception s_pending;

			public static bool Pending
			{
				get { return s_pending != null; }
			}

			public static void Set(Exception e)
			{
				if (s_debugOutput)
					Trace.WriteLine(e);
				s_pending = e;
			}

			public static Exception Retrieve()
			{
				Exception e = s_pending;
				s_pending = null;
				return e;
			}
		}

		private static bool s_debugOutput = false;
		private static readonly Stopwatch s_clock = Stopwatch.StartNew();
		private const long PingIntervalMs = 1000;

		private class ConnectionParam
		{
			public string serverIP;
			public ushort serverPort;
			public IntPtr protocolVersion = New(new GuidValue());
			public bool enableAutoConnectionRecovery;
		}

		private class GuidValue
		{
			public System.Guid value;
		}

		private class RmiContextValues
		{
			public bool relayed, enableLoopback, enableP2PJitTrigger, allowRelaySend;
			public int sentFrom, maxDirectP2PMulticastCount, priority, reliability, encryptMode, compressMode;
			public long uniqueID;
			public double forceRelayThresholdRatio;
		}

		private class ReceivedMessage
		{
			public int remoteHostID;
			public IntPtr buffer;
			public int length;
			public int readOffset;
		}

		/// <summary>
		/// The stand-in raises no error, warning, information or UDP state events, so the sink keeps
		/// only the callbacks of the events that it raises.
		/// </summary>
		private class EventSink
		{
			public NativeInternalNetClientEvent.NoRmiProcessedCallback noRmiProcessed;
			public NativeInternalNetClientEvent.ReceivedUserMessageCallback receivedUserMessage;
			public NativeInternalNetClientEvent.JoinServerCompleteCallback joinServerComplete;
			public NativeInternalNetClientEvent.ErrorInfoCallback leaveServer;
		}

		private class Client
		{
			public TcpClient tcp;
			public Task connecting;
			public System.Guid protocolVersion;
			public List<byte> received = new List<byte>();
			public byte[] receiveBuffer = new byte[65536];
			public int hostID;
			public int pingMs = -1;
			public long pingSentAt, nextPingAt;
			public EventSink sink;
			public List<NativeInternalRmiStub.ProcessMessageCallback> stubs = new List<NativeInternalRmiStub.ProcessMessageCallback>();
		}

		private static IntPtr New(object obj)
		{
			return GCHandle.ToIntPtr(GCHandle.Alloc(obj));
		}

		private static T Get<T>(IntPtr ptr)
		{
			return (T)GCHandle.FromIntPtr(ptr).Target;
		}

		private static T Get<T>(HandleRef self)
		{
			return Get<T>(self.Handle);
		}

		private static void Delete(IntPtr ptr)
		{
			GCHandle.FromIntPtr(ptr).Free();
		}

		private static void Delete(HandleRef self)
		{
			Delete(self.Handle);
		}

		/// <summary>
		/// Lends a copy of bytes in unmanaged memory to use, and frees it afterwards.
		/// </summary>
		private static void WithUnmanaged(byte[] bytes, Action<IntPtr> use)
		{
			IntPtr ptr = Marshal.AllocHGlobal(Math.Max(bytes.Length, 1));
			try
			{
				Marshal.Copy(bytes, 0, ptr, bytes.Length);
				use(ptr);
			}
			finally
			{
				Marshal.FreeHGlobal(ptr);
			}
		}

		public static void ProudNetClientPlugin_ChangeErrorReactionTypeToDebugOutputTypeWhenUnityEngine() { s_debugOutput = true; }

		public static IntPtr new_NetConnectionParam() { return New(new ConnectionParam()); }
		public static void delete_NetConnectionParam(HandleRef self) { Delete(Get<ConnectionParam>(self).protocolVersion); Delete(self); }
		public static void NetConnectionParam_serverIP_set(HandleRef self, string value)
		{
			if (value == null)
				SWIGPendingException.Set(new ArgumentNullException("serverIP"));
			else
				Get<ConnectionParam>(self).serverIP = value;
		}
		public static void NetConnectionParam_serverPort_set(HandleRef self, ushort value) { Get<ConnectionParam>(self).serverPort = value; }
		public static ushort NetConnectionParam_serverPort_get(HandleRef self) { return Get<ConnectionParam>(self).serverPort; }
		public static IntPtr NetConnectionParam_protocolVersion_get(HandleRef self) { return Get<ConnectionParam>(self).protocolVersion; }
		public static void NetConnectionParam_enableAutoConnectionRecovery_set(HandleRef self, bool value) { Get<ConnectionParam>(self).enableAutoConnectionRecovery = value; }

		public static void delete_Guid(HandleRef self) { Delete(self); }
		public static void Guid_value_set(HandleRef self, System.Guid value) { Get<GuidValue>(self).value = value; }
		public static System.Guid Guid_value_get(HandleRef self) { return Get<GuidValue>(self).value; }

		public static void delete_AddrPort(HandleRef self) { Delete(self); }

		public static IntPtr new_NativeRmiContext__SWIG_0() { return New(new RmiContextValues()); }
		public static void delete_NativeRmiContext(HandleRef self) { Delete(self); }
		public static void NativeRmiContext_relayed_set(HandleRef self, bool value) { Get<RmiContextValues>(self).relayed = value; }
		public static bool NativeRmiContext_relayed_get(HandleRef self) { return Get<RmiContextValues>(self).relayed; }
		public static void NativeRmiContext_sentFrom_set(HandleRef self, int value) { Get<RmiContextValues>(self).sentFrom = value; }
		public static int NativeRmiContext_sentFrom_get(HandleRef self) { return Get<RmiContextValues>(self).sentFrom; }
		public static void NativeRmiContext_maxDirectP2PMulticastCount_set(HandleRef self, int value) { Get<RmiContextValues>(self).maxDirectP2PMulticastCount = value; }
		public static int NativeRmiContext_maxDirectP2PMulticastCount_get(HandleRef self) { return Get<RmiContextValues>(self).maxDirectP2PMulticastCount; }
		public static void NativeRmiContext_uniqueID_set(HandleRef self, long value) { Get<RmiContextValues>(self).uniqueID = value; }
		public static long NativeRmiContext_uniqueID_get(HandleRef self) { return Get<RmiContextValues>(self).uniqueID; }
		public static void NativeRmiContext_priority_set(HandleRef self, int value) { Get<RmiContextValues>(self).priority = value; }
		public static int NativeRmiContext_priority_get(HandleRef self) { return Get<RmiContextValues>(self).priority; }
		public static void NativeRmiContext_reliability_set(HandleRef self, int value) { Get<RmiContextValues>(self).reliability = value; }
		public static int NativeRmiContext_reliability_get(HandleRef self) { return Get<RmiContextValues>(self).reliability; }
		public static void NativeRmiContext_enableLoopback_set(HandleRef self, bool value) { Get<RmiContextValues>(self).enableLoopback = value; }
		public static void NativeRmiContext_enableP2PJitTrigger_set(HandleRef self, bool value) { Get<RmiContextValues>(self).enableP2PJitTrigger = value; }
		public static void NativeRmiContext_allowRelaySend_set(HandleRef self, bool value) { Get<RmiContextValues>(self).allowRelaySend = value; }
		public static void NativeRmiContext_forceRelayThresholdRatio_set(HandleRef self, double value) { Get<RmiContextValues>(self).forceRelayThresholdRatio = value; }
		public static void NativeRmiContext_encryptMode_set(HandleRef self, int value) { Get<RmiContextValues>(self).encryptMode = value; }
		public static int NativeRmiContext_encryptMode_get(HandleRef self) { return Get<RmiContextValues>(self).encryptMode; }
		public static void NativeRmiContext_compressMode_set(HandleRef self, int value) { Get<RmiContextValues>(self).compressMode = value; }
		public static int NativeRmiContext_compressMode_get(HandleRef self) { return Get<RmiContextValues>(self).compressMode; }

		public static void delete_NativeReceivedMessage(HandleRef self) { Delete(self); }
		public static int NativeReceivedMessage_remoteHostID_get(HandleRef self) { return Get<ReceivedMessage>(self).remoteHostID; }
		/// <summary>
		/// This stub gives every received message no UDP address, no relaying, no encryption and no
		/// compression, whatever the frame; the native plugin reports how each message actually
		/// arrived.
		/// </summary>
		public static IntPtr NativeReceivedMessage_remoteAddr_onlyUdp_get(HandleRef self) { return IntPtr.Zero; }
		public static bool NativeReceivedMessage_relayed_get(HandleRef self) { return false; }
		public static int NativeReceivedMessage_encryptMode_get(HandleRef self) { return (int)EncryptMode.None; }
		public static int NativeReceivedMessage_compressMode_get(HandleRef self) { return (int)CompressMode.None; }
		public static IntPtr NativeReceivedMessage_GetMsgBuffer(HandleRef self) { return Get<ReceivedMessage>(self).buffer; }
		public static int NativeReceivedMessage_GetMsgBufferLength(HandleRef self) { return Get<ReceivedMessage>(self).length; }
		public static int NativeReceivedMessage_GetMsgReadOffset(HandleRef self) { return Get<ReceivedMessage>(self).readOffset; }

		/// <summary>
		/// Proxies send nothing through this stand-in, so a native proxy holds nothing.
		/// </summary>
		public static IntPtr new_NativeRmiProxy() { return New(new object()); }
		public static void delete_NativeRmiProxy(HandleRef self) { Delete(self); }
		public static IntPtr new_NativeRmiStub(NativeInternalRmiStub.ProcessMessageCallback processMessage) { return New(processMessage); }
		public static void delete_NativeRmiStub(HandleRef self) { Delete(self); }

		public static IntPtr new_NativeNetClientEvent(NativeInternalNetClientEvent.ErrorInfoCallback error,
			NativeInternalNetClientEvent.ErrorInfoCallback warning,
			NativeInternalNetClientEvent.ErrorInfoCallback information,
			NativeInternalNetClientEvent.NoRmiProcessedCallback noRmiProcessed,
			NativeInternalNetClientEvent.ReceivedUserMessageCallback receivedUserMessage,
			NativeInternalNetClientEvent.JoinServerCompleteCallback joinServerComplete,
			NativeInternalNetClientEvent.ErrorInfoCallback leaveServer,
			NativeInternalNetClientEvent.ChangeServerUdpStateCallback changeServerUdpState)
		{
			return New(new EventSink { noRmiProcessed = noRmiProcessed, receivedUserMessage = receivedUserMessage,
				joinServerComplete = joinServerComplete, leaveServer = leaveServer });
		}
		public static void delete_NativeNetClientEvent(HandleRef self) { Delete(self); }

		public static IntPtr NativeNetClient_Create() { return New(new Client()); }
		public static void delete_NativeNetClient(HandleRef self) { Close(Get<Client>(self)); Delete(self); }
		public static void NativeNetClient_SetEventSink(HandleRef self, IntPtr obj) { Get<Client>(self).sink = Get<EventSink>(obj); }
		/// <summary>
		/// Attaching a proxy does nothing in this stub; the native plugin registers the proxy with
		/// the client so that its RMIs can be sent.
		/// </summary>
		public static void NativeNetClient_AttachProxy(HandleRef self, IntPtr obj) { }
		public static void NativeNetClient_AttachStub(HandleRef self, IntPtr obj) { Get<Client>(self).stubs.Add(Get<NativeInternalRmiStub.ProcessMessageCallback>(obj)); }
		public static int NativeNetClient_GetLocalHostID(HandleRef self) { return Get<Client>(self).hostID; }
		public static bool NativeNetClient_HasServerConnection(HandleRef self) { return Get<Client>(self).hostID != (int)HostID.HostID_None; }
		public static void NativeNetClient_Disconnect__SWIG_0(HandleRef self) { Close(Get<Client>(self)); }

		public static int NativeNetClient_GetRecentReliablePingMs(HandleRef self, int remoteHostID)
		{
			return remoteHostID == (int)HostID.HostID_Server ? Get<Client>(self).pingMs : -1;
		}

		/// <summary>
		/// Starts connecting; FrameMove sends the protocol version once the TCP connection is made.
		/// Returns false while a connection already exists.
		/// </summary>
		public static bool NativeNetClient_Connect__SWIG_0(HandleRef self, HandleRef param)
		{
			Client c = Get<Client>(self);
			ConnectionParam p = Get<ConnectionParam>(param);
			if (c.tcp != null)
				return false;
			c.protocolVersion = Get<GuidValue>(p.protocolVersion).value;
			c.tcp = new TcpClient();
			try
			{
				c.connecting = c.tcp.ConnectAsync(p.serverIP, p.serverPort);
			}
			catch (Exception e)
			{
				Close(c);
				SWIGPendingException.Set(e);
				return false;
			}
			return true;
		}

		private static void Close(Client c)
		{
			if (c.tcp != null)
				c.tcp.Close();
			c.tcp = null;
			c.connecting = null;
			c.received.Clear();
			c.hostID = (int)HostID.HostID_None;
			c.pingMs = -1;
		}

		private static void Send(Client c, byte kind, byte[] body)
		{
			c.tcp.Client.Send(Framing.Make(kind, body));
		}

		/// <summary>
		/// Reads what has arrived without blocking and raises its events. An exception thrown by a
		/// handler or a stub is held pending; what is left is handled by the next call.
		/// </summary>
		public static void NativeNetClient_FrameMove__SWIG_0(HandleRef self)
		{
			Client c = Get<Client>(self);
			try
			{
				if (c.connecting != null && c.connecting.IsCompleted)
				{
					Task connecting = c.connecting;
					c.connecting = null;
					if (connecting.IsFaulted)
					{
						Close(c);
						c.sink.joinServerComplete((int)ErrorType.ConnectFailure, connecting.Exception.InnerException.Message, IntPtr.Zero, 0);
						return;
					}
					Send(c, Framing.Hello, c.protocolVersion.ToByteArray());
				}
				if (c.tcp == null || c.connecting != null)
					return;

				bool closed = false;
				while (!closed && c.tcp.Client.Poll(0, SelectMode.SelectRead))
				{
					int n = 0;
					try
					{
						n = c.tcp.Client.Receive(c.receiveBuffer);
					}
					catch (SocketException)
					{
					}
					closed = n == 0;
					c.received.AddRange(new ArraySegment<byte>(c.receiveBuffer, 0, n));
				}

				byte kind;
				byte[] body;
				while (c.tcp != null && Framing.TryTake(c.received, out kind, out body))
					Dispatch(c, kind, body);

				if (closed && c.tcp != null)
				{
					bool joined = c.hostID != (int)HostID.HostID_None;
					Close(c);
					if (joined)
						c.sink.leaveServer((int)ErrorType.ServerDisconnected, "The server closed the connection.");
					else
						c.sink.joinServerComplete((int)ErrorType.ServerDisconnected, "The server closed the connection before answering.", IntPtr.Zero, 0);
				}

				if (c.hostID != (int)HostID.HostID_None && s_clock.ElapsedMilliseconds >= c.nextPingAt)
				{
					c.pingSentAt = s_clock.ElapsedMilliseconds;
					c.nextPingAt = long.MaxValue;
					Send(c, Framing.Ping, new byte[0]);
				}
			}
			catch (Exception e)
			{
				SWIGPendingException.Set(e);
			}
		}

		private static void Dispatch(Client c, byte kind, byte[] body)
		{
			switch (kind)
			{
				case Framing.Welcome:
					c.hostID = BitConverter.ToInt32(body, 0);
					c.nextPingAt = s_clock.ElapsedMilliseconds;
					WithUnmanaged(body, ptr => c.sink.joinServerComplete((int)ErrorType.Ok, "", ptr + 4, body.Length - 4));
					break;
				case Framing.Refused:
					Close(c);
					c.sink.joinServerComplete((int)ErrorType.ProtocolVersionMismatch, "The server's protocol version differs.", IntPtr.Zero, 0);
					break;
				case Framing.Pong:
					c.pingMs = (int)(s_clock.ElapsedMilliseconds - c.pingSentAt);
					c.nextPingAt = s_clock.ElapsedMilliseconds + PingIntervalMs;
					break;
				case Framing.Rmi:
					WithUnmanaged(body, ptr =>
					{
						IntPtr msg = New(new ReceivedMessage { remoteHostID = (int)HostID.HostID_Server, buffer = ptr, length = body.Length, readOffset = 2 });
						try
						{
							foreach (NativeInternalRmiStub.ProcessMessageCallback stub in c.stubs.ToArray())
							{
								if (stub(msg))
									return;
							}
							c.sink.noRmiProcessed(BitConverter.ToUInt16(body, 0));
						}
						finally
						{
							Delete(msg);
						}
					});
					break;
				case Framing.UserMessage:
					IntPtr rmiContext = New(new RmiContextValues { sentFrom = (int)HostID.HostID_Server });
					try
					{
						WithUnmanaged(body, ptr => c.sink.receivedUserMessage((int)HostID.HostID_Server, rmiContext, ptr, body.Length));
					}
					finally
					{
						Delete(rmiContext);
					}
					break;
			}
		}
	}
}
