/*
 * Runs a boss as a loop of pausing, walking to a random spot and attacking. move picks a target x
 * within 4 units of the boss, limited to camera x ± 6.4, and Update walks there at 2 units per
 * second. Within 0.1 of the target it turns to the player and plays the attack, and CallBullet
 * fires the shot. At zero hp the death callback saves "level5" and calls Win. Otherwise it knocks
 * the boss back for 0.2 s, then BackToNor resumes walking unless the boss was attacking.
 */
using UnityEngine;
using PathologicalGames;

public class Boss2Control : MonoBehaviour {
	public enum status{idle,run,attack,die};
	public Transform head;
	public EnemyControl _enemy;
	public Animator _ani;
	public SpriteRenderer _render;
	public Rigidbody2D _rig;
	public Sprite _imfface;
	public Sprite _faceNor;
	public GameObject EffDie;
	public Transform ShotPoint;
	bool _isMove = false;
	float _x;
	status _stt;
	void Start () {
		_stt = status.idle;
		_enemy._CallBackToDie+= new EnemyControl.Calldie(Die);
		idle ();
	}
	void HeadPos1(){
		head.localPosition = new Vector2 (0, 0.41f);
		head.localEulerAngles = Vector3.zero;
	}
	void HeadPos2(){
		head.localPosition = new Vector2 (-0.1f, 0.28f);
		head.localEulerAngles = Vector3.zero;
	}
	void HeadPos3(){
		head.localPosition = new Vector2 (-0.19f, 0.25f);
		head.localEulerAngles = new Vector3 (0f, 0f, 13f);
	}
	void Update () {
		if (_isMove && _stt == status.run) {
			transform.Translate (Vector3.left * Time.smoothDeltaTime * 2);

			if (Mathf.Abs (transform.position.x - _x) < 0.1f) {
				Attack ();
			}
		}
		_rig.position = new Vector3 (
			Mathf.Clamp (transform.position.x,
				Camera.main.transform.position.x - 6.4f,
				Camera.main.transform.position.x + 6.4f),
			transform.position.y,
			transform.position.z);
	}


	void Attack(){
		_isMove = false;
		_stt = status.attack;
		_ani.Play ("attack", 0, 0);
			// Faces the player: yaw 180 when the player is to the right, because at zero rotation
			// the boss walks left.
			if (transform.position.x < PlayerControl.Instance.transform.position.x) {
				transform.eulerAngles = new Vector3(0,180,0);
			} else {
				transform.eulerAngles = Vector3.zero;
			}

	}
	void CallBullet(){
		Transform bullet = PoolManager.Pools ["game"].Spawn ("BulletBoss2");
		// Damage 3, velocity 6 along -transform.right, which is the facing direction set by
		// Attack. The last argument is false here, where Boss3 passes true.
		bullet.GetComponent<BulletEnemyControl>().Init(3,-transform.right * 6,false);
		bullet.position = ShotPoint.position;
		bullet.right = transform.right;
	}
	void idle(){
		_isMove = false;
		_stt = status.idle;
		_ani.Play ("idle", 0, 0);
		Invoke ("move", 0.5f);
	}
	void move(){
		// Example: boss at x 5 and camera at 0 give a range of 1 to 9, and the checks below cut 9
		// down to 6.4.
		_x = Random.Range (transform.position.x - 4, transform.position.x + 4);
		if (_x > Camera.main.transform.position.x+6.4f) {
			_x = Camera.main.transform.position.x+6.4f;
		} else if (_x < Camera.main.transform.position.x - 6.4f) {
			_x = Camera.main.transform.position.x - 6.4f;
		}
		if (_x > transform.position.x) {
			transform.eulerAngles = new Vector3 (0, 180, 0);
		} else {
			transform.eulerAngles = Vector3.zero;
		}
		_stt = status.run;
		_ani.Play ("run", 0, 0);
		_isMove = true;
	}
	void Die(Vector3 pos){
		CancelInvoke ();
		if (_enemy.hp <= 0) {
			PathologicalGames.PoolManager.Pools ["game"].Spawn (EffDie.name).position = transform.position;
			_enemy._CallBackToDie-= new EnemyControl.Calldie(Die);
			_render.sprite = _imfface;
			Destroy (gameObject);
		PlayerPrefs.SetInt ("level5",1);
			PlayerControl.Instance.Win ();
		} else {
			_ani.speed = 0;
			_render.sprite = _imfface;
			_rig.velocity = new Vector2 (Mathf.Sign (transform.position.x - pos.x) * 2, 0);
			_isMove = false;
			Invoke ("BackToNor",0.2f);
		}

	}
	void BackToNor(){
		_rig.velocity = Vector3.zero;
		_ani.speed = 1;
		_render.sprite = _faceNor;
		// A hit taken mid-attack does not restart walking here, and Die's CancelInvoke has already
		// dropped any pending move.
		if (_stt != status.attack) {
			move ();
		}
	}
}
