/*
 * Runs a boss that walks at 2 units per second toward the side the player was on when it started
 * moving, and plays its attack once within 1.8 units of the player in x. Every frame its x is held
 * within 6.4 units of the camera. A death callback with hp at zero spawns the death effect, saves
 * the "level4" flag and calls Win. With hp left, the callback freezes the animation and knocks the
 * boss back, and BackToNor restarts the run 0.3 s later.
 */
using UnityEngine;
using PathologicalGames;

public class Boss1Control : MonoBehaviour {
	public enum status{idle,run,attack,die};
	public EnemyControl _enemy;
	public Transform head;
	public Animator _ani;
	public GameObject EffDie;
	public Sprite _imfface;
	public Sprite _faceNor;
	public Rigidbody2D _rig;
	public SpriteRenderer _render;
	public GameObject _effAttack;
	public Transform _hitPoint;

	float _direction;
	bool _isMove = false;
	status _stt;
	void Start () {
		move ();
		_enemy._CallBackToDie+= new EnemyControl.Calldie(Die);
	}

	void Update () {
		if (_isMove && _stt == status.run) {
			// Translate works in local space here, and move() yaws 180 degrees to face right, so
			// this one call walks either way.
			transform.Translate (Vector3.left * Time.smoothDeltaTime * 2);

			if (Mathf.Abs (transform.position.x - PlayerControl.Instance.transform.position.x) < 1.8f) {
				Attack ();
			}
		}
		// Clamps x to camera x ± 6.4. For example, a camera at 10 keeps the boss between 3.6 and
		// 16.4.
		_rig.position = new Vector3 (
			Mathf.Clamp (transform.position.x,
				Camera.main.transform.position.x - 6.4f,
				Camera.main.transform.position.x + 6.4f),
			transform.position.y,
			transform.position.z);
	}
	void Attack(){
		_stt = status.attack;
		_isMove = false;
		_ani.Play ("attack", 0, 0);
	}
	void CallAtaack(){
		PoolManager.Pools ["game"].Spawn (_effAttack.name).position = _hitPoint.position;
		Collider2D col = Physics2D.OverlapCircle (_hitPoint.position,0.8f,1 << 8);
		if (col != null) {
			PlayerControl.Instance.hit (5);
		}

	}
	void Pos0 () {
		head.localPosition = Vector3.zero;
		head.localEulerAngles = Vector3.zero;	
	}
	void Pos1 () {
		head.localPosition = new Vector3(0.1f,0.05f,0.0f);
		head.localEulerAngles = new Vector3(0f,0f,-5f);
	}
	void Pos2 () {
		head.localPosition = new Vector3(-0.7f,-0.45f,0.0f);
		head.localEulerAngles = new Vector3(0f,0f,18f);
		// The hit lands only in this head pose: 5 damage if anything on layer 8 is within 0.8 of
		// _hitPoint.
		CallAtaack ();
	}
	void idle(){
		_stt = status.idle;
		_isMove = false;
		_ani.Play ("idle", 0, 0);
		Invoke ("move", 1.0f);
	}
	void Die(Vector3 pos){
		CancelInvoke ();
		if (_enemy.hp <= 0) {
			PoolManager.Pools ["game"].Spawn(EffDie.name).position = transform.position;
			_enemy._CallBackToDie-= new EnemyControl.Calldie(Die);
			_render.sprite = _imfface;
			Destroy (gameObject);
			PlayerPrefs.SetInt ("level4",1);
			PlayerControl.Instance.Win ();		
		} else {
			_ani.speed = 0;
			_render.sprite = _imfface;
			// Pushes the boss away from the hit. A pos.x left of the boss gives sign +1, so
			// velocity is 2 to the right.
			_rig.velocity = new Vector2 (Mathf.Sign (transform.position.x - pos.x) * 2, 0);
			_isMove = false;
			Invoke ("BackToNor",0.3f);
		}
		
	}
	void BackToNor(){
		_rig.velocity = Vector3.zero;
		_ani.speed = 1;
		_render.sprite = _faceNor;
		move ();
	}
	void move(){
		_isMove = true;
		_stt = status.run;
		_ani.Play ("run", 0, 0);
		if (transform.position.x > PlayerControl.Instance.transform.position.x) {
			transform.eulerAngles = Vector3.zero;
		} else {
			transform.eulerAngles = new Vector3 (0, 180, 0);
		}
	}
}
