namespace Nettention.Proud
{
	/// <summary>
	/// ID of an RMI. Callers cast their own RMI IDs to this type.
	/// </summary>
	public enum RmiID
	{
	}
}
