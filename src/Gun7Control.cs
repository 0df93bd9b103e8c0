/*
 * Drives a gun that works while its object is enabled: enabling hooks fire into the player's
 * attack callback, shows a 9999-round count and hands its renderer to the player. fire and outFire
 * pass control to each other by touch state, switching between the fire and run animations. Bullet
 * spawns a pooled shot and muzzle effect, then counts down.
 */
using UnityEngine;
using PathologicalGames;

public class Gun7Control : MonoBehaviour {
	public Animator _ani;
	public Transform ShotPoint;
	private int countBullet;
	public SpriteRenderer _ren;
	void OnEnable () {
		_ren.enabled = true;
		PlayerControl.Instance._attackCall += fire;
		countBullet = 9999;
		PlayerControl.Instance.ChangCountBulletText (countBullet);
		PlayerControl.Instance.HandRender = _ren;
		// Starts firing at once if the screen is still held when this gun is enabled.
		if (PlayerControl.isTouch) {
			fire(); 
		}
	}
	
	void OnDisable(){
		// Unsubscribing keeps the player's attack callback from reaching this gun while it is
		// disabled.
		PlayerControl.Instance._attackCall -= fire;
	}
	private void fire(){
		if (PlayerControl.isTouch) {
			PlayerControl._isFire = true;
			_ani.Play ("fire",0,0);
		} else {
			outFire();
		}
	}
	private void outFire(){
		if (!PlayerControl.isTouch) {
			PlayerControl._isFire = false;
			_ani.Play ("run",0,0);			
		} else {
			fire();
		}
	}
	private void Bullet(){
		Transform bullet = PoolManager.Pools ["game"].Spawn ("bulletGun7");
		bullet.position = ShotPoint.position;
		bullet.right = this.transform.right;
		bullet.GetComponent<Rigidbody2D> ().velocity = bullet.right * 12;
		AudioControl.Instance.OpenSound ("sung7");
		Transform eff = PoolManager.Pools["game"].Spawn("effGun7");
		eff.position = ShotPoint.position;
		eff.right = this.transform.right;
		// When the count reaches 0, ChangSung(0) is called instead of updating the text.
		countBullet --;
		if (countBullet > 0) {
			PlayerControl.Instance.ChangCountBulletText (countBullet);
		} else {
			PlayerControl.Instance.ChangSung(0);
		}
	}
}
