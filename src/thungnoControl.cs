/*
 * Turns an enemy into an exploding barrel. When its hit points reach zero, the barrel removes
 * itself and damages the player and enemies within radius 1.
 */
using UnityEngine;
using PathologicalGames;

public class thungnoControl : MonoBehaviour {

	public EnemyControl _enemy;
	// Use this for initialization
	void Start () {
		_enemy._CallBackToDie += Die;
	}
	void Die(Vector3 Pos)
	{
		// The death callback may fire while hit points remain, so only a count of zero or below
		// explodes.
		if (_enemy.hp <= 0) {
			// Destroy is deferred to the end of the frame, so the rest of this method still runs.
			Destroy (gameObject);
			_enemy._CallBackToDie -= Die;
			PoolManager.Pools ["game"].Spawn ("effDestroyBullet7").position = this.transform.position;
			AudioControl.Instance.OpenSound ("thungno");
			// Only colliders on layers 8, 10, 11 and 13 are checked.
			Collider2D[] col = Physics2D.OverlapCircleAll (transform.position, 1, (1 << 13) | (1 << 11) | (1 << 10) | (1 << 8));
			if (col.Length > 0) {
				for (int i=0;i<col.Length;i++)
				{
					if(col[i].tag=="Player")
					{
						PlayerControl.Instance.hit(5f);
					}
					else if(col[i].tag=="enemy" || col[i].tag=="ghost")
					{
						col[i].GetComponent<EnemyControl>().hit(5,this.transform.position);
					}
				}
			}
		}
	}
}
