/*
 * Drives a flying enemy that drifts left at 2 units per second, keeps its hand aimed at the
 * player, and fires a pooled bullet along that aim every 3 seconds after a 2-second delay. Its
 * death hangs off the sibling EnemyControl's die callback, and leaving the camera's left or bottom
 * edge removes it without an effect.
 */
using UnityEngine;
using PathologicalGames;

public class Enemy6Control : MonoBehaviour {
	public Transform hand;
	public Transform shotPoint;
	public EnemyControl _enemy;
	public GameObject EffDie;
	// Use this for initialization
	void Start () {
		this.InvokeRepeating ("Attack", 2f, 3f);
		// EnemyControl raises this callback on every hit, not only lethal ones, so a single hit
		// removes this enemy through Die.
		this._enemy._CallBackToDie += new EnemyControl.Calldie (Die);
	}
	
	// Update is called once per frame
	void Update () {
		this.transform.Translate (Vector3.left * Time.deltaTime * 2f);
		this.hand.right = PlayerControl.Instance.transform.position - this.transform.position;
	}

	void Attack(){
		Transform _bullet = PoolManager.Pools ["game"].Spawn ("BulletEnemy1");
		_bullet.position = shotPoint.position;
		_bullet.GetComponent<BulletEnemyControl> ().Init (1f, this.hand.right * 4f, false);
	}

	void OnTriggerExit2D(Collider2D col){
		if(col.gameObject.tag == "MainCamera")
		{		if (this.transform.position.x < Camera.main.transform.position.x - 6.0f || this.transform.position.y < -3.4f) {
				// Delegate removal matches by target and method, so this new wrapper removes the
				// one added in Start.
				this._enemy._CallBackToDie -= new EnemyControl.Calldie (Die);
				Destroy(this.gameObject);
			}
		}

	}
	
	private void Die(Vector3 Pos){
		PoolManager.Pools ["game"].Spawn (EffDie.name).position = this.transform.position;
		this._enemy._CallBackToDie -= new EnemyControl.Calldie (Die);
		Destroy (this.gameObject);
	}
}
