using UnityEngine;

public class BulletEnemyControl : MonoBehaviour {

	private float dame;
	public Rigidbody2D _rig;
	/// <summary>
	/// Needs a Renderer; despawns once no camera sees it.
	/// </summary>
	void OnBecameInvisible()
	{
		if (gameObject.activeInHierarchy) {
			PathologicalGames.PoolManager.Pools ["game"].Despawn (transform);
		}
	}
	/// <summary>
	/// Damage is stored per spawn because the object is pooled. Pass _mute true to skip the firing
	/// sound.
	/// </summary>
	public void Init(float _dame , Vector2 _vel, bool _mute = false)
	{
		dame = _dame;
		_rig.velocity = _vel;
		if (!_mute)
		AudioControl.Instance.OpenSound ("gunenemy");
	}
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "Player") {
			PlayerControl.Instance.hit (dame);
			if (gameObject.activeInHierarchy) {
			PathologicalGames.PoolManager.Pools ["game"].Despawn (transform);
			}
		}
	}
}
