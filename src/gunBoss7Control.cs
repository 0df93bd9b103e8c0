/*
 * Cycles a boss gun between idle and attack animations and spawns leftward enemy bullets with a
 * muzzle effect.
 */
using UnityEngine;
using PathologicalGames;
public class gunBoss7Control : MonoBehaviour {

	public Animator _ani;
	public Transform shotPoint;
	int countAttack=0;
	// Use this for initialization
	void Start () {
		idle ();
	}
	/// <summary>
	/// Each call decrements the counter. From 3 it goes 2, 1, 0, -1, so the fourth call returns to
	/// idle.
	/// </summary>
	void Attack()
	{
		_ani.Play ("gunattack",0,0);
		countAttack--;
		if (countAttack < 0) {
			idle ();
		}
	}
	void CallBullet()
	{
		Transform bullet= PoolManager.Pools ["game"].Spawn ("BulletEnemy1");
		// Bullets move opposite the gun's right axis at 8 units per second. The same velocity and
		// the value 3 are passed to Init.
		bullet.GetComponent<Rigidbody2D> ().velocity = (-transform.right) * 8;
		bullet.position = shotPoint.position;
		bullet.GetComponent<BulletEnemyControl> ().Init (3, (-transform.right)*8, false);
		Transform Eff= PoolManager.Pools ["game"].Spawn ("effGun1");
		Eff.right = -transform.right;
		Eff.position = shotPoint.position;
	}
	/// <summary>
	/// Resets the counter to 3 and schedules the first Attack after 3 seconds.
	/// </summary>
	void idle()
	{
		_ani.Play ("gunidle");
		countAttack = 3;
		Invoke ("Attack", 3);
	}
}
