namespace Nettention.Proud
{
	/// <summary>
	/// Error information which an event reports.
	/// </summary>
	public class ErrorInfo
	{
		/// <summary>
		/// Type of the error. ErrorType.Ok means success.
		/// </summary>
		public ErrorType errorType;
		/// <summary>
		/// Text which describes the error.
		/// </summary>
		public string comment;
	}
}
