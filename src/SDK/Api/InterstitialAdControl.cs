/*
 * Gets its client from the SDK factory with itself as the listener, so the client's load, error
 * and dismiss answers come back through the explicit IAdListener methods. Each answer is raised
 * again as the matching C# event, whose args carry the param the client reports and, for errors,
 * the error text.
 */
using System;
using SDK.Common;

namespace SDK.Api
{
	/// <summary>
	/// Loads and shows interstitials; the SDK's answers are raised as events carrying the param.
	/// </summary>
	public class InterstitialAdControl : IAdListener
	{
		private IntertitialAdClient client;
		public event EventHandler<AdListenerEventAgr> AdLoaded;
		public event EventHandler<AdListenerEventAgr> AdError;
		public event EventHandler<AdListenerEventAgr> AdDismissed;

		public InterstitialAdControl(){
			client = SDKClientFactory.GetIAdClient (this);
		}
		public void setAdListener(){
			client.setAdListener ();
		}
		public void loadAndShowAds(string param)
		{
			client.loadAndShowAds (param);
		}
		void IAdListener.onLoaded(string param)
		{
			// With no subscriber nothing is called, so an answer that arrives before a handler is
			// attached is dropped, not queued.
			if (AdLoaded != null) {
				AdLoaded (this, new AdListenerEventAgr { param = param });
			}
		}
		void IAdListener.onError(string param, string error)
		{
			if (AdError != null) {
				AdError (this, new AdListenerEventAgr { param = param, error = error });
			}
		}
		void IAdListener.onDismissed(string param)
		{
			if (AdDismissed != null) {
				AdDismissed (this, new AdListenerEventAgr { param = param });
			}
		}
	}
}
