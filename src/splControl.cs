/*
 * Splash-screen controller. Awake starts the SDK and a 6-second fallback that loads the Menu
 * scene. If the SDK's onFinish arrives first, it loads and shows the "start_app" interstitial,
 * cancels the fallback and loads Menu after 0.5 s. Start initializes Unity Ads where supported.
 */
using UnityEngine;
using System.Collections;
using SDK.Api;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class splControl : MonoBehaviour {

	void Awake(){

		sdkControl = new SDKControl ();
		sdkControl.onFinish += HandleOnFinish;
		sdkControl.startSDK();
		interAdControl = new InterstitialAdControl ();
		// The handle is kept so HandleOnFinish can stop exactly this coroutine.
		networkErrorRoutine = StartCoroutine (RunGameonNetWorkError ());
	}
	void Start(){
		if (Advertisement.isSupported) { 
			Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
		}
	}

	public void HandleOnFinish(object sender, System.EventArgs args)
	{
		Debug.Log (args.ToString ());
		interAdControl.loadAndShowAds ("start_app");
		if (networkErrorRoutine != null) {
			StopCoroutine (networkErrorRoutine);
		}
		StartCoroutine (StartGame ());
	}
	IEnumerator RunGameonNetWorkError(){
		yield return new WaitForSeconds (6.0f);
		SceneManager.LoadScene("Menu");
	}
	IEnumerator StartGame(){
		yield return new WaitForSeconds (0.5f);
		SceneManager.LoadScene("Menu");
	}
	private static SDKControl sdkControl = null;
	public InterstitialAdControl interAdControl;
	Coroutine networkErrorRoutine;
}
