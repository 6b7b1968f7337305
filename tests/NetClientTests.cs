/*
 * Exercises NetClient end to end against a GameServer running in the same process. xUnit builds a
 * fresh instance for each test, so every test gets its own server, client and reply field, and
 * Dispose tears them down. Connect and Join start a join and then pump FrameMove until the join
 * callback fires; the other tests likewise pump FrameMove until a handler they installed records
 * something. TestProxy and TestStub each register exactly one RMI ID, and TestStub records what it
 * receives so the tests can assert on it.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Nettention.Proud;
using Nettention.Proud.Stubs;
using Xunit;

/// <summary>
/// Each test drives a NetClient as game code does, against the game server's stand-in on a free
/// loopback port.
/// </summary>
public class NetClientTests : IDisposable
{
	/// <summary>
	/// Static, so every server and every matching Connect in this run share one GUID; a fresh
	/// NewGuid elsewhere is what produces ProtocolVersionMismatch.
	/// </summary>
	static readonly System.Guid Version = System.Guid.NewGuid();
	/// <summary>
	/// The tests never fix a port and read the bound one back through Port; the "welcome" bytes are
	/// what the join reply must carry.
	/// </summary>
	readonly GameServer m_server = new GameServer(0, Version, Encoding.UTF8.GetBytes("welcome"));
	readonly NetClient m_client = new NetClient();
	/// <summary>
	/// Filled by the join handler installed in Connect.
	/// </summary>
	ByteArray m_reply;

	public void Dispose()
	{
		// The ServerDrop test already disposes m_client, so this runs a second Dispose on it.
		m_client.Dispose();
		m_server.Stop();
	}

	/// <summary>
	/// Calls FrameMove until done holds, for 30 seconds at the most.
	/// </summary>
	void FrameMoveUntil(Func<bool> done)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (!done())
		{
			// Failing the assertion ends a test that would otherwise loop forever.
			Assert.True(watch.Elapsed < TimeSpan.FromSeconds(30), "timed out");
			m_client.FrameMove();
			Thread.Sleep(5);
		}
	}

	ErrorInfo Connect(int port, System.Guid version)
	{
		ErrorInfo result = null;
		// Replaced on every call, so only the latest attempt's result and reply are captured.
		m_client.JoinServerCompleteHandler = (info, reply) => { result = info; m_reply = reply; };
		using (NetConnectionParam param = new NetConnectionParam())
		{
			param.serverIP = "127.0.0.1";
			param.serverPort = (ushort)port;
			param.protocolVersion.value = version;
			// True only means the attempt started; success or failure arrives later through the
			// handler, hence the FrameMove loop.
			Assert.True(m_client.Connect(param));
		}
		FrameMoveUntil(() => result != null);
		return result;
	}

	int Join()
	{
		Assert.Equal(ErrorType.Ok, Connect(m_server.Port, Version).errorType);
		// Cast to int because the server's send and drop methods take int host IDs.
		return (int)m_client.GetLocalHostID();
	}

	static int FreePort()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		// Stopping frees the port with nothing listening, so connecting there yields
		// ConnectFailure.
		listener.Stop();
		return port;
	}

	class TestProxy : RmiProxy
	{
		readonly RmiID[] m_ids;
		public TestProxy(int id) { m_ids = new[] { (RmiID)id }; }
		public override RmiID[] GetRmiIDList => m_ids;
	}

	class TestStub : RmiStub
	{
		readonly RmiID[] m_ids;
		public Exception toThrow;
		public HostID sender;
		public byte[] args;
		public TestStub(int id) { m_ids = new[] { (RmiID)id }; }
		public override RmiID[] GetRmiIDList => m_ids;

		public override bool ProcessReceivedMessage(Message msg)
		{
			// The message lives in native memory, so it is copied into a managed array first.
			byte[] buffer = new byte[msg.GetMsgBufferLength()];
			Marshal.Copy(msg.GetMsgBuffer(), buffer, 0, buffer.Length);
			// The first two bytes hold the RMI ID in machine byte order; on a little-endian host
			// 1300 (0x0514) reads from bytes 0x14, 0x05. Returning false reports the message as
			// unhandled.
			if (!m_ids.Contains((RmiID)BitConverter.ToUInt16(buffer, 0)))
				return false;
			// Thrown before sender and args are set, so a throwing stub records nothing.
			if (toThrow != null)
				throw toThrow;
			sender = msg.remoteHostID;
			// Bytes past the read offset are the arguments; sending {7, 8, 9} to ID 1300 leaves
			// args equal to {7, 8, 9}.
			args = buffer.Skip(msg.GetMsgReadOffset()).ToArray();
			m_core.PostCheckReadMessage(msg, "Test");
			return true;
		}
	}

	[Fact]
	public void JoinGivesHostIDAndReply_UnlessNoServerOrVersionMismatch()
	{
		// Both failures come before a successful join, and neither may leave a connection behind.
		Assert.Equal(ErrorType.ConnectFailure, Connect(FreePort(), Version).errorType);
		Assert.Equal(ErrorType.ProtocolVersionMismatch, Connect(m_server.Port, System.Guid.NewGuid()).errorType);
		Assert.False(m_client.HasServerConnection());

		Assert.True(Join() > (int)HostID.HostID_Server);
		Assert.True(m_client.HasServerConnection());
		Assert.Equal("welcome", Encoding.UTF8.GetString(m_reply.data));
	}

	[Fact]
	public void ConnectRejectsBadParameters()
	{
		Assert.Equal("Nettention.Proud.NetConnectionParam is null", Assert.Throws<Exception>(() => m_client.Connect(null)).Message);
		using (NetConnectionParam param = new NetConnectionParam())
		{
			param.serverIP = "127.0.0.1";
			// A port left at its default of 0 is rejected by message.
			Assert.EndsWith("serverPort = 0", Assert.Throws<Exception>(() => m_client.Connect(param)).Message);
			Assert.Throws<ArgumentNullException>(() => param.serverIP = null);
		}
	}

	[Fact]
	public void AttachRejectsDuplicatedOrBadIDs_ButProxyAndStubMayShareOne()
	{
		m_client.AttachProxy(new TestProxy(1300));
		m_client.AttachStub(new TestStub(1300));
		// ID 1300 may be used once by a proxy and once by a stub, but a second proxy or stub with
		// it throws.
		Assert.Throws<Exception>(() => m_client.AttachProxy(new TestProxy(1300)));
		Assert.Throws<Exception>(() => m_client.AttachStub(new TestStub(1300)));
		Assert.Throws<Exception>(() => m_client.AttachStub(new TestStub(99)));
	}

	[Fact]
	public void RmiReachesItsStub_OtherIDsReachNoRmiProcessed()
	{
		TestStub stub = new TestStub(1300);
		m_client.AttachStub(stub);
		RmiID? unprocessed = null;
		m_client.NoRmiProcessedHandler = id => unprocessed = id;
		int hostID = Join();

		m_server.SendRmi(hostID, 1300, new byte[] { 7, 8, 9 });
		FrameMoveUntil(() => stub.args != null);
		Assert.Equal(new byte[] { 7, 8, 9 }, stub.args);
		Assert.Equal(HostID.HostID_Server, stub.sender);

		// No stub is attached for 1301, so it reaches NoRmiProcessedHandler instead.
		m_server.SendRmi(hostID, 1301, new byte[0]);
		FrameMoveUntil(() => unprocessed != null);
		Assert.Equal((RmiID)1301, unprocessed);
	}

	[Fact]
	public void UserMessageReachesItsHandler()
	{
		HostID sender = HostID.HostID_None, sentFrom = HostID.HostID_None;
		ByteArray payload = null;
		m_client.ReceivedUserMessageHandler = (from, context, data) => { sender = from; sentFrom = context.sentFrom; payload = data; };
		m_server.SendUserMessage(Join(), new byte[] { 1, 2 });

		FrameMoveUntil(() => payload != null);
		Assert.Equal(new byte[] { 1, 2 }, payload.data);
		Assert.Equal(HostID.HostID_Server, sender);
		Assert.Equal(HostID.HostID_Server, sentFrom);
	}

	[Fact]
	public void ExceptionInStubReachesExceptionHandler()
	{
		TestStub stub = new TestStub(1300) { toThrow = new InvalidOperationException("stub failed") };
		m_client.AttachStub(stub);
		Exception caught = null;
		m_client.ExceptionHandler = (hostID, e) => caught = e;
		m_server.SendRmi(Join(), 1300, new byte[0]);

		FrameMoveUntil(() => caught != null);
		// Same, not Equal: the handler must get the very instance the stub threw.
		Assert.Same(stub.toThrow, caught);
	}

	[Fact]
	public void ServerDropGivesLeaveServer_DisconnectGivesNone()
	{
		int leaves = 0;
		ErrorInfo left = null;
		m_client.LeaveServerHandler = info => { leaves++; left = info; };
		m_server.Drop(Join());
		FrameMoveUntil(() => left != null);
		Assert.NotEqual(ErrorType.Ok, left.errorType);
		Assert.False(m_client.HasServerConnection());
		Assert.Equal(HostID.HostID_None, m_client.GetLocalHostID());

		Join();
		// A client-side Disconnect must not raise LeaveServerHandler; twenty extra FrameMove
		// passes give a late callback room to appear, and leaves must still be 1 from the drop.
		m_client.Disconnect();
		Assert.False(m_client.HasServerConnection());
		for (int i = 0; i < 20; ++i)
			m_client.FrameMove();
		Assert.Equal(1, leaves);

		m_client.Dispose();
		Assert.Equal(HostID.HostID_None, m_client.GetLocalHostID());
	}

	[Fact]
	public void PingToServerIsMeasuredAfterJoin()
	{
		int hostID = Join();
		// Right after joining no ping has been measured, so -1 is expected until FrameMove has
		// run.
		Assert.Equal(-1, m_client.GetRecentReliablePingMs(HostID.HostID_Server));
		FrameMoveUntil(() => m_client.GetRecentReliablePingMs(HostID.HostID_Server) >= 0);
		// The client's own host ID has no ping to measure.
		Assert.Equal(-1, m_client.GetRecentReliablePingMs((HostID)hostID));
	}

	[Fact]
	public void PreciseCurrentTimeCountsMilliseconds()
	{
		long start = PreciseCurrentTime.GetTimeMs();
		Stopwatch watch = Stopwatch.StartNew();
		Thread.Sleep(300);
		long elapsed = PreciseCurrentTime.GetTimeMs() - start;
		// Allows 100 ms either way around the Stopwatch reading.
		Assert.InRange(elapsed, watch.ElapsedMilliseconds - 100, watch.ElapsedMilliseconds + 100);
	}
}
