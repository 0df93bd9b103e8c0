/*
 * Turns a pooled enemy into a one-shot blast. When its EnemyControl reports death, or it touches
 * ground or the player, it despawns into the "game" pool, spawns the destroy effect at its spot
 * and hurts the player by 1 if they are in range. Leaving the screen despawns it without a blast.
 */
using PathologicalGames;
using UnityEngine;

public class BoomEnemy7Control : MonoBehaviour {
	public EnemyControl _enemy;
	public GameObject _effDestroy;
	void OnEnable () {
		_enemy._CallBackToDie += new EnemyControl.Calldie(Die);
	}
	void Die(Vector3 pos){
		Attack ();
	}
	void Attack(){
		if (gameObject.activeInHierarchy) {
			PathologicalGames.PoolManager.Pools["game"].Despawn(transform);
		}
		PoolManager.Pools ["game"].Spawn (_effDestroy.name).position = transform.position;
		// Only colliders on layer 8 count (mask 1 << 8), within 0.8 units of the blast point.
		Collider2D col = Physics2D.OverlapCircle (transform.position, 0.8f, 1 << 8);
		if (col != null) {
			PlayerControl.Instance.hit (1);
		}
		_enemy._CallBackToDie-= new EnemyControl.Calldie(Die);
	}
	void OnTriggerEnter2D(Collider2D col){
		if(col.gameObject.tag == "ground" || col.gameObject.tag == "Player")
			Attack ();
	}
	void OnBecameInvisible(){
		if (gameObject.activeInHierarchy) {
			PathologicalGames.PoolManager.Pools["game"].Despawn(transform);
		}
		_enemy._CallBackToDie-= new EnemyControl.Calldie(Die);
	}
}
