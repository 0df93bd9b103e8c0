/*
 * Shows a level button as locked or unlocked from saved preferences. On click, it stores the
 * chosen level and loads the loading scene.
 */
using UnityEngine;

public class levelControl : MonoBehaviour {

	public int level;
	public UI2DSprite _spr;
	public Sprite[] _img;
	public GameObject _Lock;
	void Start () {
		// Level 1 is always open and keeps its default sprite.
		if (level != 1) {
			if (PlayerPrefs.GetInt ("level" + level, 0) == 0) {
				_spr.sprite2D = _img [0];
				_Lock.SetActive (true);
			} else {
				_spr.sprite2D = _img [1];
				_Lock.SetActive (false);
			}
		}
	}
	public void ClickLV()
	{
		// Only unlocked levels or level 1 respond. The scene loads once the 0.7 second elastic pop
		// finishes.
		if (PlayerPrefs.GetInt ("level" + level, 0) != 0 || level==1) {
			PlayerPrefs.SetInt ("targetlevel", level);
			LeanTween.scale(gameObject,new Vector3(1.2f,1.2f,1.2f),0.7f   ).setEase( LeanTweenType.easeOutElastic ).setOnComplete (delegate() {
				Application.LoadLevel ("Loadding");
			});
		}
	}
}
