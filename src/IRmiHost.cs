using System;

namespace Nettention.Proud
{
	/// <summary>
	/// The host which RMI proxies and stubs are attached to.
	/// </summary>
	public interface IRmiHost
	{
		/// <summary>
		/// Hands an exception which an RMI caused to the host's exception handler.
		/// </summary>
		void NotifyException(HostID hostID, Exception ex);
		/// <summary>
		/// Whether the host hands exceptions to its exception handler
		/// </summary>
		bool IsExceptionEventAllowed();
		/// <summary>
		/// Called by a stub for an RMI which it declares but does not implement.
		/// </summary>
		void ShowNotImplementedRmiWarning(string RMIName);
		/// <summary>
		/// Called by a stub after it has read an RMI's arguments from msg.
		/// </summary>
		void PostCheckReadMessage(Message msg, string RMIName);
		/// <summary>
		/// Whether the host is in simple packet mode
		/// </summary>
		bool IsSimplePacketMode();
	}
}
