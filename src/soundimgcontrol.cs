/*
 * Switches the volume button sprite to match the audio enabled flag. A static reference lets other
 * code call chang after toggling.
 */
using UnityEngine;

public class soundimgcontrol : MonoBehaviour {

     public static soundimgcontrol Instace;
	public UISprite _spr;
	// Use this for initialization
	void Start () {
		// Instace is set only once Start has run.
		Instace = this;
		chang ();
	}
	public void chang()
	{
		if (AudioControl.Instance._enable) {
			_spr.spriteName = "bt-volumeon";
		} else {
			_spr.spriteName = "bt-volumeoff";
		}
	}
}
