/*
 * Java proxy for the ad listener interface named in Utils. AndroidJavaProxy routes Java calls to
 * these methods by name, so the names must match, and each one forwards its strings to the wrapped
 * IAdListener.
 */
using UnityEngine;
using SDK;
using SDK.Common;


namespace SDK.Android
{
	internal class AdListener: AndroidJavaProxy {
		private IAdListener listener;
		
		internal AdListener(IAdListener listener): base(Utils.AdsListenerClassName) {
			this.listener = listener;
		}
		void onLoaded(string param)
		{
			listener.onLoaded (param);
		}
		void onError(string param,string error)
		{
			listener.onError(param,error);
		}
		void onDismissed(string param)
		{
			listener.onDismissed (param);
		}
	}


}
