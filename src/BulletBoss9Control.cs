/*
 * A homing boss shot that turns toward the player, expires after 5 s, hits the player for 5 and
 * can itself be shot down through its own EnemyControl.
 */
using UnityEngine;

public class BulletBoss9Control : MonoBehaviour {

	public Rigidbody2D _rig;
	public EnemyControl _enemy;
	void OnEnable()
	{
		Invoke ("despawm", 5);
		// The bullet carries its own EnemyControl, so player shots can destroy it; each spawn hooks
		// Die once.
		_enemy._CallBackToDie -= Die;
		_enemy._CallBackToDie += Die;
	}
	void despawm()
	{
		// Stops the 5 s timer, so an early despawn is not followed by a second one from the
		// pending invoke.
		CancelInvoke ();
		if (gameObject.activeInHierarchy) {
			PathologicalGames.PoolManager.Pools ["game"].Despawn (transform);
		}
		PathologicalGames.PoolManager.Pools ["game"].Spawn ("effDestroyBullet4").position = transform.position;
	}
	void Die(Vector3 pos)
	{
		if (_enemy.hp <= 0) {
			despawm ();
			_enemy._CallBackToDie -= Die;
		}
	}
	void Update()
	{
		Vector3 diff = PlayerControl.Instance.transform.position - transform.position;
		float rot_z = Mathf.Atan2 (diff.y, diff.x) * Mathf.Rad2Deg;
		Quaternion look = Quaternion.AngleAxis(rot_z,  Vector3.forward);
		// Turns 3% of the remaining angle each frame while moving at 2.6 units per second along
		// its facing. For example, a player straight above gives a look angle of 90 degrees.
		transform.rotation = Quaternion.Lerp(transform.rotation, look, 0.03f);
		_rig.velocity = transform.right * 2.6f;
	}
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "Player") {
			despawm ();
			PlayerControl.Instance.hit (5);
		}
	}
}
