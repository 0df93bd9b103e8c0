/*
 * A piercing player shot: it damages each enemy it enters and spawns an impact effect every time,
 * but it returns to the pool only when it leaves the camera's trigger.
 */
using UnityEngine;

public class Bullet5Control : MonoBehaviour {

	public GameObject _eff;
	public bulletControl _bullet;
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "enemy") {
			PathologicalGames.PoolManager.Pools ["game"].Spawn (_eff.name).position = transform.position;
			EnemyControl e = col.gameObject.GetComponent<EnemyControl> ();
			if (e != null) {
				e.hit (_bullet._dame, transform.position);
			} 
		}
	}
	void OnTriggerExit2D(Collider2D col)
	{
		if (col.gameObject.tag == "MainCamera" && gameObject.activeInHierarchy) {
			PathologicalGames.PoolManager.Pools ["game"].Despawn (transform);
		}
	}
}
