/*
 * Runs a ranged walker that alternates short random walks with shooting. move picks a target x
 * within 2 units of its position, clamped to 6.4 of the camera centre, and Update walks there;
 * arriving within 0.1 of it, or reaching an obstacle detour point, triggers Attack, which turns
 * toward the player and plays the attack animation. A -10 y in _checkPoint means no detour is
 * pending and -5 marks one. Hits through EnemyControl either kill it or stun it briefly.
 */
using UnityEngine;
using PathologicalGames;

public class Enemy9Control : MonoBehaviour {
	public Transform head;
	private bool _isMove;
	private float _x;
	private Vector2 _checkPoint;
	public EnemyControl _enemy;
	public Animator _ani;
	public SpriteRenderer _render;
	public Rigidbody2D _rig;
	public Sprite _imfface;
	public Sprite _faceNor;
	public GameObject EffDie;
	public Transform ShotPoint;
	public enum status{
		idle,
		run,
		attack,
		die,
		
	}
	private status _stt;
	// Use this for initialization
	void Start () {
		_stt = status.idle;
		_enemy._CallBackToDie += Die;
		// idle waits 1 second through Invoke before the first move.
		idle ();
		_checkPoint = new Vector2 (0, -10f);
	}
	private void HeadPos1(){
		head.localPosition = new Vector2 (-0.173f,0);
		head.localEulerAngles = Vector3.zero;
	}
	private void HeadPos2(){
		head.localPosition = new Vector2 (-0.373f,-0.14f);
		head.localEulerAngles = Vector3.zero;
	}
	private void HeadPos3(){
		head.localPosition = new Vector2 (-0.373f,-0.14f);
		head.localEulerAngles = new Vector3 (0f,0f,13f);
	}
	// Update is called once per frame
	void Update () {
		if( _isMove && _stt == status.run) {
			transform.Translate (Vector3.left*Time.smoothDeltaTime*1.2f);
			RaycastHit2D hit = Physics2D.Raycast (transform.position,-transform.right,0.35f,1<<14);
			if(hit.collider!=null && _checkPoint.y ==-10){
				// The detour point lies 2 to 4 units along transform.right, which is behind the
				// walking direction, so hitting an obstacle makes it turn back.
				_checkPoint = new Vector2( transform.position.x + UnityEngine.Random.Range(2.0f,4.0f) * Mathf.Sign (transform.right.x),-5f);
				_checkPoint = new Vector2(Mathf.Clamp(_checkPoint.x,Camera.main.transform.position.x - 6.4f,Camera.main.transform.position.x + 6.4f),_checkPoint.y);
				if(transform.position.x > _checkPoint.x){
					transform.eulerAngles = Vector3.zero;
				}else{
					transform.eulerAngles = new Vector3 (0, 180, 0);
				}
				
				_stt = status.run;
				_ani.Play("run",0,0);
				_isMove = true;
			}
			if(_checkPoint.y!=-10){
				if(Mathf.Abs(transform.position.x - _checkPoint.x)<=0.5f){
					// Reaching the detour point ends in an attack rather than a new walk, and the
					// sentinel is restored for the next obstacle.
					_isMove = false;
					Attack();
					_checkPoint = new Vector2(0,-10f);
				}
			}
			// From x 0 with the camera at 0, a roll of 1.5 gives _x 1.5; the enemy faces 180
			// degrees, walks right and attacks once within 0.1 of it.
			if(Mathf.Abs(transform.position.x - _x)<0.1f){
				_isMove = false;
				Attack();
			}
		}
	}
	void OnTriggerExit2D(Collider2D col){
		if(col.gameObject.tag == "MainCamera")
		{		if (transform.position.x < Camera.main.transform.position.x - 6.0f || transform.position.y < -3.4f) {
				_enemy._CallBackToDie -= Die;
				Destroy(this.gameObject);
			}
		}
		
	}
	
	private void Attack(){
		_isMove = false;
		_stt = status.attack;
		_ani.Play ("attack",0,0);
		if (transform.position.x < PlayerControl.Instance.transform.position.x) {
			transform.eulerAngles = new Vector3 (0f, 180f, 0f);
		} else {
			transform.eulerAngles = Vector3.zero;
		}
	}
	private void CallBullet(){
		Transform bullet =  PoolManager.Pools ["game"].Spawn ("BulletBoss2");
		// With no rotation transform.right is world right, so the negated vector sends the bullet
		// left, the way the enemy faces; the bullet's right axis is copied from the enemy.
		bullet.GetComponent<Rigidbody2D> ().velocity = -transform.right * 4;
		bullet.position = ShotPoint.position;
		bullet.right = this.transform.right;
	}





	private void idle(){
		_isMove = false;
		_stt = status.idle;
		_ani.Play ("idle",0,0);
		this.Invoke ("move", 1f);	
	}
	private void move(){
		// Float Random.Range includes both ends, so before clamping _x lies up to 2 units either
		// side.
		_x = Random.Range (transform.position.x - 2f, transform.position.x + 2f);
		if (_x > Camera.main.transform.position.x + 6.4f) {
			_x = Camera.main.transform.position.x + 6.4f;
		} else if(_x < Camera.main.transform.position.x - 6.4f) {
			_x = Camera.main.transform.position.x - 6.4f;
		}
		if(_x > transform.position.x){
			transform.eulerAngles = new Vector3 (0f,180f,0f);
		}else{
			transform.eulerAngles = Vector3.zero;
		}
		_stt = status.run;
		_ani.Play ("run",0, 0);
		_isMove = true;
	}
	
	/// <summary>
	/// Runs on every hit. CancelInvoke drops a pending move or BackToNor; a dead enemy spawns its
	/// effect and is destroyed, while a living one freezes its animator, swaps to _imfface and is
	/// pushed 2 units per second away from the hit for 0.2 seconds.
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
			this.Invoke ("BackToNor", 0.2f);
		}
	}
	void BackToNor(){
		_rig.velocity = Vector3.zero;
		_ani.speed = 1;
		_render.sprite = _faceNor;
		// An enemy hit mid-attack keeps its attack state and does not start a new walk here.
		if (_stt != status.attack) {
			move();
		}
	}


}
