using UnityEngine;
using SDK.Api;

public class PlayerControl : MonoBehaviour {

	public static PlayerControl Instance;
	public static bool isTouch;
	public static bool _isFire;
	public delegate void CallAttack();
	public CallAttack _attackCall;
	public float hp;
	public int score;
	public int countHS;
	public UILabel _scoreText;
	public UILabel _countBulletText;
	public GameObject _gameOver;
	public GameObject _win;
	// gun1Control, gun2Control, gun3Control, gun4Controll, gun5Control, gun6Control, Gun7Control,
	// Gun8Control and Gun9Control, in that order.
	public MonoBehaviour[] _guns;
	public SpriteRenderer HandRender;
	public InterstitialAdControl interads;
	int _gun;
	void Awake () {
		Instance = this;
		isTouch = false;
		_isFire = false;
		interads = new InterstitialAdControl ();
	}
	/// <summary>
	/// The fire button calls this on press (true) and on release (false); the current gun's fire
	/// or outFire runs through _attackCall.
	/// </summary>
	public void TouchFire(bool _press)
	{
		isTouch = _press;
		if (_attackCall != null) {
			_attackCall ();
		}
	}
	public void hit(float _dame)
	{
		hp -= _dame;
		// The game-over panel opens once; its GameOverControl.OnEnable shows the score.
		if (hp <= 0 && !_gameOver.activeSelf) {
			_gameOver.SetActive (true);
		}
	}
	public void Win()
	{
		_win.SetActive (true);
	}
	public void ChangScore(int _score)
	{
		score += _score;
		_scoreText.text = "" + score;
	}
	/// <summary>
	/// Switches to gun i: the current gun's object is turned off with its hand hidden (OnDisable
	/// unhooks fire), then gun i's is turned on (OnEnable hooks fire and sets HandRender).
	/// </summary>
	public void ChangSung(int i)
	{
		HandRender.enabled = false;
		_guns [_gun].gameObject.SetActive (false);
		_gun = i;
		_guns [_gun].gameObject.SetActive (true);
	}
	/// <summary>
	/// Gun 0 passes -10: a count below zero shows as unlimited.
	/// </summary>
	public void ChangCountBulletText(int count)
	{
		_countBulletText.text = count < 0 ? "∞" : "" + count;
	}
}
