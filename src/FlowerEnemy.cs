/*
 * Controls a stationary shooting plant: each CallAtaack tick counts down a random number, then the
 * attack animation plays and the count restarts. CallBullet fires one pooled bullet straight left,
 * and the plant is removed when killed or when it leaves the camera's left or bottom edge.
 */
using UnityEngine;
using PathologicalGames;

public class FlowerEnemy : MonoBehaviour {
	public Animator _ani;
	public Transform  shotPoint;
	private int countidle;
	public EnemyControl _enemy;
	public GameObject EffDie;
	// Use this for initialization
	void Start () {
		idle ();
		_enemy._CallBackToDie += Die;
	}
	
	private void idle(){
		_ani.Play ("idle",0,0);
		// Integer Random.Range excludes 8, so the count is 5, 6 or 7.
		countidle = UnityEngine.Random.Range (5, 8);
	}
	private void CallAtaack(){
		countidle --;
		if (countidle <= 0) {
			Attack();
		}
	}
	void Die(Vector3 pos){
		if (_enemy.hp <= 0) {
			PoolManager.Pools ["game"].Spawn (EffDie.name).position = this.transform.position;
			_enemy._CallBackToDie -= Die;
			Destroy (this.gameObject);
		}
	}
	
	void OnTriggerExit2D(Collider2D col){
		if(col.gameObject.tag == "MainCamera")
		{		if (this.transform.position.x < Camera.main.transform.position.x - 6.0f || this.transform.position.y < -3.4f) {
				this._enemy._CallBackToDie -= new EnemyControl.Calldie (Die);
				Destroy(this.gameObject);
			}
		}
		
	}
	private void Attack(){
		_ani.Play("attack",0,0);
		countidle = UnityEngine.Random.Range (5, 8);
	}
	private void CallBullet(){
		Transform bullet = PoolManager.Pools ["game"].Spawn ("BulletEnemy1");
		bullet.position = shotPoint.position;
		// A 180-degree z rotation points bullet.right to world left, so the vector passed to Init
		// is (-4, 0).
		bullet.eulerAngles = new Vector3 (0,0,180);
		bullet.GetComponent<BulletEnemyControl> ().Init (1f, bullet.right * 4f, false);
	}
}
