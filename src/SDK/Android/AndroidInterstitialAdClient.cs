/*
 * Android side of the interstitial interface. The constructor caches the current Unity activity
 * and the Java ads and ad-settings classes, and each method is a single static call carrying the
 * ad parameter string. Ad events can reach the C# listener only after setAdListener hands the Java
 * side a proxy that wraps it.
 */
using UnityEngine;
using SDK;
using SDK.Common;

namespace SDK.Android
{
	internal class AndroidInterstitialAdClient : IntertitialAdClient
	{
		private AndroidJavaObject activity;
		private AndroidJavaClass ads;
		private AndroidJavaClass adSetting;
		private IAdListener listener;
		public AndroidInterstitialAdClient(IAdListener listener){
			this.listener = listener;
			AndroidJavaClass unityPlayer = new AndroidJavaClass(Utils.UnityActivityClassName);
			activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			ads = new AndroidJavaClass (Utils.AdsClassName);
			adSetting = new AndroidJavaClass (Utils.AdSettingClassName);
		}
		public void setAdListener(){
			ads.CallStatic ("setAdListener", new AdListener (listener));
		}
		public void loadAds(string param)
		{
			ads.CallStatic ("loadAds", param, activity);
		}
		public void loadAndShowAds(string param)
		{
			ads.CallStatic ("loadAndShowAds", param, activity);
		}
		public void showAds(string param){
			ads.CallStatic ("showAds",param, activity);
		}
		public void showTest(string str){
			// Unlike the load and show calls, this passes the activity before the string.
			ads.CallStatic ("showTest", activity, str);
		}
		public void addDeviceTest(string str){
			adSetting.CallStatic ("addTestDevice", str);
		}
	}
}
