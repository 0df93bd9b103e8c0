/*
 * Fully qualified Java class names that the Android wrappers pass to AndroidJavaClass and
 * AndroidJavaProxy. Each one must match a class present in the Android build.
 */
namespace SDK.Android
{ 
	internal class Utils
	{
		public const string SDKClassName = "a.a.B";
		public const	string AdsClassName = "a.a.AdConfig";
		public const string AdsListenerClassName = "a.a.AdsListener";
		public const string SDKListenerClassName = "a.a.RequestListener";

		public const string AdSettingClassName = "com.facebook.ads.AdSettings";
		public const string UnityActivityClassName = "com.unity3d.player.UnityPlayer";
	}
}
