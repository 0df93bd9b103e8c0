/*
 * Controls a stationary boss that idles for a random number of ticks, then attacks with a
 * three-bullet fan from shotPoint. Its death saves the level3 flag and ends the level through Win.
 */
using UnityEngine;
using PathologicalGames;

public class FlowerBossControl : MonoBehaviour {
	public Animator _ani;
	public Transform  shotPoint;
	private int countidle;
	public EnemyControl _enemy;
	public GameObject EffDie;
	// Use this for initialization
	void Start () {
		idle ();
		_enemy._CallBackToDie += Die;
	}
	
	private void idle(){
		_ani.Play ("idle",0,0);
		// Integer Random.Range excludes its max, so 1 to 3 CallAtaack ticks pass before an attack,
		// and Attack resets the count to 3 or 4.
		countidle = Random.Range (1, 4);
	}
	private void CallAtaack(){
		countidle --;
		if (countidle <= 0) {
			Attack();
		}
	}
	void Die(Vector3 pos){
		// EnemyControl calls this on every hit; only a hit that leaves hp at or below zero does
		// anything.
		if (_enemy.hp <= 0) {
			PoolManager.Pools ["game"].Spawn (EffDie.name).position = this.transform.position;
			_enemy._CallBackToDie -= Die;
			Destroy (this.gameObject);
			PlayerPrefs.SetInt("level3",1);
			PlayerControl.Instance.Win();
		}
	}

	private void Attack(){
		_ani.Play("attack",0,0);
		countidle = Random.Range (3, 5);
	}
	private void CallBullet(){
		for (int i = 0; i < 3; i++) {
			Transform bullet = PoolManager.Pools ["game"].Spawn ("BulletEnemy1");
			bullet.position = shotPoint.position;
			// Angles of 160, 180 and 200 degrees spread the three bullets leftward, 20 degrees
			// apart.
			bullet.eulerAngles = new Vector3 (0,0,160+20*i);
			bullet.GetComponent<BulletEnemyControl> ().Init (2f, bullet.right * 4f, false);
		}
	}
}
