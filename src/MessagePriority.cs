namespace Nettention.Proud
{
	/// <summary>
	/// Sending priority of a message.
	/// </summary>
	public enum MessagePriority
	{
		High = 0,
		Medium,
		Low,
	}
}
