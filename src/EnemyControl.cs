/*
 * Holds an enemy's health and reports every hit to its behaviour script through _CallBackToDie
 * with the hit position; subscribers read hp themselves to tell a stun from a death.
 */
using UnityEngine;
using PathologicalGames;

public class EnemyControl : MonoBehaviour {
	public float dame;
	public float hp;
	public Transform hpBar;
	public UISprite _hpbar;
	private int score;
	public string _soundName;
	public delegate void Calldie(Vector3 pos);
	public  Calldie _CallBackToDie;
	// Use this for initialization
	void Start () {
		// The starting hp serves both as the score award and as the full-bar denominator.
		score = (int)hp;
	}
	
	public void hit(float _dame, Vector3 pos){
		hp -= _dame;
		AudioControl.Instance.OpenSound (_soundName);
		if (hpBar != null) {
			hpBar.localScale = new Vector2 (hp / score, 1);
		}
		if (_hpbar != null) {
			_hpbar.fillAmount = hp / score; 
		}
		// Score is paid only on the hit that crosses zero: hp 5 hit for 3 leaves 2; a second 3
		// leaves -1, and -1 + 3 = 2 is above zero, so it pays; later hits fail this test.
		if (hp <= 0 && hp + _dame > 0) {
			PlayerControl.Instance.ChangScore(score);
		}
		if (_CallBackToDie != null) {
			_CallBackToDie(pos);
		}
	}
}
