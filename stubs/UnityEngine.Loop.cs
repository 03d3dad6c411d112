// Stand-in for the Unity engine (UnityEngine): the frame loop, coroutines, time, plain physics and
// input. The host builds a scene, sets the input for a frame and calls Engine.Step once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Object> toDestroy = new List<Object>();
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		/// <summary>Empties the scene and starts time again from zero.</summary>
		public static void Clear()
		{
			objects.Clear();
			coroutines.Clear();
			toDestroy.Clear();
			contacts.Clear();
			Time.frameCount = 0;
			Time.now = 0;
			Time.timeScale = 1;
			Input.Clear();
			Handheld.movie = null;
			Application.levelToLoad = null;
		}

		/// <summary>Takes an object and its children out of the scene, to be used as a prefab.</summary>
		public static GameObject Prefab(GameObject go)
		{
			objects.Remove(go);
			foreach (var child in go.transform.children)
				Prefab(child.gameObject);
			return go;
		}

		/// <summary>Runs one frame of deltaTime seconds of real time.</summary>
		public static void Step(float deltaTime)
		{
			Time.frameCount++;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.now += Time.deltaTime;

			foreach (var go in Active())
				Awake(go);
			foreach (var go in Active())
				foreach (var c in go.components.ToArray())
					if (!c.started && Enabled(c) && go.active)
					{
						c.started = true;
						if (Call(c, "Start") is IEnumerator routine)
							((MonoBehaviour)c).StartCoroutine(routine);
					}
			if (Input.mouseDownOn != null && Input.mouseDownOn.active)
				Input.mouseDownOn.SendMessage("OnMouseDown");

			// FixedUpdate runs once a frame with the frame's deltaTime, unlike Unity, which calls
			// it on its own fixed timestep, zero or more times a frame.
			Run("FixedUpdate");
			// Bodies move by velocity alone, with no gravity or collision response, unlike a Unity
			// Rigidbody, which falls under gravity by default.
			foreach (var go in Active())
				if (go.rigidbody != null)
					go.transform.position = go.transform.position + go.rigidbody.velocity * Time.deltaTime;
			Triggers();

			Run("Update");
			foreach (var co in coroutines.ToArray())
				if (co.owner.destroyed)
					coroutines.Remove(co);
				else if (co.frame < Time.frameCount && co.waitUntil <= Time.now && !co.Step())
					coroutines.Remove(co);

			foreach (var obj in toDestroy.ToArray())
				Remove(obj);
			toDestroy.Clear();
			Input.Clear();
		}

		static GameObject[] Active() => objects.Where(o => o.active).ToArray();
		static bool Enabled(Component c) => !(c is Behaviour b) || b.enabled;

		internal static void Awake(GameObject go)
		{
			if (go.active)
				foreach (var c in go.components.ToArray())
					if (!c.awoken)
					{
						c.awoken = true;
						Call(c, "Awake");
					}
		}

		static void Run(string method)
		{
			foreach (var go in Active())
				foreach (var c in go.components.ToArray())
					if (go.active && c.started && Enabled(c))
						Call(c, method);
		}

		/// <summary>Calls a script's method by name, as Unity's messages do; null when it has none.</summary>
		internal static object Call(Component c, string name, params object[] args)
		{
			var key = (c.GetType(), name, args.Length);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
			try
			{
				return m?.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		static void Remove(Object obj)
		{
			obj.destroyed = true;
			if (obj is Component c)
				c.gameObject.components.Remove(c);
			else if (obj is GameObject go)
			{
				objects.Remove(go);
				foreach (var comp in go.components)
					comp.destroyed = true;
				foreach (var child in go.transform.children)
					Remove(child.gameObject);
			}
		}

		/// <summary>Sends OnTriggerEnter and OnTriggerExit when a trigger box starts or stops overlapping another box.</summary>
		static void Triggers()
		{
			var colliders = Active().SelectMany(o => o.components.OfType<BoxCollider>()).ToArray();
			contacts.RemoveWhere(p => !colliders.Contains(p.Item1) || !colliders.Contains(p.Item2));
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
				{
					BoxCollider a = colliders[i], b = colliders[j];
					if (!(a.isTrigger || b.isTrigger) || (a.rigidbody == null && b.rigidbody == null))
						continue;
					bool touching = a.Overlaps(b);
					if (touching == contacts.Contains((a, b)))
						continue;
					string message = touching ? "OnTriggerEnter" : "OnTriggerExit";
					if (touching)
						contacts.Add((a, b));
					else
						contacts.Remove((a, b));
					foreach (var c in a.gameObject.components.ToArray())
						Call(c, message, b);
					foreach (var c in b.gameObject.components.ToArray())
						Call(c, message, a);
				}
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal double waitUntil;

		/// <summary>Runs to the next yield; false once the routine has ended.</summary>
		internal bool Step()
		{
			if (!routine.MoveNext())
				return false;
			frame = Time.frameCount;
			waitUntil = routine.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Time
	{
		internal static double now;
		public static float time => (float)now;
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		public static int frameCount { get; internal set; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal bool Overlaps(BoxCollider o)
		{
			Vector3 d = transform.position + center - (o.transform.position + o.center);
			// The boxes ignore rotation and scale, unlike Unity, where a collider's bounds follow
			// its transform's rotation and scale.
			return Math.Abs(d.x) * 2 < size.x + o.size.x && Math.Abs(d.y) * 2 < size.y + o.size.y && Math.Abs(d.z) * 2 < size.z + o.size.z;
		}
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	/// <summary>
	/// Only A and D exist here, unlike Unity's full list of keys.
	/// </summary>
	public enum KeyCode { None, A, D }

	/// <summary>The host sets the input of the next frame; it is cleared after that frame.</summary>
	public static class Input
	{
		public static List<KeyCode> keysDown = new List<KeyCode>();
		public static bool mouseButtonUp;
		public static GameObject mouseDownOn;
		public static Touch[] touches = new Touch[0];

		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		/// <summary>
		/// Only button 0 can report a release, unlike Unity, which also reads buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseButtonUp;
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];

		internal static void Clear()
		{
			keysDown.Clear();
			mouseButtonUp = false;
			mouseDownOn = null;
			touches = new Touch[0];
		}
	}
}
