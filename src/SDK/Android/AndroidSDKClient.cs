/*
 * Android side of SDKClient. It caches the current Unity activity and the Java SDK and ads
 * classes, then forwards start, back-press and default ad settings as static calls. startSDK
 * passes an SDKListener proxy, so results come back through the C# ISDKListener.
 */
using UnityEngine;
using SDK;
using SDK.Common;

namespace SDK.Android
{
	internal class AndroidSDKClient : SDKClient
	{
		private AndroidJavaObject activity;
		private AndroidJavaClass sdk;
		private AndroidJavaClass ads;
		private ISDKListener listener;
		public AndroidSDKClient(ISDKListener listener){
			this.listener = listener;
			AndroidJavaClass unityPlayer = new AndroidJavaClass(Utils.UnityActivityClassName);
			activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			sdk = new AndroidJavaClass (Utils.SDKClassName);
			ads = new AndroidJavaClass (Utils.AdsClassName);
		}
		public void startSDK()
		{
			sdk.CallStatic ("a", activity, 5, new SDKListener(listener));

		}
		public void exitApp(){
			ads.CallStatic ("onBackPress", activity);
		}
		public void showTest(string str){
		}
		public void setDefaultAds(string param, string type, string idads, int first, int next, int freAds, int freBottomAds,int back,int color){
			ads.CallStatic ("setDefaultAds", activity,param, type, idads, first, next, freAds, freBottomAds,back,color);
		}
		/// <summary>
		/// Calls the same Java method as setDefaultAds but without the param string, so the Java
		/// overload is chosen by the shorter argument list.
		/// </summary>
		public void setDefaultAdsAllParam(string type, string idads, int first, int next, int freAds, int freBottomAds,int back,int color){
			ads.CallStatic ("setDefaultAds", activity,type, idads, first, next, freAds, freBottomAds,back,color);
		}
	}
}
