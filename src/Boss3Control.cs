/*
 * Runs a boss as a cycle. It waits 0.8 s, picks a random x within camera x ± 6.4 and walks there,
 * then faces the player and sprays bullets for 1 s before waiting again. Only a death callback
 * with hp at or below zero has an effect: it removes the boss, spawns the death effect, saves
 * "level2" and calls Win.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class Boss3Control : MonoBehaviour {
	public enum status{idle,run,attck,die};
	public EnemyControl _enemy;
	public Transform ShotPoint;
	public Animator _ani;
	public GameObject EffDie;
	bool _isMove = false;
	float _x;
	status _stt;
	void Start () {
		_stt = status.idle;
		idle ();
		_enemy._CallBackToDie+= new EnemyControl.Calldie(Die);
	}
	/// <summary>
	/// Every 0.05 s it spawns one bullet at a random angle, with damage 1 and velocity 7 along the
	/// boss's facing, and plays the sound. It loops until CancleAttack stops it by name, giving
	/// about 20 bullets per attack.
	/// </summary>
	IEnumerator fire1() {
		while (true) {
			yield return new WaitForSeconds (0.05f);
			Transform bullet = PoolManager.Pools ["game"].Spawn ("BulletBossDog");
			bullet.position = ShotPoint.position;
			bullet.eulerAngles = new Vector3 (0, 0, Random.Range (0, 360));
		bullet.GetComponent<BulletEnemyControl>().Init (1, -transform.right * 7,true);
			AudioControl.Instance.OpenSound ("sunglboss");
		}
	}
	void Die(Vector3 pos){
		if (_enemy.hp <= 0) {
			Destroy (gameObject);
			PathologicalGames.PoolManager.Pools ["game"].Spawn (EffDie.name).position = transform.position;
			_enemy._CallBackToDie-= new EnemyControl.Calldie(Die);
			PlayerPrefs.SetInt ("level2",1);
			PlayerControl.Instance.Win ();
		}
	}
	void Update () {
		if (_stt == status.run ) {
			if (_isMove) {
				transform.Translate (Vector3.left * Time.smoothDeltaTime * 2f);
			}

			if (Mathf.Abs (transform.position.x - _x) < 0.1f) {
				Attack ();
			}
		}
	}
	void Attack(){
		if (PlayerControl.Instance.transform.position.x > transform.position.x) {
			transform.eulerAngles = new Vector3(0,180,0);
		} else {
			transform.eulerAngles = Vector3.zero;
		}
		_stt = status.attck;
		_isMove = false;
		_ani.Play ("attack", 0, 0);
		// Started by name so that StopCoroutine("fire1") in CancleAttack can stop it.
		StartCoroutine ("fire1");
		Invoke ("CancleAttack", 1.0f);
	}
	void CancleAttack(){
		StopCoroutine ("fire1");
		AudioControl.Instance.StopSound ("sunglboss");
		idle();

	}
	void idle(){
		_ani.Play ("idle", 0, 0);
		_stt = status.idle;
		_isMove = false;
		Invoke ("Move", 0.8f);
	}
	void Move(){
		_x = Random.Range (Camera.main.transform.position.x-6.4f, Camera.main.transform.position.x + 6.4f);
		if (_x > transform.position.x) {
			transform.eulerAngles = new Vector3 (0, 180, 0);
		} else {
			transform.eulerAngles = Vector3.zero;
		}
		_stt = status.run;
		_ani.Play ("run", 0, 0);
		_isMove = true;
	}
}
