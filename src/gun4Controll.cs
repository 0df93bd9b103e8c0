/*
 * Runs a player weapon that fires straight bullets. While enabled, it reacts to the player's
 * attack callback and chooses the fire or run animation from the shared touch flag. Each shot
 * spawns a pooled bullet and effect and spends one shot from a counter set on enable.
 */
using UnityEngine;
using PathologicalGames;

public class gun4Controll : MonoBehaviour {

	public Animator _ani;
	public Transform ShotPoint;
	int countBullet=0;
	public SpriteRenderer _ren;
	void OnEnable()
	{
		_ren.enabled = true;
		// Paired with the removal in OnDisable so a disabled gun never keeps receiving attack
		// calls.
		PlayerControl.Instance._attackCall += fire;
		// Count and label both start at 9999.
		countBullet = 9999;
		PlayerControl.Instance.ChangCountBulletText (countBullet);
		PlayerControl.Instance.HandRender = _ren;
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
		// Restarts the fire clip from its start while touch is held, otherwise defers to outFire.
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
		// Unlike the effect below, the bullet gets no random spread: it leaves exactly along the
		// gun's right axis at 12 units per second.
		Transform bullet= PoolManager.Pools ["game"].Spawn ("bulletGun4");
		bullet.position = ShotPoint.position;
		bullet.right = transform.right;
		bullet.GetComponent<Rigidbody2D> ().velocity = bullet.right * 12;
		AudioControl.Instance.OpenSound ("sung4");
		Transform Eff= PoolManager.Pools ["game"].Spawn ("effGun4");
		Eff.position = ShotPoint.position;
		Eff.right = transform.right;
		Eff.eulerAngles += new Vector3 (0, 0, Random.Range (-15f, 15f));
		// Shots left above zero update the label. At zero the player is switched through
		// ChangSung(0), so 9999 shots exhaust this gun.
		countBullet--;
		if (countBullet > 0) {
			PlayerControl.Instance.ChangCountBulletText (countBullet);
		} else {
			PlayerControl.Instance.ChangSung(0);
		}
	}
}
