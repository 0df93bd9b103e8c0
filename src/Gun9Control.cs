/*
 * Runs a continuous-fire gun: while the screen is held, the fire1 coroutine spawns a pooled shot
 * every 0.08 seconds at speed 8 along the gun's right axis, and releasing the touch stops the
 * coroutine and its looping sound. Enabling subscribes to the player's attack callback and resets
 * the 9999-round count.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class Gun9Control : MonoBehaviour {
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
		if (PlayerControl.isTouch) {
			fire(); 
		}
	}
	
	void OnDisable(){
		PlayerControl.Instance._attackCall -= fire;
	}
	private IEnumerator fire1(){
		while (true) {
			// The first shot comes one interval after the start; at 0.08 seconds a shot, 9999
			// rounds last about 800 seconds of held fire.
			yield return new WaitForSeconds(0.08f);
			Transform bullet = PoolManager.Pools ["game"].Spawn ("BulletFire9");
			bullet.position = ShotPoint.position;
			bullet.GetComponent<Rigidbody2D> ().velocity = this.transform.right * 8;
			countBullet --;
			AudioControl.Instance.OpenSound("sunglua");
			if (countBullet > 0) {
				PlayerControl.Instance.ChangCountBulletText (countBullet);
			} else {
				PlayerControl.Instance.ChangSung(0);
			}
		}
	}
	
	private void fire(){
		if (PlayerControl.isTouch) {
			PlayerControl._isFire = true;
			_ani.Play ("fire",0,0);
			StartCoroutine("fire1");
		} else {
			outFire();
		}
	}
	void Update(){
		// Polls each frame so that releasing the touch stops fire even when no attack callback
		// arrives.
		if (!PlayerControl.isTouch && PlayerControl._isFire) {
			outFire();
		}
	}
	private void outFire(){
		if (!PlayerControl.isTouch) {
			PlayerControl._isFire = false;
			_ani.Play ("run",0,0);			
			// StopCoroutine with a name stops coroutines started with that same name on this
			// behaviour, which is why fire1 is started by string.
			StopCoroutine("fire1");
			AudioControl.Instance.StopSound("sunglua");
		} else {
			fire();
		}
	}
}
