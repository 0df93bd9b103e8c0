/*
 * Implements BannerAdClient with static showBanner and hideBanner calls on the Java ads class.
 * Each call passes the Unity player's current activity, which the constructor captures once.
 */
using UnityEngine;
using SDK;
using SDK.Common;

namespace SDK.Android
{
	internal class AndroidBannerAdClient : BannerAdClient
	{
		private AndroidJavaObject activity;
		private AndroidJavaClass ads;
		public AndroidBannerAdClient(){
			AndroidJavaClass unityPlayer = new AndroidJavaClass(Utils.UnityActivityClassName);
			activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			ads = new AndroidJavaClass (Utils.AdsClassName);
		}
		void BannerAdClient.showBanner(int position)
		{
			ads.CallStatic("showBanner", activity,position);
		}
		void BannerAdClient.hideBanner()
		{
			ads.CallStatic ("hideBanner", activity);
		}
	}

}
