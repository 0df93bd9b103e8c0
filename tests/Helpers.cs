using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Builds through the start's Level and reads the world the engine stand-in runs.</summary>
static class W
{
	public static Level Lv (int n = 1)
	{
		Level l = Level.Build (n);
		Engine.Step (Level.Frame);
		return l;
	}
	/// <summary>Level 1 with its enemies and boss taken out but those named, for a test of one part alone.</summary>
	public static Level Alone (params string[] keep)
	{
		Level l = Lv ();
		l.enemies.Where (e => !keep.Contains (e.name)).ToList ().ForEach (e => UnityEngine.Object.Destroy (e.gameObject));
		Engine.Step (Level.Frame);
		return l;
	}
	public static GameObject Obj (string name) { return Level.Obj (name, 0, 0); }
	public static List<GameObject> Clones (string prefab) { return Engine.objects.Where (g => g.name == prefab + "(Clone)").ToList (); }
	public static List<GameObject> Live (string prefab) { return Clones (prefab).Where (g => g.activeSelf).ToList (); }
	public static AudioSource Sound (Level l, string name) { return l.audio._sounds.First (s => s.name == name); }
	public static EnemyControl Enemy<T> (Level l) where T : class { return l.enemies.First (e => e.GetComponent<T> () != null); }
	public static Transform Spawn (Level l, string prefab, Vector3 at)
	{
		Transform t = l.pool.Spawn (prefab);
		t.position = at;
		return t;
	}
	/// <summary>What Debug.Log writes while the action runs.</summary>
	public static string Log (Action action)
	{
		TextWriter was = Console.Out;
		StringWriter w = new StringWriter ();
		Console.SetOut (w);
		try {
			action ();
		} finally {
			Console.SetOut (was);
		}
		return w.ToString ();
	}
}
