namespace Nettention.Proud
{
	/// <summary>
	/// Result or failure reason carried by ErrorInfo.
	/// </summary>
	public enum ErrorType
	{
		/// <summary>
		/// Success
		/// </summary>
		Ok = 0,
		/// <summary>
		/// The TCP connection to the server could not be made.
		/// </summary>
		ConnectFailure,
		/// <summary>
		/// The server refused the client because their protocol versions differ.
		/// </summary>
		ProtocolVersionMismatch,
		/// <summary>
		/// The server closed the connection.
		/// </summary>
		ServerDisconnected,
	}
}
