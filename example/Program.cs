// Example client, as game code uses the library:
//   dotnet run --project example -- <server address> <port> [<protocol version guid>]
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Nettention.Proud;

// The join handler sets this on failure and the leave handler sets it always; the loop below runs
// until then.
bool done = false;
// -1 means no ping has been printed yet; the loop stores the first non-negative value here and
// then stops asking.
int ping = -1;
NetClient client = new NetClient();
client.ErrorHandler = info => Console.WriteLine("error: " + info.errorType + " " + info.comment);
client.WarningHandler = info => Console.WriteLine("warning: " + info.errorType + " " + info.comment);
client.InformationHandler = info => Console.WriteLine("information: " + info.errorType + " " + info.comment);
client.ExceptionHandler = (hostID, e) => Console.WriteLine("exception at " + hostID + ": " + e.Message);
client.NoRmiProcessedHandler = rmiID => Console.WriteLine("no stub processed RMI " + (int)rmiID);
client.ReceivedUserMessageHandler = (sender, rmiContext, payload) =>
	Console.WriteLine("user message from " + sender + ": " + Encoding.UTF8.GetString(payload.data));
// A failed join ends the loop at once; after a successful join, only the leave handler ends it.
client.JoinServerCompleteHandler = (info, replyFromServer) =>
{
	if (info.errorType == ErrorType.Ok)
		Console.WriteLine("joined as HostID " + (int)client.GetLocalHostID() + "; reply: " + Encoding.UTF8.GetString(replyFromServer.data));
	else
	{
		Console.WriteLine("join failed: " + info.errorType + " " + info.comment);
		done = true;
	}
};
client.LeaveServerHandler = info =>
{
	Console.WriteLine("left the server: " + info.errorType + " " + info.comment);
	done = true;
};
client.ChangeServerUdpStateHandler = reason => Console.WriteLine("server UDP state: " + reason);
client.AttachProxy(new ExampleProxy());
client.AttachStub(new ExampleStub());

// The param is disposed when this block ends, right after Connect returns.
using (NetConnectionParam param = new NetConnectionParam())
{
	param.serverIP = args[0];
	param.serverPort = ushort.Parse(args[1]);
	// Without a third argument the protocol version keeps the param's default value.
	if (args.Length > 2)
		param.protocolVersion.value = System.Guid.Parse(args[2]);
	client.Connect(param);
}
while (!done)
{
	client.FrameMove();
	// Once ping is non-negative the left test fails, so the call is skipped and the line prints
	// only once; for example, -1 before any measurement keeps the loop asking, then 12 prints "12
	// ms".
	if (ping < 0 && (ping = client.GetRecentReliablePingMs(HostID.HostID_Server)) >= 0)
		Console.WriteLine("ping to the server: " + ping + " ms");
	// Sleeping 10 ms between frames keeps the loop from spinning.
	Thread.Sleep(10);
}
client.Dispose();

class ExampleProxy : RmiProxy
{
	/// <summary>
	/// The proxy lists the same RMI ID that ExampleStub handles.
	/// </summary>
	public override RmiID[] GetRmiIDList => new[] { (RmiID)1300 };
}

/// <summary>
/// Handles RMI 1300, whose argument is a UTF-8 text.
/// </summary>
class ExampleStub : RmiStub
{
	public override RmiID[] GetRmiIDList => new[] { (RmiID)1300 };

	/// <summary>
	/// Returning false leaves the RMI to another attached stub. The buffer holds the RMI ID in its
	/// first 2 bytes and the UTF-8 text from the read offset to the end; for example, length 7 and
	/// offset 2 give 5 bytes of text.
	/// </summary>
	public override bool ProcessReceivedMessage(Message msg)
	{
		byte[] buffer = new byte[msg.GetMsgBufferLength()];
		Marshal.Copy(msg.GetMsgBuffer(), buffer, 0, buffer.Length);
		if (BitConverter.ToUInt16(buffer, 0) != 1300)
			return false;
		int offset = msg.GetMsgReadOffset();
		Console.WriteLine("RMI 1300 from " + msg.remoteHostID + ": " + Encoding.UTF8.GetString(buffer, offset, buffer.Length - offset));
		m_core.PostCheckReadMessage(msg, "Example");
		return true;
	}
}
