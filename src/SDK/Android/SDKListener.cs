/*
 * Java proxy for the SDK request listener interface named in Utils. AndroidJavaProxy calls
 * onFinish and onError by name, and both forward to the wrapped ISDKListener.
 */
using UnityEngine;
using SDK;
using SDK.Common;


namespace SDK.Android
{
	internal class SDKListener: AndroidJavaProxy {
		private ISDKListener listener;
		
		internal SDKListener(ISDKListener listener): base(Utils.SDKListenerClassName) {
			this.listener = listener;
		}
		void onFinish(int intfinish,string str)
		{
			listener.onFinish (intfinish,str);
		}
		void onError(string str)
		{
			listener.onError(str);
		}
	}


}
