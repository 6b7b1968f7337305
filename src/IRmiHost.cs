using System;

namespace Nettention.Proud
{
	/// <summary>
	/// The host which RMI proxies and stubs are attached to.
	/// </summary>
	public interface IRmiHost
	{
		void NotifyException(HostID hostID, Exception ex);
		bool IsExceptionEventAllowed();
		void ShowNotImplementedRmiWarning(string RMIName);
		void PostCheckReadMessage(Message msg, string RMIName);
		bool IsSimplePacketMode();
	}
}
