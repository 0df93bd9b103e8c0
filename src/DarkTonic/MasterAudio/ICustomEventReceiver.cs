/*
 * Contract for a component that receives named custom events with an origin position, reports its
 * subscriptions, and registers or unregisters itself.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
namespace DarkTonic.MasterAudio
{
	public interface ICustomEventReceiver
	{		
		void CheckForIllegalCustomEvents();
		void ReceiveEvent(string customEventName, Vector3 originPoint);	
		bool SubscribesToEvent(string customEventName);
		void RegisterReceiver();
		void UnregisterReceiver();
		
		IList<AudioEventGroup> GetAllEvents();
	}
}
