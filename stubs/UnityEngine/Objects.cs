// Stand-in for the Unity engine: objects, components, transforms and scripts with their messages,
// timers and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		[NonSerialized] internal bool destroyed;
		public string name {
			get { Component c = this as Component; return c != null ? c.gameObject.name : _name; }
			set { Component c = this as Component; if (c != null) c.gameObject.name = value; else _name = value; }
		}
		/// <summary>Done at the end of the frame.</summary>
		public static void Destroy (Object obj) { Engine.destroyQueue.Add (obj); }
		public static GameObject Instantiate (GameObject original) { return Engine.Clone (original); }
		public override string ToString () { return name; }
	}

	public class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component> ();
		/// <summary>
		/// Any tag string or layer number is accepted here; Unity rejects a tag not defined in its
		/// tag manager and a layer outside 0 to 31.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		bool _active = true;
		/// <summary>A RectTransform among the types takes the place of the Transform, as for UI objects.</summary>
		public GameObject (string name, params Type[] types)
		{
			this.name = name;
			// Only RectTransform is looked for among the types and the others are ignored, unlike
			// Unity, which adds a component of each listed type.
			Attach (Array.IndexOf (types, typeof(RectTransform)) >= 0 ? new RectTransform () : new Transform ());
			Engine.objects.Add (this);
		}
		public Transform transform { get { return (Transform)components [0]; } }
		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy {
			get { return _active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public void SetActive (bool value)
		{
			if (_active == value) return;
			bool was = activeInHierarchy;
			_active = value;
			if (was != activeInHierarchy) Engine.Activate (this, !was);
		}
		public T AddComponent<T> () where T : Component, new() { return (T)AddComponent (typeof(T)); }
		public Component AddComponent (Type componentType)
		{
			Component c = (Component)Activator.CreateInstance (componentType);
			Attach (c);
			return c;
		}
		internal void Attach (Component c)
		{
			c._go = this;
			components.Add (c);
		}
		public T GetComponent<T> () where T : class
		{
			foreach (Component c in components) {
				T t = c as T;
				if (t != null && !c.destroyed) return t;
			}
			return null;
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject _go;
		[NonSerialized] internal bool awoken;
		public GameObject gameObject { get { return _go; } }
		public Transform transform { get { return _go.transform; } }
		public string tag { get { return _go.tag; } set { _go.tag = value; } }
		public T GetComponent<T> () where T : class { return _go.GetComponent<T> (); }
		internal virtual void Send (string message, object arg = null) { }
	}

	public class Transform : Component
	{
		Vector3 _localPosition;
		Quaternion _localRotation = Quaternion.identity;
		Vector3 _localScale = Vector3.one;
		[NonSerialized] Transform _parent;
		[NonSerialized] internal List<Transform> children = new List<Transform> ();
		public Transform parent { get { return _parent; } }
		public void SetParent (Transform parent, bool worldPositionStays)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			if (_parent != null) _parent.children.Remove (this);
			_parent = parent;
			if (parent != null) parent.children.Add (this);
			// Only position and rotation are kept here; Unity's SetParent with worldPositionStays
			// also keeps the world scale.
			if (worldPositionStays) {
				position = p;
				rotation = r;
			}
		}
		public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
		public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
		public Vector3 position {
			get { return _parent == null ? _localPosition : _parent.TransformPoint (_localPosition); }
			set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint (value); }
		}
		public Quaternion rotation {
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { _localRotation = _parent == null ? value : Quaternion.Inverse (_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 localEulerAngles { get { return _localRotation.eulerAngles; } set { _localRotation = Quaternion.Euler (value); } }
		/// <summary>The scripts set it only in the xy plane, which turns the object about z.</summary>
		public Vector3 right {
			get { return rotation * Vector3.right; }
			// A z part of the value is ignored here, while Unity turns right toward the full
			// vector.
			set { rotation = Quaternion.Euler (0, 0, Mathf.Atan2 (value.y, value.x) * Mathf.Rad2Deg); }
		}
		/// <summary>Moves in local space: after a y turn of 180, Vector3.left walks right.</summary>
		public void Translate (Vector3 translation) { position += rotation * translation; }
		public Vector3 TransformPoint (Vector3 p)
		{
			Vector3 q = _localPosition + _localRotation * Vector3.Scale (_localScale, p);
			return _parent == null ? q : _parent.TransformPoint (q);
		}
		public Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 q = Quaternion.Inverse (_localRotation) * ((_parent == null ? p : _parent.InverseTransformPoint (p)) - _localPosition);
			return new Vector3 (Div (q.x, _localScale.x), Div (q.y, _localScale.y), Div (q.z, _localScale.z));
		}
		static float Div (float a, float b) { return b == 0 ? 0 : a / b; }
	}

	public class RectTransform : Transform { }

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) return;
				_enabled = value;
				if (awoken && gameObject.activeInHierarchy) Send (value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal double wakeAt;
		internal int frame;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool started;
		public void Invoke (string methodName, float time) { InvokeRepeating (methodName, time, -1); }
		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add (new Engine.Call { owner = this, method = methodName, at = Time.time + time, repeat = repeatRate });
		}
		public void CancelInvoke () { Engine.invokes.RemoveAll (c => c.owner == this); }
		public void CancelInvoke (string methodName) { Engine.invokes.RemoveAll (c => c.owner == this && c.method == methodName); }
		public Coroutine StartCoroutine (IEnumerator routine) { return Run (routine, null); }
		public Coroutine StartCoroutine (string methodName)
		{
			return Run ((IEnumerator)Engine.Method (GetType (), methodName).Invoke (this, null), methodName);
		}
		public void StopCoroutine (string methodName) { Engine.routines.ForEach (c => c.done |= c.owner == this && c.name == methodName); }
		public void StopCoroutine (Coroutine routine) { routine.done = true; }
		Coroutine Run (IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine, name = name };
			Engine.routines.Add (c);
			Engine.Resume (c);
			return c;
		}
		internal override void Send (string message, object arg = null)
		{
			System.Reflection.MethodInfo m = Engine.Method (GetType (), message);
			if (m == null) return;
			try {
				m.Invoke (this, m.GetParameters ().Length == 0 ? null : new[] { arg });
			} catch (System.Reflection.TargetInvocationException e) {
				// As in Unity, a script's exception is logged and the frame goes on.
				Console.Error.WriteLine (GetType ().Name + "." + message + ": " + e.InnerException);
			}
		}
	}

	public static class LayerMask
	{
		/// <summary>-1 for a name that the start's layer table does not hold.</summary>
		public static int NameToLayer (string layerName) { return Array.IndexOf (Engine.layers, layerName); }
	}
}
