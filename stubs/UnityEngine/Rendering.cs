// Stand-in for the Unity engine: renderers, sprites, the camera, the Animator with its clips and
// events, and AudioSource. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Sprite : Object
	{
		public Sprite (string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		[NonSerialized] internal bool visible;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Camera : Behaviour
	{
		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main {
			get { return Engine.Components<Camera> ().FirstOrDefault (c => c.enabled && c.tag == "MainCamera"); }
		}
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	/// <summary>Plays the clips that the start gives each state; as a state plays, each of its
	/// events calls that method on the object's scripts, as Unity's animation events do.</summary>
	public class Animator : Behaviour
	{
		class Clip
		{
			internal float length;
			internal bool loop;
			internal (float time, string method)[] events;
		}
		Dictionary<string, Clip> _clips = new Dictionary<string, Clip> ();
		public float speed = 1;
		[NonSerialized] string _state;
		[NonSerialized] float _time;
		[NonSerialized] int _plays;

		/// <summary>Defines a state's clip; each event's time lies after 0 and up to the length.</summary>
		public void AddClip (string state, float length, bool loop, params (float time, string method)[] events)
		{
			_clips [state] = new Clip { length = length, loop = loop, events = events.OrderBy (e => e.time).ToArray () };
		}
		public string state { get { return _state; } }
		/// <summary>Goes on where it is when the state already plays.</summary>
		public void Play (string stateName)
		{
			if (_state != stateName) Play (stateName, 0, 0);
		}
		public void Play (string stateName, int layer, float normalizedTime)
		{
			_state = stateName;
			_time = _clips.ContainsKey (stateName) ? normalizedTime * _clips [stateName].length : 0;
			_plays++;
		}
		internal void Tick (float dt)
		{
			Clip clip;
			if (_state == null || !_clips.TryGetValue (_state, out clip) || clip.length <= 0) return;
			float t0 = _time, t1 = _time + dt * speed;
			int plays = _plays;
			while (true) {
				foreach ((float time, string method) e in clip.events) {
					if (e.time <= t0 || e.time > Math.Min (t1, clip.length)) continue;
					Engine.Send (gameObject, e.method);
					if (plays != _plays || destroyed || !gameObject.activeInHierarchy) return;
				}
				if (t1 <= clip.length || !clip.loop) {
					_time = Math.Min (t1, clip.length);
					return;
				}
				t0 = 0;
				t1 -= clip.length;
			}
		}
	}
}
