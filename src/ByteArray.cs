namespace Nettention.Proud
{
	/// <summary>
	/// Bytes which an event carries, such as the reply from the server or a user message.
	/// </summary>
	public class ByteArray
	{
		private byte[] m_data;

		internal ByteArray(byte[] data)
		{
			m_data = data;
		}

		/// <summary>
		/// The bytes
		/// </summary>
		public byte[] data
		{
			get { return m_data; }
		}
	}
}
