/*
 * Moves a boss back and forth with no attack of its own. Move picks a random x within 6.4 units of
 * the camera, Update walks there at 4 units per second, and idle turns toward the player and
 * schedules the next Move after 0.5 to 2 s. Hits show the hurt face for 0.3 s; death spawns an
 * effect and calls Win.
 */
using UnityEngine;

public class Boss8Control : MonoBehaviour {

	private bool _isMove;
	private float _x;
	public EnemyControl _enemy;
	public GameObject EffDie;
	public SpriteRenderer _render;
	public Sprite _imfface;
	public Sprite _faceNor;
	// Use this for initialization
	void Start () {

		idle ();
		_enemy._CallBackToDie += Die;
	}
	void Move()
	{
		_x = Random.Range ( Camera.main.transform.position.x -6.4f, Camera.main.transform.position.x + 6.4f);
		if (_x > transform.position.x) {
			transform.eulerAngles = new Vector3 (0, 180, 0);
		} else {
			transform.eulerAngles = Vector3.zero;
		}
		_isMove = true;
	}
	// Update is called once per frame
	void Update () {
		if (_isMove) {
			transform.Translate (Vector3.left * Time.smoothDeltaTime * 4);
			if (Mathf.Abs (transform.position.x -_x) < 0.1f) {
				idle ();
			}

		} 
	}
	void idle()
	{
		_isMove = false;
		// Facing is skipped when there is no player instance, but Move is still scheduled.
		if (PlayerControl.Instance != null) {
			if (PlayerControl.Instance.transform.position.x > transform.position.x) {
				transform.eulerAngles = new Vector3 (0, 180, 0);
			} else {
				transform.eulerAngles = Vector3.zero;
			}
		}
		Invoke ("Move", Random.Range (0.5f, 2f));
	}
	void Die(Vector3 pos)
	{
		// Leaves the pending Move invoke in place, so hits do not stop the wandering.
		CancelInvoke ("BackToNor");
		if (_enemy.hp <= 0) {
			PathologicalGames.PoolManager.Pools ["game"].Spawn (EffDie.name).position = transform.position;
			_enemy._CallBackToDie -= Die;
			_render.sprite = _imfface;
			Destroy (gameObject);
			PlayerControl.Instance.Win ();
		} else {
			_render.sprite = _imfface;
			Invoke ("BackToNor", 0.3f);

		}


	}
	void BackToNor()
	{
		_render.sprite= _faceNor;
	}
}
