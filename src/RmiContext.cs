using System;

namespace Nettention.Proud
{
	/// <summary>
	/// Delivery options of a received message, read through the native getters of NativeRmiContext.
	/// </summary>
	public class RmiContext : NativeRmiContext
	{
		public RmiContext(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn)
		{
		}
	}
}
