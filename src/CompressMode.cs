namespace Nettention.Proud
{
	/// <summary>
	/// How a message is compressed.
	/// </summary>
	public enum CompressMode
	{
		None = 0,
		Zip,
	}
}
