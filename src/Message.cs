using System;

namespace Nettention.Proud
{
	/// <summary>
	/// Received message which an RMI stub reads. Its buffer holds the RMI ID as 2 bytes,
	/// little-endian, then the arguments, which start at GetMsgReadOffset.
	/// </summary>
	public class Message : NativeReceivedMessage
	{
		public Message(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn)
		{
		}
	}
}
