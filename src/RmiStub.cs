namespace Nettention.Proud
{
	/// <summary>
	/// Base class of RMI stubs. Attach an instance with NetClient.AttachStub.
	/// </summary>
	public abstract class RmiStub
	{
		/// <summary>
		/// The host which this stub is attached to. NetClient.AttachStub sets it.
		/// </summary>
		public IRmiHost m_core;
		internal NativeInternalRmiStub m_native_Internal;

		public RmiStub()
		{
			m_native_Internal = new NativeInternalRmiStub(this);
		}

		/// <summary>
		/// IDs of the RMIs which this stub receives
		/// </summary>
		public abstract RmiID[] GetRmiIDList { get; }

		/// <summary>
		/// Called with each received RMI. The message is owned by the caller and valid only during
		/// this call.
		/// </summary>
		/// <param name="msg">The received RMI</param>
		/// <returns>true if this stub handled the RMI</returns>
		public abstract bool ProcessReceivedMessage(Message msg);
	}
}
