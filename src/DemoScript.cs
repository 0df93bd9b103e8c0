/*
 * Sample hookup for the ad wrappers. Start creates banner and interstitial controls and registers
 * the interstitial listener. UI callbacks load and show a "game_over" interstitial or show the
 * banner with a rising counter, and Escape quits the app.
 */
using UnityEngine;
using SDK.Api;
using UnityEngine.UI;

public class DemoScript : MonoBehaviour {

	private static SDKControl sdkControl = null;
	private static int countPlay = 0;
	private InterstitialAdControl interAdControl;
	BannerAdControl bannerAd;
	bool isLoadedPlayGame = false;

	int countbanner = 0;
	void Start () {
		bannerAd = new BannerAdControl ();
		interAdControl = new InterstitialAdControl ();
		interAdControl.setAdListener ();
		interAdControl.AdLoaded += HandleAdLoaded;
	}
	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape)) { 
			Application.Quit();
		}
	}

	public void gamePlayOnclick(){
		interAdControl.loadAndShowAds("game_over");
	}
	public void ShowBanner(){
		// The counter starts at 0, so the first call passes 1 and each later call one more.
		countbanner++;
		bannerAd.showBanner(countbanner);
	}
	public void HandleAdLoaded (object sender, AdListenerEventAgr args)
	{
	}
	public void HandleAdError (object sender, AdListenerEventAgr args)
	{
	}
	public void HandleAdDismissed (object sender, AdListenerEventAgr args)
	{
	}
}
