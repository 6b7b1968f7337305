namespace Nettention.Proud
{
	/// <summary>
	/// ID of a host in the network. The server gives each client a value other than those below.
	/// </summary>
	public enum HostID
	{
		HostID_None = 0,
		HostID_Server = 1,
	}
}
