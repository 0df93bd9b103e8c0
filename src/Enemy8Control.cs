/*
 * Runs a melee walker as a small state machine. It walks toward the player, turns back for a
 * random 2 to 4 units when a short ray hits layer 14 in front of it, and stops to attack once
 * within 1 unit of the player's x. Hits received through EnemyControl either kill it or stun it
 * with a brief knockback before it walks again. _checkPoint doubles as a flag: a y of -10 means no
 * detour is pending, and -5 marks an active one.
 */
using UnityEngine;
using PathologicalGames;

public class Enemy8Control : MonoBehaviour {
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
	private float _direction;
	private bool _isMove;
	private Vector2 _checkPoint;
	private status _stt;
	public enum status{
		idle,
		run,
		attack,
		die,
	}
	// Use this for initialization
	void Start () {
		move ();
		_enemy._CallBackToDie += Die;
		_checkPoint = new Vector2 (0, -10f);
	}
	
	// Update is called once per frame
	void Update () {
		if (_isMove && _stt == status.run) {
			// Translate works in local space, so the 180-degree y rotation turns this into world
			// right and facing decides direction.
			transform.Translate (Vector3.left*Time.smoothDeltaTime*1.2f);
			RaycastHit2D hit = Physics2D.Raycast (transform.position,-transform.right,0.35f,1<<14);
			if(hit.collider!=null && _checkPoint.y ==-10){
				// With no rotation transform.right.x is 1, so an enemy at x 3 moving left that
				// rolls 3 gets a detour point at 6, behind it; the next line clamps it to within
				// 6.4 of the camera centre.
				_checkPoint = new Vector2( transform.position.x + UnityEngine.Random.Range(2.0f,4.0f) * Mathf.Sign (transform.right.x),-5f);
				_checkPoint = new Vector2(Mathf.Clamp(_checkPoint.x,Camera.main.transform.position.x - 6.4f,Camera.main.transform.position.x + 6.4f),_checkPoint.y);
				if(transform.position.x > _checkPoint.x){
					transform.eulerAngles = Vector3.zero;
				}else{
					transform.eulerAngles = new Vector3 (0f, 180f, 0f);
				}

				_stt = status.run;
				_ani.Play("run",0,0);
				_isMove = true;
			}
			if(_checkPoint.y!=-10){
				// Within 0.5 of the detour point, move re-aims at the player and the sentinel is
				// restored so the next obstacle can start a new detour.
				if(Mathf.Abs(transform.position.x - _checkPoint.x)<=0.5f){
					move ();
					_checkPoint = new Vector2(0,-10f);
				}
			}
			if(Mathf.Abs(transform.position.x - PlayerControl.Instance.transform.position.x) < 1f){
				_isMove = false;
				Attack();
			}
		}
	}

	private void Attack(){
		_isMove = false;
		_stt = status.attack;
		_ani.Play ("attack",0,0);
	}
	/// <summary>
	/// Spawns the hit effect, then damages the player by 2 if any collider on layer 8 lies within
	/// 0.8 of _hitPoint.
	/// </summary>
	void CallAtaack(){
		PoolManager.Pools ["game"].Spawn (_effAttack.name).position = _hitPoint.position;
		Collider2D hit = Physics2D.OverlapCircle(_hitPoint.position,0.8f,1<<8);
		if(hit!=null){
			PlayerControl.Instance.hit(2);
		}
	}

	private void Pos0(){
		head.localPosition = new Vector2 (-0.22f,0);
		head.localEulerAngles = Vector3.zero;
	}

	void OnTriggerExit2D(Collider2D col){
		if(col.gameObject.tag == "MainCamera")
		{		if (transform.position.x < Camera.main.transform.position.x - 6.0f || transform.position.y < -3.4f) {
				_enemy._CallBackToDie -= Die;
				Destroy(this.gameObject);
			}
		}
		
	}

	private void Pos1(){
		head.localPosition = new Vector2 (-0.12f,0.05f);
		head.localEulerAngles = new Vector3 (0, 0, -5);
	}
	/// <summary>
	/// Sets the last head pose and also performs the hit check.
	/// </summary>
	private void Pos2(){
		head.localPosition = new Vector2 (-0.92f,-0.45f);
		head.localEulerAngles = new Vector3 (0f, 0f, 18);
		CallAtaack ();
	}


	private void idle(){
		_stt = status.idle;
		_isMove = false;
		_ani.Play ("idle",0,0);
		this.Invoke ("move", 1f);
	}
	
	/// <summary>
	/// Runs on every hit. CancelInvoke first drops any pending move or BackToNor, so a new hit
	/// restarts the stun timer. A surviving enemy is pushed 2 units per second away from the hit:
	/// at x 1 hit from x 3 the sign is -1, giving a velocity of (-2, 0).
	/// </summary>
	void Die(Vector3 pos){
		this.CancelInvoke ();
		if (_enemy.hp <= 0) {
			PoolManager.Pools ["game"].Spawn (EffDie.name).position = transform.position;
			_enemy._CallBackToDie -= Die;
			_render.sprite = _imfface;
			Destroy (this.gameObject);
		} else {
			_ani.speed = 0;
			_render.sprite = _imfface;
			_rig.velocity = new Vector2 (Mathf.Sign (transform.position.x - pos.x) * 2, 0);
			_isMove = false;
			this.Invoke ("BackToNor", 0.3f);
		}
	}
	/// <summary>
	/// Ends the stun after 0.3 seconds and resumes walking toward the player, even if it was
	/// attacking when hit.
	/// </summary>
	void BackToNor(){
		_rig.velocity = Vector3.zero;
		_ani.speed = 1;
		_render.sprite = _faceNor;
		move ();
	}
	private void move(){
		_isMove = true;
		_stt = status.run;
		_ani.Play ("run",0, 0);
		if(transform.position.x > PlayerControl.Instance.transform.position.x ){
			transform.eulerAngles = Vector3.zero;
		}else{
			transform.eulerAngles = new Vector3 (0f, 180f, 0f);
		}
	}
}
