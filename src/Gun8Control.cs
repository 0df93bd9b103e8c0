/*
 * Runs the touch-driven fire and run animation loop with a 9999-round counter; each Bullet spawns
 * a pooled shot moving at 7 along the gun's right axis, then turns it to face horizontally.
 * Enabling subscribes to the player's attack callback and disabling unsubscribes.
 */
using UnityEngine;
using PathologicalGames;

public class Gun8Control : MonoBehaviour {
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
		// Fires straight away when the touch is already held on enable.
		if (PlayerControl.isTouch) {
			fire(); 
		}
	}
	
	void OnDisable(){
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
		Transform bullet = PoolManager.Pools ["game"].Spawn ("bulletGun8");
		bullet.position = ShotPoint.position;
		bullet.right = this.transform.right;
		bullet.GetComponent<Rigidbody2D> ().velocity = bullet.right * 7;
		AudioControl.Instance.OpenSound ("sung8");
		// Velocity is already set, so this rotation only changes how the bullet is drawn:
		// world-right shots get no rotation, leftward ones a 180-degree y flip.
		if (bullet.right.x > 0) {
			bullet.eulerAngles = Vector3.zero;
		} else {
			bullet.eulerAngles = new Vector3 (0, 180, 0);
		}
		countBullet --;
		if (countBullet > 0) {
			PlayerControl.Instance.ChangCountBulletText (countBullet);
		} else {
			PlayerControl.Instance.ChangSung(0);
		}
	}
}
