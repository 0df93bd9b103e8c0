/*
 * A player projectile that damages any enemy it enters without being removed, and returns to the
 * pool only when it touches ground.
 */
using UnityEngine;

public class Bullet9Control : MonoBehaviour {
	public bulletControl _bullet;
	void OnEnable()
	{
		// This is the integer overload of Random.Range, so each spawn gets a whole-degree spin
		// from 0 to 359.
		transform.eulerAngles = new Vector3 (0, 0, Random.Range (0, 360));
	}
	void despawm()
	{
		if (gameObject.activeInHierarchy) {
			PathologicalGames.PoolManager.Pools ["game"].Despawn (transform);
		}
	}
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "enemy") {
			EnemyControl e = col.gameObject.GetComponent<EnemyControl> ();
			if (e != null) {
				e.hit (_bullet._dame, transform.position);
			} 
		}
		if (col.gameObject.tag == "ground") {
			if (gameObject.activeInHierarchy) {
				PathologicalGames.PoolManager.Pools ["game"].Despawn (transform);
			}
		}
	}
}
