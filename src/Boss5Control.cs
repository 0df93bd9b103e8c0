/*
 * Drives a boss through an idle, run and attack cycle: idle waits 0.4 s and then calls move, move
 * picks a target x, Update walks there and calls Attack on arrival, and Attack returns to idle
 * once countAttack reaches zero. Die is hooked to the EnemyControl callback and handles both
 * non-lethal hits and death. The boss's x is kept within 6.4 units either side of the main
 * camera's x.
 */
using UnityEngine;

public class Boss5Control : MonoBehaviour {

	public enum status
	{
		idle,
		run,
		attack,
		die
	}
	private bool _isMove;
	private float _x;

	public Animator _ani;
	public Rigidbody2D _rig;
	public EnemyControl _enemy;
	public GameObject EffDie;
	public Transform shotPoint;
	public SpriteRenderer _render;
	public Sprite _imfface;
	public Sprite _faceNor;
	private status _stt;
	/// <summary>
	/// Attacks left in the current cycle. Idle sets it to 4 and each Attack takes one, so the
	/// fourth Attack after idle drops it to 0 and calls idle again.
	/// </summary>
	private int countAttack;
	// Use this for initialization
	void Start () {
		_stt = status.die;
		idle ();
		_enemy._CallBackToDie += Die;
	}
	// Update is called once per frame
	void Update () {
		if (_stt == status.run) {
			if (_isMove) {
				if (_x > Camera.main.transform.position.x + 6.4f) {
					_x = Camera.main.transform.position.x + 6.4f;
				} else if (_x < Camera.main.transform.position.x - 6.4f) {
					_x = Camera.main.transform.position.x - 6.4f;
				}
				// Translate works in local space, and the body is turned to y 180 when heading
				// right, so local left becomes world right. The speed is 2 units per second.
				transform.Translate (Vector3.left * Time.smoothDeltaTime * 2);
			} 
			if (Mathf.Abs (transform.position.x -_x) < 0.1f) {
				
				Attack ();
			}
		}
		// Runs in every state. For example, with the camera at x 10 and the boss at x 17, the
		// rigidbody is put back at 16.4.
		_rig.position = new Vector3 (Mathf.Clamp (transform.position.x,Camera.main.transform.position.x - 6.4f, Camera.main.transform.position.x + 6.4f),transform.position.y,transform.position.z );
	}

	void CallBullet()
	{
		Transform bullet = PathologicalGames.PoolManager.Pools ["game"].Spawn ("BulletEnemy1");
		bullet.position = shotPoint.position;
		bullet.GetComponent<BulletEnemyControl> ().Init (5, -transform.right * 8);
		Transform eff = PathologicalGames.PoolManager.Pools ["game"].Spawn ("effGun1");
		eff.position = shotPoint.position;
		eff.right = -transform.right;
	}
	void Attack()
	{
		_stt = status.attack;
		_ani.Play ("attack", 0, 0);
		countAttack--;
		if (PlayerControl.Instance.transform.position.x > transform.position.x) {
			transform.eulerAngles = new Vector3 (0, 180, 0);
		} else {
			transform.eulerAngles = Vector3.zero;
		}
		if (countAttack <= 0) {
			idle ();
		} 
		_isMove = false;
	}
	void idle()
	{
		_isMove = false;
		countAttack = 4;
		_stt = status.idle;
		_ani.Play ("idle",0,0);
		Invoke ("move", 0.4f);
	}
	void Die(Vector3 pos)
	{
		// Cancels every pending invoke, including the move scheduled by idle; BackToNor calls move
		// again for that case.
		CancelInvoke ();
		if (_enemy.hp <= 0) {
			PathologicalGames.PoolManager.Pools ["game"].Spawn (EffDie.name).position = transform.position;
			_enemy._CallBackToDie -= Die;
			_render.sprite = _imfface;
			Destroy (gameObject);
			PlayerPrefs.SetInt ("level6", 1);
			PlayerControl.Instance.Win ();
		} else {
			_render.sprite = _imfface;
			if (_stt != status.attack) {
			// Knockback at 2 units per second away from the hit point, with the animation frozen.
			// It is not applied in the attack state.
			_rig.velocity = new Vector2 (Mathf.Sign (transform.position.x - pos.x) * 2 , 0);
				_ani.speed = 0;
			}

			_isMove = false;
			Invoke ("BackToNor", 0.2f);
		}



	}
	/// <summary>
	/// Ends the 0.2 s hit reaction: it stops the knockback, resumes the animator and restores the
	/// face, then restarts the walk that Die cancelled or paused.
	/// </summary>
	void BackToNor()
	{
		_rig.velocity = Vector3.zero;
		_ani.speed = 1;
		_render.sprite= _faceNor;
		if (_stt == status.idle) {
			move ();

		} else if (_stt == status.run) {
			_isMove = true;
		}
		
	}

	void move()
	{
		// The target is within 4 units of the current x and is then clamped to the camera window.
		// For example, boss at 5, camera at 0 and a roll of 8.7 gives 6.4.
		_x = Random.Range (transform.position.x -4 ,transform.position.x + 4);
		if (_x > Camera.main.transform.position.x + 6.4f) {
			_x = Camera.main.transform.position.x + 6.4f;
		} else if (_x < Camera.main.transform.position.x - 6.4f) {
			_x = Camera.main.transform.position.x - 6.4f;
		}
		if (_x > transform.position.x) {
			transform.eulerAngles = new Vector3 (0, 180, 0);
		} else {
			transform.eulerAngles = Vector3.zero;
		}
		_stt = status.run;
		_ani.Play ("run",0,0);
		_isMove = true;
	}
}
