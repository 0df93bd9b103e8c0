// Stand-in for the Unity engine: 2D bodies and colliders. Bodies move by velocity and gravity;
// contacts send their messages; there is no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;
		public Vector2 position {
			get { return transform.position; }
			set { transform.position = new Vector3 (value.x, value.y, transform.position.z); }
		}
	}

	public abstract class Collider2D : Behaviour
	{
		static int _count;
		[NonSerialized] internal int id = ++_count;
		public bool isTrigger;
		internal Vector2 center { get { return transform.position; } }
		internal abstract Vector2 half { get; }
		internal abstract bool OverlapsCircle (Vector2 p, float r);
		internal abstract bool HitsSegment (Vector2 a, Vector2 b);
		internal bool Overlaps (Collider2D o)
		{
			CircleCollider2D c = o as CircleCollider2D;
			if (c != null) return OverlapsCircle (c.center, c.radius);
			if (this is CircleCollider2D) return o.Overlaps (this);
			Vector2 d = center - o.center;
			return Math.Abs (d.x) <= half.x + o.half.x && Math.Abs (d.y) <= half.y + o.half.y;
		}
	}

	/// <summary>An axis-aligned box of the given size around the object.</summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1, 1);
		/// <summary>
		/// The box ignores the object's rotation, scale and any offset; Unity's box turns and
		/// scales with its transform.
		/// </summary>
		internal override Vector2 half { get { return size * 0.5f; } }
		internal override bool OverlapsCircle (Vector2 p, float r)
		{
			Vector2 c = center, h = half;
			Vector2 q = new Vector2 (Mathf.Clamp (p.x, c.x - h.x, c.x + h.x), Mathf.Clamp (p.y, c.y - h.y, c.y + h.y));
			return (p - q).magnitude <= r;
		}
		internal override bool HitsSegment (Vector2 a, Vector2 b)
		{
			float t0 = 0, t1 = 1;
			float[] from = { a.x, a.y }, d = { b.x - a.x, b.y - a.y }, lo = { center.x - half.x, center.y - half.y }, hi = { center.x + half.x, center.y + half.y };
			for (int i = 0; i < 2; i++) {
				if (Math.Abs (d [i]) < 1e-6f) {
					if (from [i] < lo [i] || from [i] > hi [i]) return false;
					continue;
				}
				float ta = (lo [i] - from [i]) / d [i], tb = (hi [i] - from [i]) / d [i];
				t0 = Math.Max (t0, Math.Min (ta, tb));
				t1 = Math.Min (t1, Math.Max (ta, tb));
				if (t0 > t1) return false;
			}
			return true;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override Vector2 half { get { return new Vector2 (radius, radius); } }
		internal override bool OverlapsCircle (Vector2 p, float r) { return (p - center).magnitude <= r + radius; }
		internal override bool HitsSegment (Vector2 a, Vector2 b)
		{
			Vector2 d = b - a, c = center - a;
			float dd = d.x * d.x + d.y * d.y;
			float t = dd == 0 ? 0 : Mathf.Clamp ((c.x * d.x + c.y * d.y) / dd, 0, 1);
			return (a + d * t - center).magnitude <= radius;
		}
	}

	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
	}

	public static class Physics2D
	{
		internal static Dictionary<long, Collider2D[]> contacts = new Dictionary<long, Collider2D[]> ();

		static IEnumerable<Collider2D> Colliders (int layerMask = -1)
		{
			return Engine.Components<Collider2D> ().Where (c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0);
		}
		public static Collider2D OverlapCircle (Vector2 point, float radius, int layerMask)
		{
			return OverlapCircleAll (point, radius, layerMask).FirstOrDefault ();
		}
		public static Collider2D[] OverlapCircleAll (Vector2 point, float radius, int layerMask)
		{
			return Colliders (layerMask).Where (c => c.OverlapsCircle (point, radius)).ToArray ();
		}
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			Vector2 end = origin + direction * (distance / direction.magnitude);
			// Takes the first collider in enumeration order that the segment touches, not the
			// nearest as Unity does, and fills in no point, normal or distance.
			return new RaycastHit2D { collider = Colliders (layerMask).FirstOrDefault (c => c.HitsSegment (origin, end)) };
		}

		/// <summary>Moves the bodies, then sends the messages of the contacts that began or ended.</summary>
		internal static void Step (float dt)
		{
			foreach (Rigidbody2D b in Engine.Components<Rigidbody2D> ()) {
				b.velocity += new Vector2 (0, -9.81f * b.gravityScale * dt);
				b.position += b.velocity * dt;
			}
			// Pairs are tested here regardless of bodies or the layer collision matrix; Unity
			// sends contact messages only when at least one side has a Rigidbody2D, and it also
			// sends stay messages and OnCollisionExit2D, which this step never sends.
			List<Collider2D> cols = Colliders ().OrderBy (c => c.center.x - c.half.x).ToList ();
			Dictionary<long, Collider2D[]> now = new Dictionary<long, Collider2D[]> ();
			for (int i = 0; i < cols.Count; i++) {
				float right = cols [i].center.x + cols [i].half.x;
				for (int j = i + 1; j < cols.Count && cols [j].center.x - cols [j].half.x <= right; j++) {
					if (!cols [i].Overlaps (cols [j])) continue;
					Collider2D a = cols [i].id < cols [j].id ? cols [i] : cols [j], b = a == cols [i] ? cols [j] : cols [i];
					now [((long)a.id << 32) | (uint)b.id] = new[] { a, b };
				}
			}
			foreach (KeyValuePair<long, Collider2D[]> p in contacts) {
				Collider2D a = p.Value [0], b = p.Value [1];
				if (now.ContainsKey (p.Key) || !(a.isTrigger || b.isTrigger) || !Live (a) || !Live (b)) continue;
				Engine.Send (a.gameObject, "OnTriggerExit2D", b);
				Engine.Send (b.gameObject, "OnTriggerExit2D", a);
			}
			Dictionary<long, Collider2D[]> before = contacts;
			contacts = now;
			foreach (KeyValuePair<long, Collider2D[]> p in now) {
				if (before.ContainsKey (p.Key)) continue;
				Collider2D a = p.Value [0], b = p.Value [1];
				if (a.isTrigger || b.isTrigger) {
					Engine.Send (a.gameObject, "OnTriggerEnter2D", b);
					Engine.Send (b.gameObject, "OnTriggerEnter2D", a);
				} else {
					Engine.Send (a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
					Engine.Send (b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
				}
			}
		}
		static bool Live (Collider2D c) { return c.enabled && !c.destroyed && c.gameObject.activeInHierarchy; }
	}
}
