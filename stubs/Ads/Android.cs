// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy) and,
// behind it, for the ad SDK's Java classes under the names that src/SDK/Android/Utils.cs gives
// them. The ad service is not rebuilt: the SDK start answers onFinish, the interstitial calls
// answer onLoaded / onDismissed with their param, and the other calls are written through Debug.Log.
// Answers reach the proxies on the next frame, as the Java side calls back later.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaException : Exception
	{
		public AndroidJavaException (string message) : base (message) { }
	}

	public class AndroidJavaObject
	{
		internal string className;
		public AndroidJavaObject (string className) { this.className = className; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		/// <summary>Throws for a class that the Java side does not hold.</summary>
		public AndroidJavaClass (string className) : base (className)
		{
			if (!JavaSide.classes.Contains (className)) throw new AndroidJavaException ("java.lang.ClassNotFoundException: " + className);
		}
		public T GetStatic<T> (string fieldName) { return (T)JavaSide.GetStatic (className, fieldName); }
		public void CallStatic (string methodName, params object[] args) { JavaSide.Call (className, methodName, args); }
	}

	/// <summary>The Java side calls the proxy's methods by name.</summary>
	public class AndroidJavaProxy
	{
		public readonly AndroidJavaClass javaInterface;
		public AndroidJavaProxy (string javaInterface) { this.javaInterface = new AndroidJavaClass (javaInterface); }
		public virtual AndroidJavaObject Invoke (string methodName, object[] args)
		{
			GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke (this, args);
			return null;
		}
	}

	static class JavaSide
	{
		internal static readonly string[] classes = {
			"a.a.B", "a.a.AdConfig", "a.a.AdsListener", "a.a.RequestListener",
			"com.facebook.ads.AdSettings", "com.unity3d.player.UnityPlayer"
		};
		static readonly string[] logged = { "showBanner", "hideBanner", "onBackPress", "setDefaultAds", "showTest", "addTestDevice" };
		static readonly AndroidJavaObject _activity = new AndroidJavaObject ("android.app.Activity");
		internal static AndroidJavaProxy adsListener;

		internal static object GetStatic (string className, string fieldName)
		{
			if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity") return _activity;
			throw new AndroidJavaException ("java.lang.NoSuchFieldError: " + fieldName);
		}

		internal static void Call (string className, string method, object[] args)
		{
			switch (className + "." + method) {
			case "a.a.B.a":
				Answer (Listener (args [2], "a.a.RequestListener"), "onFinish", args [1], "finish");
				break;
			case "a.a.AdConfig.setAdListener":
				adsListener = Listener (args [0], "a.a.AdsListener");
				break;
			case "a.a.AdConfig.loadAds":
				Answer (adsListener, "onLoaded", args [0]);
				break;
			case "a.a.AdConfig.loadAndShowAds":
				Answer (adsListener, "onLoaded", args [0]);
				Answer (adsListener, "onDismissed", args [0]);
				break;
			case "a.a.AdConfig.showAds":
				Answer (adsListener, "onDismissed", args [0]);
				break;
			default:
				if (!logged.Contains (method)) throw new AndroidJavaException ("java.lang.NoSuchMethodError: " + className + "." + method);
				Debug.Log (className + "." + method + "(" + string.Join (", ", args.Where (a => a != _activity)) + ")");
				break;
			}
		}

		static AndroidJavaProxy Listener (object proxy, string javaInterface)
		{
			AndroidJavaProxy p = proxy as AndroidJavaProxy;
			if (p == null || p.javaInterface.className != javaInterface) throw new AndroidJavaException ("java.lang.ClassCastException: " + javaInterface);
			return p;
		}

		static void Answer (AndroidJavaProxy listener, string method, params object[] args)
		{
			if (listener != null) Engine.posted.Enqueue (() => listener.Invoke (method, args));
		}
	}
}
