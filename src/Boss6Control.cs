/*
 * Runs a boss that walks to a random x inside the camera window, then attacks while keeping its
 * gun aimed at the player, and picks a new spot through Move once countAttack reaches zero.
 * Bullets leave along the gun's negative right axis, which the aiming code points at the player.
 * Hits only swap the face sprite for 0.2 s and do not interrupt movement; death is handled through
 * the EnemyControl callback.
 */
using UnityEngine;

public class Boss6Control : MonoBehaviour {
	public enum status
	{
		move,
		attack,
		die
	}
	public Animator _ani;
	public Transform _gun;
	public Transform shotPoint;
	public EnemyControl _enemy;
	public GameObject EffDie;
	public SpriteRenderer _render;
	public Sprite _imfface;
	public Sprite _faceNor;
	private float _x;
	private status _stt;
	private int countAttack;
	private bool _isMove;
	// Use this for initialization
	void Start () {
		_stt = status.move;
		_enemy._CallBackToDie += Die;
		Move ();
	}
	
	// Update is called once per frame
	void Update () {
		if (_isMove && _stt == status.move) {
			
			transform.Translate (Vector3.left * Time.smoothDeltaTime * 4);
			if (Mathf.Abs (transform.position.x - _x) < 0.1f) {
				Attack ();
			}
		} else if (_stt == status.attack) {
			// Sets _gun.right to the vector pointing away from the player, so -_gun.right, which
			// CallBullet uses, points at the player.
			_gun.right = -(PlayerControl.Instance.transform.position - _gun.transform.position);
		}
	}

	void CallBullet()
	{
		Transform bullet = PathologicalGames.PoolManager.Pools ["game"].Spawn ("BulletEnemy1");
		bullet.position = shotPoint.position;
		// Fires with damage 5 at 8 units per second toward wherever the gun was last aimed.
		bullet.GetComponent<BulletEnemyControl> ().Init (5, -_gun.right * 8);
		Transform eff = PathologicalGames.PoolManager.Pools ["game"].Spawn ("effGun1");
		eff.position = shotPoint.position;
		eff.right = -_gun.right ;
	}

	void Attack()
	{
		_gun.right = -(PlayerControl.Instance.transform.position - _gun.transform.position);
		_stt = status.attack;
		if (PlayerControl.Instance.transform.position.x > transform.position.x) {
			transform.eulerAngles = new Vector3 (0, 180, 0);
		} else {
			transform.eulerAngles = Vector3.zero;
		}
		_ani.Play ("attack",0,0);
		_isMove = false;
		// Move resets this to 4, so the fourth Attack call after that starts a new walk.
		countAttack--;
		if (countAttack <= 0) {
			Move ();
		}
	}

	void Die(Vector3 pos)
	{
		// BackToNor is the only invoke scheduled in this class, so this clears a pending face
		// reset before either the death or a fresh 0.2 s timer.
		CancelInvoke ();
		if (_enemy.hp <= 0) {
			PathologicalGames.PoolManager.Pools ["game"].Spawn (EffDie.name).position = transform.position;
			_enemy._CallBackToDie -= Die;
			_render.sprite = _imfface;
			Destroy (gameObject);
			PlayerPrefs.SetInt ("level7", 1);
			PlayerControl.Instance.Win ();
		} else {
			_render.sprite = _imfface;
			Invoke ("BackToNor", 0.2f);
		
		}


	}
	void BackToNor()
	{
		_render.sprite= _faceNor;

	}
	void Move()
	{
		countAttack = 4;
		// The target can be anywhere within 6.4 units of the camera's x; it does not depend on the
		// boss's own position.
		_x = Random.Range ( Camera.main.transform.position.x -6.4f, Camera.main.transform.position.x + 6.4f);
		if (_x > transform.position.x) {
			transform.eulerAngles = new Vector3 (0, 180, 0);
		} else {
			transform.eulerAngles = Vector3.zero;
		}
		_stt = status.move;
		_ani.Play ("run",0,0);
		_isMove = true;
	}
}
