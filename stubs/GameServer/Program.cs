// Console start of the game server's stand-in:
//   dotnet run --project stubs/GameServer -- <port> [<protocol version guid>] [<reply text>]
// Commands on standard input: rmi <id> <text>, user <text>, kick; each goes to every client.
using System;
using System.Text;
using Nettention.Proud.Stubs;

GameServer server = new GameServer(int.Parse(args[0]), args.Length > 1 ? Guid.Parse(args[1]) : Guid.Empty,
	Encoding.UTF8.GetBytes(args.Length > 2 ? args[2] : ""));
server.ClientJoined = hostID => Console.WriteLine("client " + hostID + " joined");
server.ClientLeft = hostID => Console.WriteLine("client " + hostID + " left");
Console.WriteLine("listening on 127.0.0.1:" + server.Port + "; commands: rmi <id> <text>, user <text>, kick");

string line;
while ((line = Console.ReadLine()) != null)
{
	string[] words = line.Split(' ', 3);
	foreach (int hostID in server.HostIDs)
	{
		if (words[0] == "rmi" && words.Length > 1)
			server.SendRmi(hostID, ushort.Parse(words[1]), Encoding.UTF8.GetBytes(words.Length > 2 ? words[2] : ""));
		else if (words[0] == "user")
			server.SendUserMessage(hostID, Encoding.UTF8.GetBytes(line.Substring(4).Trim()));
		else if (words[0] == "kick")
			server.Drop(hostID);
	}
}
server.Stop();
