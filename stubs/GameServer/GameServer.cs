// Stand-in for the game server, which can't be had here. It listens on 127.0.0.1 and talks to the
// native client plugin's stand-in in the framing of ../Framing.cs: it answers a client of its
// protocol version with the next HostID and its reply bytes, refuses and closes any other client,
// answers pings, and sends RMIs and user messages to a client that has joined.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Nettention.Proud.Stubs
{
	public class GameServer
	{
		private TcpListener m_listener;
		private System.Guid m_protocolVersion;
		private byte[] m_reply;
		/// <summary>
		/// HostIDs 0 and 1 stand for none and the server, so the first client gets 2.
		/// </summary>
		private int m_lastHostID = 1;
		private Dictionary<int, Socket> m_clients = new Dictionary<int, Socket>();

		/// <summary>
		/// Called with the HostID of each client that joins, and of each that leaves.
		/// </summary>
		public Action<int> ClientJoined, ClientLeft;

		/// <summary>
		/// Starts listening on port, or on a free port when port is 0.
		/// </summary>
		public GameServer(int port, System.Guid protocolVersion, byte[] reply)
		{
			m_protocolVersion = protocolVersion;
			m_reply = reply;
			m_listener = new TcpListener(IPAddress.Loopback, port);
			m_listener.Start();
			new Thread(Accept) { IsBackground = true }.Start();
		}

		/// <summary>
		/// The port which the server listens on
		/// </summary>
		public int Port
		{
			get { return ((IPEndPoint)m_listener.LocalEndpoint).Port; }
		}

		/// <summary>
		/// The HostIDs of the clients that have joined
		/// </summary>
		public int[] HostIDs
		{
			get
			{
				lock (m_clients)
					return m_clients.Keys.ToArray();
			}
		}

		/// <summary>
		/// Sends a client an RMI: its ID as 2 bytes, little-endian, then the arguments.
		/// </summary>
		public void SendRmi(int hostID, ushort rmiID, byte[] args)
		{
			byte[] body = new byte[2 + args.Length];
			BitConverter.GetBytes(rmiID).CopyTo(body, 0);
			args.CopyTo(body, 2);
			Send(GetClient(hostID), Framing.Rmi, body);
		}

		public void SendUserMessage(int hostID, byte[] payload)
		{
			Send(GetClient(hostID), Framing.UserMessage, payload);
		}

		/// <summary>
		/// Closes the connection to a client.
		/// </summary>
		public void Drop(int hostID)
		{
			lock (m_clients)
				Shutdown(m_clients[hostID]);
		}

		public void Stop()
		{
			m_listener.Stop();
			lock (m_clients)
			{
				foreach (Socket socket in m_clients.Values)
					Shutdown(socket);
			}
		}

		private Socket GetClient(int hostID)
		{
			lock (m_clients)
				return m_clients[hostID];
		}

		private static void Send(Socket socket, byte kind, byte[] body)
		{
			lock (socket)
				socket.Send(Framing.Make(kind, body));
		}

		/// <summary>
		/// Ends a connection; the thread which serves it then closes the socket. Sockets are shut
		/// down only under the lock of m_clients, so none is closed yet.
		/// </summary>
		private static void Shutdown(Socket socket)
		{
			try
			{
				socket.Shutdown(SocketShutdown.Both);
			}
			catch (SocketException)
			{
				// The client reset the connection already.
			}
		}

		private void Accept()
		{
			try
			{
				while (true)
				{
					Socket socket = m_listener.AcceptSocket();
					new Thread(() => Serve(socket)) { IsBackground = true }.Start();
				}
			}
			catch (SocketException)
			{
				// Stop closed the listener.
			}
		}

		private void Serve(Socket socket)
		{
			int hostID = 0;
			List<byte> received = new List<byte>();
			byte[] buffer = new byte[65536];
			try
			{
				int n;
				while ((n = socket.Receive(buffer)) > 0)
				{
					received.AddRange(new ArraySegment<byte>(buffer, 0, n));
					byte kind;
					byte[] body;
					while (Framing.TryTake(received, out kind, out body))
					{
						if (kind == Framing.Ping)
						{
							Send(socket, Framing.Pong, body);
						}
						else if (kind == Framing.Hello && new System.Guid(body) != m_protocolVersion)
						{
							Send(socket, Framing.Refused, new byte[0]);
							return;
						}
						else if (kind == Framing.Hello && hostID == 0)
						{
							hostID = Interlocked.Increment(ref m_lastHostID);
							lock (m_clients)
								m_clients[hostID] = socket;
							byte[] welcome = new byte[4 + m_reply.Length];
							BitConverter.GetBytes(hostID).CopyTo(welcome, 0);
							m_reply.CopyTo(welcome, 4);
							Send(socket, Framing.Welcome, welcome);
							if (ClientJoined != null)
								ClientJoined(hostID);
						}
					}
				}
			}
			catch (SocketException)
			{
				// The client reset the connection.
			}
			finally
			{
				lock (m_clients)
					m_clients.Remove(hostID);
				socket.Close();
				if (hostID != 0 && ClientLeft != null)
					ClientLeft(hostID);
			}
		}
	}
}
