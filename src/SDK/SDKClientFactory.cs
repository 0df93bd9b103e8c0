/*
 * Hands out client implementations. Every getter builds a new Android object, so each call also
 * looks up the current activity again.
 */
using SDK.Common;

namespace SDK
{
	internal class SDKClientFactory
	{

		internal static SDKClient GetISDKClient(ISDKListener listener)
		{
			return new Android.AndroidSDKClient(listener);
		}
		internal static IntertitialAdClient GetIAdClient(IAdListener listener)
		{
			return new Android.AndroidInterstitialAdClient(listener);
		}
		internal static BannerAdClient GetIAdBannerClient()
		{
			return new Android.AndroidBannerAdClient();
		}
	}
}
