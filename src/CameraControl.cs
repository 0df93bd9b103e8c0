/*
 * Makes the camera follow the player vertically, with a dead zone and a floor at y 0, and drops an
 * item near the camera at random intervals. The camera's x is not changed here.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {
	public Transform Player;
	public Renderer bg;
	static public float PosX;
	public float PosY;
	private float _posY;
	// Use this for initialization
	void Start () {
		bg.sortingLayerName = "bg";
		bg.sortingOrder = -9;
		Invoke ("InitItem", Random.Range (15f, 40f));
		_posY = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.position.y >= 0) {
			if (Player.position.y - transform.position.y >= 2.5f 
				|| Player.position.y - transform.position.y <= -1) {
				// Retargets only when the player is 2.5 or more above or 1 or more below the
				// camera. For example, camera at 0 and player at 3 gives a target of 4.
				_posY = Player.position.y + 1;
			}
		} 
		if (Mathf.Abs (transform.position.y - _posY) > 0.1f) {
			transform.position = Vector3.MoveTowards (transform.position, new Vector3(transform.position.x,_posY, transform.position.z), Time.smoothDeltaTime*4);
		} else {
			transform.position = new Vector3(transform.position.x,_posY, transform.position.z);

		}
		if (transform.position.y < 0) {
			transform.position = new Vector3 (transform.position.x, 0, transform.position.z);
			_posY = 0;
		}
	}
	void InitItem()
	{
		// Drops an item at y 4 within 5 units of the camera's x, then reschedules itself 25 to 60
		// s later.
		PathologicalGames.PoolManager.Pools ["game"].Spawn ("item").position = new Vector2 (Random.Range (transform.position.x - 5, transform.position.x + 5), 4);
		Invoke ("InitItem", Random.Range (25f, 60f));
	}
}
