namespace Nettention.Proud
{
	/// <summary>
	/// How a message is encrypted.
	/// </summary>
	public enum EncryptMode
	{
		None = 0,
		Secure,
		Fast,
	}
}
