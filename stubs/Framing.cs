// Stand-in code: the plain framing that the two stand-ins in stubs/ (the native client plugin's and
// the game server's) share. Each frame is a 4-byte little-endian length, then a kind byte, then
// the body; the length counts the kind byte and the body.
using System;
using System.Collections.Generic;

namespace Nettention.Proud.Stubs
{
	internal static class Framing
	{
		/// <summary>
		/// Client to server: the client's protocol version, 16 bytes.
		/// </summary>
		public const byte Hello = 1;
		/// <summary>
		/// Server to client: the client's HostID as 4 bytes, then the server's reply bytes.
		/// </summary>
		public const byte Welcome = 2;
		/// <summary>
		/// Server to client: the protocol version differs; the server closes the connection.
		/// </summary>
		public const byte Refused = 3;
		/// <summary>
		/// Client to server; the server answers with a Pong of the same body.
		/// </summary>
		public const byte Ping = 4;
		public const byte Pong = 5;
		/// <summary>
		/// Server to client: the RMI ID as 2 bytes, little-endian, then the arguments.
		/// </summary>
		public const byte Rmi = 6;
		/// <summary>
		/// Server to client: the payload of a user message.
		/// </summary>
		public const byte UserMessage = 7;

		public static byte[] Make(byte kind, byte[] body)
		{
			byte[] frame = new byte[5 + body.Length];
			BitConverter.GetBytes(1 + body.Length).CopyTo(frame, 0);
			frame[4] = kind;
			body.CopyTo(frame, 5);
			return frame;
		}

		/// <summary>
		/// Takes one whole frame from the front of received, if it holds one.
		/// </summary>
		public static bool TryTake(List<byte> received, out byte kind, out byte[] body)
		{
			kind = 0;
			body = null;
			if (received.Count < 5)
				return false;
			int length = BitConverter.ToInt32(received.GetRange(0, 4).ToArray(), 0);
			if (received.Count < 4 + length)
				return false;
			kind = received[4];
			body = received.GetRange(5, length - 1).ToArray();
			received.RemoveRange(0, 4 + length);
			return true;
		}
	}
}
