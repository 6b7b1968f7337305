namespace Nettention.Proud
{
	/// <summary>
	/// Base class of RMI proxies. Attach an instance with NetClient.AttachProxy.
	/// </summary>
	public abstract class RmiProxy
	{
		/// <summary>
		/// The host which this proxy is attached to. NetClient.AttachProxy sets it.
		/// </summary>
		public IRmiHost m_core;
		internal NativeInternalRmiProxy m_native_Internal;

		public RmiProxy()
		{
			m_native_Internal = new NativeInternalRmiProxy();
		}

		/// <summary>
		/// IDs of the RMIs which this proxy sends
		/// </summary>
		public abstract RmiID[] GetRmiIDList { get; }
	}
}
