/*
 * Runs a pooled pickup that shows a random sprite and gives its index to the player on contact. It
 * despawns after 9 seconds, when off screen, or when collected.
 */
using UnityEngine;
using PathologicalGames;

public class itemControl : MonoBehaviour {

	int index=0;
	public Sprite[] _img;
	public SpriteRenderer _render;
	void OnEnable()
	{
		// Integer Random.Range excludes the upper bound, so index is 1 to 8. Entry 0 of _img is
		// never chosen, and the array needs at least 9 sprites.
		index = Random.Range (1, 9);
		_render.sprite = _img [index];
		Invoke ("despawm", 9);
	}
	void despawm()
	{
		// Guards against despawning twice, since the timer, visibility and collision can each call
		// this.
		if (gameObject.activeInHierarchy) 
		{
			PoolManager.Pools ["game"].Despawn (transform);
		}
	}
	void OnBecameInvisible()
	{
		despawm ();
	}
	void OnCollisionEnter2D(Collision2D col)
	{
		if (col.gameObject.tag == "Player") {
			PlayerControl.Instance.ChangSung (index);
			despawm ();
		}
	}
}
