using System;
using UnityEngine;
using SDK.Common;

namespace SDK.Api
{
	/// <summary>
	/// Starts the SDK; its onFinish answer is raised as the onFinish event.
	/// </summary>
	public class SDKControl : ISDKListener
	{
		private SDKClient client;
		public event EventHandler<EventArgs> onFinish;

		public SDKControl(){
			client = SDKClientFactory.GetISDKClient (this);
		}
		public void startSDK()
		{
			client.startSDK ();
		}
		void ISDKListener.onFinish(int intfinish, string str)
		{
			if (onFinish != null) {
				onFinish (this, EventArgs.Empty);
			}
		}
		/// <summary>
		/// Only logged: the caller's own fallback goes on.
		/// </summary>
		void ISDKListener.onError(string str)
		{
			Debug.Log (str);
		}
	}
}
