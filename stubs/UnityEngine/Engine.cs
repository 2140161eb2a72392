// Stand-in for the Unity engine, not the engine itself: the objects, messages, coroutines and game time
// that the game's scripts use, run as the Unity player would run them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// as in Unity, a destroyed object equals null
		public static bool operator == (Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals (a, b);
		public static bool operator != (Object a, Object b) => !(a == b);
		public override bool Equals (object other) => other is Object o && this == o;
		public override int GetHashCode () => base.GetHashCode ();

		/// <summary>
		/// Only a GameObject is destroyed here, and at once. A component passed without delay is
		/// left in place, unlike Unity, which removes it, and Unity also puts off destruction to
		/// the end of the frame.
		/// </summary>
		public static void Destroy (Object obj, float t = 0)
		{
			if (t > 0) {
				Engine.Later (obj, t, () => Destroy (obj));
			} else if (obj is GameObject go) {
				go.destroyed = true;
				go.components.ForEach (c => c.destroyed = true);
				Engine.objects.Remove (go);
			}
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// This only sets the flag, whereas Unity also sends OnEnable or OnDisable to the object's
		/// scripts.
		/// </summary>
		public void SetActive (bool value) => activeSelf = value;

		/// <summary>
		/// The new component gets no Awake here, whereas Unity calls Awake on an added script at
		/// once when its object is active.
		/// </summary>
		public T AddComponent<T> () where T : Component, new ()
		{
			var component = new T { name = name, gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Transform : Component
	{
		public Transform parent;
		public Quaternion rotation;
		Vector3 localPosition;

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}
	}

	public class MonoBehaviour : Component
	{
		internal readonly List<Coroutine> coroutines = new ();

		public void StartCoroutine (string methodName) => Start (methodName, (IEnumerator)Engine.Call (this, methodName));

		public void StartCoroutine (IEnumerator routine) => Start (null, routine);

		void Start (string methodName, IEnumerator routine)
		{
			var coroutine = new Coroutine { name = methodName, routine = routine };
			coroutines.Add (coroutine);
			coroutine.Step ();
		}

		public void StopCoroutine (string methodName) => coroutines.FindAll (c => c.name == methodName).ForEach (c => c.done = true);

		public void StopAllCoroutines () => coroutines.ForEach (c => c.done = true);

		public void Invoke (string methodName, float time) => Engine.Later (this, time, () => Engine.Call (this, methodName));

		public void CancelInvoke () => Engine.Cancel (this);
	}

	class Coroutine
	{
		public string name;
		public IEnumerator routine;
		public double wake;
		public bool done;

		// runs to the next yield: null waits a frame, WaitForSeconds waits game time
		public void Step ()
		{
			if (done || Time.now + 1e-6 < wake)
				return;
			if (!routine.MoveNext ())
				done = true;
			else
				wake = routine.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
		internal static double now;
	}

	// The player loop: loads the scenes that the host registers, sends messages by name and runs the frames.
	public static class Engine
	{
		public const float frame = 0.02f;
		public static readonly List<GameObject> objects = new ();
		public static readonly Dictionary<int, Action> scenes = new ();
		public static bool quit;
		static readonly List<(Object owner, double at, Action action)> timers = new ();

		internal static object Call (Object target, string method, params object[] args) =>
			target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (target, args);

		internal static void Later (Object owner, float seconds, Action action) => timers.Add ((owner, Time.now + seconds, action));

		internal static void Cancel (Object owner) => timers.RemoveAll (t => t.owner == owner);

		static MonoBehaviour[] Behaviours (Func<GameObject, bool> which) => objects.Where (which).SelectMany (o => o.components).OfType<MonoBehaviour> ().ToArray ();

		public static void Send (GameObject target, string message, object argument = null)
		{
			foreach (var behaviour in target.components.OfType<MonoBehaviour> ().ToArray ())
				Call (behaviour, message, argument == null ? [] : [argument]);
		}

		public static void Load (int index)
		{
			objects.ToList ().ForEach (o => Object.Destroy (o));
			scenes [index] ();
			var loaded = objects.ToArray ();
			foreach (var o in loaded)
				Send (o, "Awake");
			foreach (var o in loaded)
				Send (o, "Start");
		}

		public static void Frame ()
		{
			Time.deltaTime = frame * Time.timeScale;
			Time.now += Time.deltaTime;
			foreach (var behaviour in Behaviours (o => o.activeInHierarchy))
				if (!behaviour.destroyed)
					Call (behaviour, "Update");
			// Coroutines step on every object, even one that is off, whereas Unity stops an
			// object's coroutines when it is deactivated.
			foreach (var behaviour in Behaviours (o => true)) {
				foreach (var coroutine in behaviour.coroutines.ToArray ())
					if (!behaviour.destroyed)
						coroutine.Step ();
				behaviour.coroutines.RemoveAll (c => c.done);
			}
			foreach (var timer in timers.Where (t => t.at <= Time.now + 1e-6).ToArray ()) {
				timers.Remove (timer);
				if (!timer.owner.destroyed)
					timer.action ();
			}
		}
	}
}
