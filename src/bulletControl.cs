using UnityEngine;

/// <summary>
/// The player bullet's damage, passed to EnemyControl.hit by the bullet scripts.
/// </summary>
public class bulletControl : MonoBehaviour {

	public float _dame;
}
