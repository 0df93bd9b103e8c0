/*
 * Moves a bomber enemy down and to the left each frame. Once it passes the player's x position, it
 * plays its attack animation and drops one pooled bomb at ShotPoint, and the OnAttack flag keeps
 * that to a single drop per enemy.
 */
using UnityEngine;
using PathologicalGames;

public class Enemy7Control : MonoBehaviour {
	public Animator _ani;
	public EnemyControl _enemy;
	public Transform ShotPoint;
	public GameObject EffDie;
	private bool OnAttack;
	// Use this for initialization
	void Start () {
		_enemy._CallBackToDie += Die;
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate((new Vector2 (-1f, -0.25f))*Time.smoothDeltaTime*3f);
		if (transform.position.x < PlayerControl.Instance.transform.position.x && !OnAttack) {
			Attack();
			OnAttack = true;
		}
	}
	/// <summary>
	/// Called by EnemyControl on every hit, so one hit is fatal. Destroy is deferred to the end of
	/// the frame, which is why the effect, unsubscribe and sound after it still run.
	/// </summary>
	private void Die(Vector3 Pos){
		Destroy (this.gameObject);
		PoolManager.Pools ["game"].Spawn (EffDie.name).position = transform.position;
		_enemy._CallBackToDie -= Die;
		AudioControl.Instance.OpenSound ("herodie");
	}
	void OnTriggerExit2D(Collider2D col){
		if(col.gameObject.tag == "MainCamera")
		{		if (transform.position.x < Camera.main.transform.position.x - 6.0f || transform.position.y < -3.4f) {
				_enemy._CallBackToDie -= Die;
				Destroy(this.gameObject);
			}
		}
		
	}
	void Attack(){
		_ani.Play ("attack");
		PoolManager.Pools ["game"].Spawn ("bomb7").position = ShotPoint.position;
	}
}
