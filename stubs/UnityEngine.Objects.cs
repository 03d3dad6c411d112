// Stand-in for the Unity engine (UnityEngine): objects, components, instantiation and destruction.
// A plain host with no drawing: only what the game's scripts call, plus what a host needs to drive them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);
		public override bool Equals(object other) => other == null ? this == null : other is Object o && this == o;
		public override int GetHashCode() => base.GetHashCode();

		internal Object Copy() => (Object)MemberwiseClone();

		/// <summary>Copies a GameObject with its children and components; references inside the copy point at the copies.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			// Only a GameObject can be copied: a component fails the cast, while Unity copies its
			// object and returns the copied component. The rotation argument is ignored, unlike
			// Unity.
			GameObject copy = CopyTree((GameObject)original, null, map);
			foreach (var c in map.Values.OfType<Component>())
				Remap(c, map);
			copy.transform.position = position;
			foreach (var go in map.Values.OfType<GameObject>())
				Engine.Awake(go);
			return copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
			copy.components.Clear();
			map[source] = copy;
			foreach (var c in source.components)
			{
				var cc = (Component)c.Copy();
				cc.gameObject = copy;
				cc.awoken = cc.started = false;
				copy.components.Add(cc);
				map[c] = cc;
			}
			copy.transform = (Transform)map[source.transform];
			copy.transform.children = new List<Transform>();
			copy.transform.parentTransform = parent;
			parent?.children.Add(copy.transform);
			foreach (var child in source.transform.children)
				CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			if (c is Transform)
				return;
			if (!fieldCache.TryGetValue(c.GetType(), out var fields))
			{
				var list = new List<FieldInfo>();
				for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
					list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
				fieldCache[c.GetType()] = fields = list.ToArray();
			}
			foreach (var f in fields)
			{
				object v = f.GetValue(c);
				if (v is Object o && map.TryGetValue(o, out var copy))
					f.SetValue(c, copy);
				else if (v is IList list && v.GetType().IsGenericType)
				{
					var copied = (IList)Activator.CreateInstance(v.GetType());
					foreach (var e in list)
						copied.Add(e is Object eo && map.TryGetValue(eo, out var ec) ? ec : e);
					f.SetValue(c, copied);
				}
			}
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			Engine.toDestroy.Add(obj);
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public bool active = true;
		internal List<Component> components = new List<Component>();
		public Transform transform { get; internal set; }

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public Rigidbody rigidbody => (Rigidbody)GetComponent(typeof(Rigidbody));

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
		public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (var child in transform.children)
				child.gameObject.SetActiveRecursively(state);
		}

		/// <summary>Calls the named method on every script of this object; one that returns IEnumerator runs as a coroutine.</summary>
		public void SendMessage(string methodName)
		{
			// A name that no script has does nothing, unlike Unity, whose default SendMessage logs
			// an error when nothing receives it.
			foreach (var c in components.ToArray())
				if (Engine.Call(c, methodName) is IEnumerator routine)
					((MonoBehaviour)c).StartCoroutine(routine);
		}

		static IEnumerable<GameObject> Live => Engine.objects.Where(o => o.active && !o.destroyed);
		public static GameObject Find(string name) => Live.FirstOrDefault(o => o.name == name);
		public static GameObject FindWithTag(string tag) => Live.FirstOrDefault(o => o.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Live.Where(o => o.tag == tag).ToArray();
	}

	public class Component : Object
	{
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public Rigidbody rigidbody => gameObject.rigidbody;
		public AudioSource audio => (AudioSource)GetComponent(typeof(AudioSource));
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the first step at once; the rest is resumed by the frame loop.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this, routine = routine };
			if (co.Step())
				Engine.coroutines.Add(co);
			return co;
		}
	}

	/// <summary>Enumerates its children, as in Unity.</summary>
	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			// Positions add up the parents' positions only, unlike Unity, which also applies the
			// parents' rotation and scale.
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 p = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
			}
		}

		public void Rotate(Vector3 angles) => eulerAngles = eulerAngles + angles;
		public IEnumerator GetEnumerator() => children.GetEnumerator();
	}
}
