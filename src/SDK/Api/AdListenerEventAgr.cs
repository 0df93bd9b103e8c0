using System;

namespace SDK.Api
{
	/// <summary>
	/// The param of the ad that an event is about, and the error for AdError.
	/// </summary>
	public class AdListenerEventAgr : EventArgs
	{
		public string param;
		public string error;
	}
}
