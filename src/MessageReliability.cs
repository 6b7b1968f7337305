namespace Nettention.Proud
{
	/// <summary>
	/// Whether a message is sent reliably.
	/// </summary>
	public enum MessageReliability
	{
		Reliable = 0,
		Unreliable,
	}
}
