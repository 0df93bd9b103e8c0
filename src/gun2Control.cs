/*
 * Runs a spread-shot player weapon. While enabled, it answers the player's attack callback and
 * chooses the fire or run animation from the shared touch flag. Each shot spawns five pooled
 * pellets and one muzzle effect. A shot counter set on enable feeds the ammunition label until it
 * runs out.
 */
using UnityEngine;
using PathologicalGames;
public class gun2Control : MonoBehaviour {

	public Animator _ani;
	public Transform ShotPoint;
	int countBullet=0;
	public SpriteRenderer _ren;
	void OnEnable()
	{
		_ren.enabled = true;
		PlayerControl.Instance._attackCall += fire;
		// Count and label both start at 9999.
		countBullet = 9999;
		PlayerControl.Instance.ChangCountBulletText (countBullet);
		PlayerControl.Instance.HandRender = _ren;
		// Starts firing at once if the touch is already held at the moment this gun is enabled.
		if (PlayerControl.isTouch) {
			fire();
		}
	}
	void OnDisable()
	{
		PlayerControl.Instance._attackCall -= fire;
	}
	void fire()
	{
		if (PlayerControl.isTouch) {
			PlayerControl._isFire = true;
			this._ani.Play ("fire",0,0);
		} else {
			outFire();
		}
	}
	void outFire()
	{
		// Mirrors fire: run plays only when the touch is released, otherwise control goes back to
		// fire.
		if (PlayerControl.isTouch==false) {
			PlayerControl._isFire = false;
			this._ani.Play ("run",0,0);
		}else
		{
			fire();
		}
	}
	void Bullet()
	{
		// Each pellet gets its own offset of up to 0.1 units and spread of up to 8 degrees, then
		// moves at 15 units per second along its rotated right axis.
		for (int i=0;i<5;i++)
		{
			Transform bullet= PoolManager.Pools ["game"].Spawn ("bulletgun2");
			bullet.position = ShotPoint.position + new Vector3(Random.Range(-0.1f, 0.1f),Random.Range(-0.1f, 0.1f),0);
			bullet.right = transform.right;
			bullet.eulerAngles += new Vector3 (0, 0, Random.Range (-8f, 8f));
			bullet.GetComponent<Rigidbody2D> ().velocity = bullet.right * 15;
		}
		AudioControl.Instance.OpenSound ("soclo");
		Transform Eff= PoolManager.Pools ["game"].Spawn ("effGun2");
		Eff.position = ShotPoint.position;
		Eff.right = transform.right;
		Eff.eulerAngles += new Vector3 (0, 0, Random.Range (-15f, 15f));
		// One round is counted per call, not per pellet. Starting from 9999, the 9999th call
		// reaches zero and calls ChangSung(0) instead of updating the label.
		countBullet--;
		if (countBullet > 0) {
			PlayerControl.Instance.ChangCountBulletText (countBullet);
		} else {
			PlayerControl.Instance.ChangSung(0);
		}
	}
}
