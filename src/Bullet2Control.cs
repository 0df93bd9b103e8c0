/*
 * Returns a player bullet to the pool when it touches an enemy or ground, spawning its impact
 * effect and a sound; enemies also take _bullet._dame through EnemyControl.hit.
 */
using UnityEngine;

public class Bullet2Control : MonoBehaviour {

	public GameObject _eff;
	public bulletControl _bullet;
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "enemy") {
			// The active check skips a second Despawn for a bullet that is already back in the
			// pool.
			if (gameObject.activeInHierarchy) {
			PathologicalGames.PoolManager.Pools ["game"].Despawn (transform);
			}
			PathologicalGames.PoolManager.Pools ["game"].Spawn (_eff.name).position = transform.position;
			EnemyControl e = col.gameObject.GetComponent<EnemyControl> ();
			if (e != null) {
				e.hit (_bullet._dame, transform.position);
			} 
			AudioControl.Instance.OpenSound ("destroydan1");
		}
		if (col.gameObject.tag == "ground") {
			if (gameObject.activeInHierarchy) {
			PathologicalGames.PoolManager.Pools ["game"].Despawn (transform);
			}
			PathologicalGames.PoolManager.Pools ["game"].Spawn (_eff.name).position = transform.position;
			AudioControl.Instance.OpenSound ("destroydan1");
		}
	}
}
