namespace Nettention.Proud
{
	/// <summary>
	/// Arguments of the event that a remote host went offline.
	/// </summary>
	public class RemoteOfflineEventArgs
	{
	}
}
