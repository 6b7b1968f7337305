namespace Nettention.Proud
{
	/// <summary>
	/// Settings of the native client plugin as a whole.
	/// </summary>
	public static class ProudNetClientPlugin
	{
		/// <summary>
		/// Makes the native plugin report errors as debug output rather than its default reaction.
		/// NetClient calls this when it runs in the Unity engine.
		/// </summary>
		public static void ChangeErrorReactionTypeToDebugOutputTypeWhenUnityEngine()
		{
			ProudNetClientPluginPINVOKE.ProudNetClientPlugin_ChangeErrorReactionTypeToDebugOutputTypeWhenUnityEngine();
		}
	}
}
