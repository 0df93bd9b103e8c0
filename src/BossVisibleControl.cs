/*
 * Wakes a boss when its trigger first touches the main camera's collider. It moves the object to
 * the layer named in _layer, shows the boss HP bar, enables whichever boss scripts are assigned
 * and tweens the camera. A boss script that starts disabled has its Start run only when it is
 * enabled here, so its cycle and death hook begin at this point.
 */
using UnityEngine;

public class BossVisibleControl : MonoBehaviour {

	public string _layer;
	public Boss3Control _b3;
	public Boss2Control _b2;
	public Boss5Control _b5;
	public Boss6Control _b6;
	public Boss7Control _b7;
	public Boss8Control _b8;
	public FlowerBossControl _f1;
	public Boss1Control _b1;
	public GameObject _hpBoss;
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "MainCamera") {
			gameObject.layer = LayerMask.NameToLayer (_layer);
			// Destroying a component takes effect after this frame, so the rest of the method
			// still runs, but this trigger cannot fire again.
			Destroy (this);
			if (_hpBoss != null) {
				_hpBoss.SetActive (true);
			}
			if (_b3 != null) {
				_b3.enabled = true;
				// Slides the camera over 1 second to an x equal to CameraControl's PosY, keeping
				// its current y and a z of -10. Every assigned boss starts this same tween.
				LeanTween.move (Camera.main.gameObject, 
					new Vector3 (Camera.main.GetComponent<CameraControl> ().PosY, Camera.main.transform.position.y, -10), 1);
			}
			if (_b2 != null) {
				_b2.enabled = true;
				LeanTween.move (Camera.main.gameObject, 
					new Vector3 (Camera.main.GetComponent<CameraControl> ().PosY, 
						Camera.main.transform.position.y, -10), 1);
			}
			if (_f1 != null) {
				_f1.enabled = true;
				LeanTween.move (Camera.main.gameObject, 
					new Vector3 (Camera.main.GetComponent<CameraControl> ().PosY, 
						Camera.main.transform.position.y, -10), 1);
			}
			if (_b1 != null) {
				_b1.enabled = true;
				LeanTween.move (Camera.main.gameObject, 
					new Vector3 (Camera.main.GetComponent<CameraControl> ().PosY, 
						Camera.main.transform.position.y, -10), 1);
			}
			if (_b5 != null) {
				_b5.enabled = true;
				LeanTween.move (Camera.main.gameObject, 
					new Vector3 (Camera.main.GetComponent<CameraControl> ().PosY, 
						Camera.main.transform.position.y, -10), 1);
			}
			if (_b6 != null) {
				_b6.enabled = true;
				LeanTween.move (Camera.main.gameObject, 
					new Vector3 (Camera.main.GetComponent<CameraControl> ().PosY, 
						Camera.main.transform.position.y, -10), 1);
			}		
			if (_b7 != null) {
				_b7.enabled = true;
				LeanTween.move (Camera.main.gameObject, 
					new Vector3 (Camera.main.GetComponent<CameraControl> ().PosY, 
						Camera.main.transform.position.y, -10), 1);
			}

			if (_b8 != null) {
				_b8.enabled = true;
				LeanTween.move (Camera.main.gameObject, 
					new Vector3 (Camera.main.GetComponent<CameraControl> ().PosY, 
						Camera.main.transform.position.y, -10), 1);
			}
			
		}
	}

}
