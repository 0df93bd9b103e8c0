/*
 * Runs one player weapon. While enabled, it follows the player's attack callback, picks the fire
 * or run animation from the shared touch flag, and spawns a pooled bullet and muzzle effect for
 * each shot.
 */
using UnityEngine;
using PathologicalGames;

public class gun1Control : MonoBehaviour {

	public Animator _ani;
	public Transform ShotPoint;
	public SpriteRenderer _ren;
	void OnEnable()
	{
		_ren.enabled = true;
		// Added here and removed in OnDisable, so only the enabled gun reacts to attack calls.
		PlayerControl.Instance._attackCall += fire;
		PlayerControl.Instance.ChangCountBulletText (-10);
		PlayerControl.Instance.HandRender = _ren;
		// If the touch is already held when this gun is switched in, firing starts at once instead
		// of waiting for the next callback.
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
		// While the touch is held, the fire clip restarts from time zero. Otherwise outFire runs,
		// plays run and clears the firing mark.
		if (PlayerControl.isTouch) {
			PlayerControl._isFire = true;
			this._ani.Play ("fire",0,0);
		} else {
			outFire();
		}
	}
	void outFire()
	{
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
		AudioControl.Instance.OpenSound ("luc");
		Transform bullet= PoolManager.Pools ["game"].Spawn ("bulletGun1");
		bullet.position = ShotPoint.position;
		bullet.right = transform.right;
		// Jitter of up to 2 degrees either way is applied before the velocity is taken from the
		// rotated right axis.
		bullet.eulerAngles += new Vector3 (0, 0, Random.Range (-2f, 2f));
		bullet.GetComponent<Rigidbody2D> ().velocity = bullet.right * 12;
		Transform Eff= PoolManager.Pools ["game"].Spawn ("effGun1");
		Eff.position = ShotPoint.position;
		Eff.right = transform.right;
		Eff.eulerAngles += new Vector3 (0, 0, Random.Range (-15f, 15f));
	}
}
