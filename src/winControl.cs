/*
 * Pops in the win panel, shows the player's score, and offers scene changes.
 */
using UnityEngine;

public class winControl : MonoBehaviour {

	public GameObject obj;
	public UILabel lb;
	void OnEnable()
	{
		// Starting from zero scale lets the 0.6 second back-ease tween grow the panel in.
		obj.transform.localScale = Vector3.zero;
		LeanTween.scale(obj,new Vector3(1,1,1),0.6f).setEase( LeanTweenType.easeOutBack );
		lb.text = "" + (PlayerControl.Instance.score);
	}
	public void SLLv()
	{
		Application.LoadLevel ("SLLevel");
	}
	public void rePlay()
	{
		Application.LoadLevel (Application.loadedLevelName);
	}
	public void NextLevel()
	{
		// Stores the scene index plus two as the target level. For example, from scene 3 the
		// stored value is 5.
		PlayerPrefs.SetInt ("targetlevel", (Application.loadedLevel + 1) + 1);
		Application.LoadLevel ("Loadding");
	}
}
