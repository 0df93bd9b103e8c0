// Replaces the PathologicalGames PoolManager plug-in: named pools that spawn copies of their
// prefabs and take them back for reuse.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool> ();
	}

	public class SpawnPool
	{
		Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject> ();
		Dictionary<Transform, string> _spawned = new Dictionary<Transform, string> ();
		List<Transform> _despawned = new List<Transform> ();

		/// <summary>Makes the pool and lists it in PoolManager.Pools under its name.</summary>
		public SpawnPool (string poolName) { PoolManager.Pools [poolName] = this; }

		/// <summary>Gives the pool a prefab, spawned under the prefab's name.</summary>
		public void AddPrefab (GameObject prefab) { _prefabs [prefab.name] = prefab; }

		/// <summary>An active instance of the named prefab: a despawned one again, or a new copy.</summary>
		public Transform Spawn (string prefabName)
		{
			Transform t = _despawned.Find (d => _spawned [d] == prefabName && !d.gameObject.activeSelf);
			if (t != null) {
				_despawned.Remove (t);
			} else {
				t = Object.Instantiate (_prefabs [prefabName]).transform;
				_spawned [t] = prefabName;
			}
			t.gameObject.SetActive (true);
			return t;
		}

		/// <summary>Deactivates the instance and keeps it for the next Spawn of its prefab.</summary>
		public void Despawn (Transform instance)
		{
			instance.gameObject.SetActive (false);
			if (!_despawned.Contains (instance)) _despawned.Add (instance);
		}
	}
}
