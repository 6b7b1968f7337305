namespace Nettention.Proud
{
	/// <summary>
	/// Arguments of the event that a remote host came online again.
	/// </summary>
	public class RemoteOnlineEventArgs
	{
	}
}
