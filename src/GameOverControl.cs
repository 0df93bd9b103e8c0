/*
 * Fills the game-over panel with the player's score and picks one of two pop-in panels. When
 * countHS is 0 and an ad is ready, the hsl panel scales in and the score panel stays hidden;
 * otherwise the score panel scales in after a game_over ad request.
 */
using UnityEngine;

public class GameOverControl : MonoBehaviour {
	public GameObject hsl;
	public GameObject score;
	public UILabel _ScoreText;
	void OnEnable () {
		_ScoreText.text = ""+PlayerControl.Instance.score;
		if (PlayerControl.Instance.countHS == 0) {
			if(UnityEngine.Advertisements.Advertisement.IsReady()){
				hsl.SetActive(true);
				hsl.transform.localScale = Vector3.zero;
				LeanTween.scale(hsl,new Vector3(1f,1f,1f),0.8f).setEase(LeanTweenType.easeOutBack);
				score.SetActive(false);
				// Returning here skips the game_over ad request on this path.
				return;
			}
		}
		hsl.SetActive(false);
		score.SetActive(true);
		PlayerControl.Instance.interads.loadAndShowAds ("game_over");
		score.transform.localScale = Vector3.zero;
		LeanTween.scale(score,new Vector3(1f,1f,1f),0.8f).setEase(LeanTweenType.easeOutBack);
	}
	public void cancle(){
		// The hsl panel is deactivated only after its shrink tween completes, while the score
		// panel pops in at the same time.
		LeanTween.scale (hsl, Vector3.zero, 0.8f).setEase (LeanTweenType.easeInBack).setOnComplete ( () => {
			hsl.SetActive (false);
		});
		score.SetActive (true);
		score.transform.localScale = Vector3.zero;
		LeanTween.scale (score, new Vector3(1f,1f,1f), 0.8f).setEase (LeanTweenType.easeOutBack);
	}
	public void Home(){
		// Time.timeScale is global and survives scene loads, so it is reset to normal before
		// leaving.
		Time.timeScale = 1f;
		PlayerControl.Instance.interads.loadAndShowAds ("back_to_menu");
		Application.LoadLevel ("SLLevel");
	}
	
	public void RePlay(){
		Time.timeScale = 1f;
		Application.LoadLevel (Application.loadedLevelName);
	}
}
