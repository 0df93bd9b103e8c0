/*
 * Forwards banner show requests, with their position value, to the client that the SDK factory
 * returns at construction.
 */
using SDK.Common;

namespace SDK.Api
{
	public class BannerAdControl
	{
		private BannerAdClient client;

		public BannerAdControl(){
			client = SDKClientFactory.GetIAdBannerClient ();
		}
		public void showBanner(int position)
		{
			client.showBanner (position);
		}
	}
}
