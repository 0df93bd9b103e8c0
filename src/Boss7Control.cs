/*
 * Runs a boss that waits 0.5 s in idle, walks at 4 units per second to a random x within the
 * camera window, then turns to the player and plays its attack. CallBullet fires a horizontal
 * shell toward the side the boss faces. Hits swap the face sprite for 0.3 s; death spawns an
 * effect, stores the level8 flag and calls Win.
 */
using UnityEngine;

public class Boss7Control : MonoBehaviour {

	public enum status
	{
		idle,
		attack,
		run,
		die
	}
	public Animator _ani;
	public Transform shotPoint;
	public EnemyControl _enemy;
	public GameObject EffDie;
	public SpriteRenderer _render;
	public Sprite _imfface;
	public Sprite _faceNor;
	private bool _isMove;
	private float _x;
	private status _stt;
	// Use this for initialization
	void Start () {
		_stt = status.idle;
		idle ();
		_enemy._CallBackToDie += Die;
	}
	// Update is called once per frame
	void Update () {
		if (_stt == status.run) {
			if (_isMove) {
				transform.Translate (Vector3.left * Time.smoothDeltaTime * 4);
			} 
			// The arrival window is 0.1 either side of _x. Reaching it switches to the attack
			// state, which stops this branch from running.
			if (Mathf.Abs (transform.position.x -_x) < 0.1f) {

				Attack ();
			}
		}
	}
	void Die(Vector3 pos)
	{
		// Cancels only BackToNor, so a Move already scheduled by idle still fires after a hit.
		CancelInvoke ("BackToNor");
		if (_enemy.hp <= 0) {
			PathologicalGames.PoolManager.Pools ["game"].Spawn (EffDie.name).position = transform.position;
			_enemy._CallBackToDie -= Die;
			_render.sprite = _imfface;
			Destroy (gameObject);
			PlayerPrefs.SetInt ("level8", 1);
			PlayerControl.Instance.Win ();
		} else {
			_render.sprite = _imfface;
			Invoke ("BackToNor", 0.3f);

		}


	}
	void BackToNor()
	{
		_render.sprite= _faceNor;
	}
	void Attack()
	{
		_isMove = false;
		_stt = status.attack;
		if (PlayerControl.Instance.transform.position.x > transform.position.x) {
			transform.eulerAngles = new Vector3 (0, 180, 0);
		} else {
			transform.eulerAngles = Vector3.zero;
		}
		_ani.Play ("attack");
	}
	void CallBullet()
	{
		Transform bullet = PathologicalGames.PoolManager.Pools ["game"].Spawn ("bullettank");
		bullet.position = shotPoint.position;
		// With the body turned to y 180 (player to the right), transform.right is world left, so
		// -transform.right sends the shell right, toward the side the boss faces.
		bullet.right = -transform.right;
		bullet.GetComponent<Rigidbody2D> ().velocity = -transform.right*8;
		Transform eff = PathologicalGames.PoolManager.Pools ["game"].Spawn ("effGun4");
		eff.position = shotPoint.position;
	}
	void idle()
	{
		_isMove = false;
		_stt = status.idle;
		_ani.Play ("idle",0,0);
		Invoke ("Move", 0.5f);
	}
	void Move()
	{
		_x = Random.Range ( Camera.main.transform.position.x -6.4f, Camera.main.transform.position.x + 6.4f);
		if (_x > transform.position.x) {
			transform.eulerAngles = new Vector3 (0, 180, 0);
		} else {
			transform.eulerAngles = Vector3.zero;
		}
		_stt = status.run;
		_ani.Play ("idle",0,0);
		_isMove = true;
	}
}
