// Stand-in for the Unity engine: objects, components and behaviours of the loaded scene, with
// Instantiate (a deep copy of the object's serialized fields) and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal virtual bool Alive { get { return !destroyed; } }

		/// <summary>False when null or destroyed, as in the engine.</summary>
		public static implicit operator bool(Object o) { return o != null && o.Alive; }

		public static T Instantiate<T>(T original) where T : Object
		{
			var go = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<Object, Object>();
			var clone = Copy(go, null, map);
			clone.name = go.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			if (clone.activeSelf) clone.Enable();
			return (T)map[original];
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var clone = Instantiate(original);
			var t = (clone as GameObject ?? (clone as Component).gameObject).transform;
			t.position = position;
			t.rotation = rotation;
			return clone;
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.activeSelf };
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.position = source.transform.position;
			go.transform.rotation = source.transform.rotation;
			go.transform.localScale = source.transform.localScale;
			go.transform.parent = parent;
			foreach (var c in source.components.Where(c => !(c is Transform)))
			{
				var copy = (Component)Activator.CreateInstance(c.GetType());
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (var child in source.transform.children.ToList()) Copy(child.gameObject, go.transform, map);
			return go;
		}

		// Copies what the engine serializes: public or [SerializeField] fields, and the engine parts' state.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Fields of other reference types, such as a List or a plain class, are not
					// copied here and keep what the clone's constructor made; Unity copies
					// serializable lists and [Serializable] class fields into the clone.
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null && t.Assembly != typeof(Object).Assembly) continue;
					var v = f.GetValue(from);
					if (v is Array a)
					{
						var copy = (Array)a.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is Object o && map.ContainsKey(o)) copy.SetValue(map[o], i);
						f.SetValue(to, copy);
					}
					else if (v is Object o)
						f.SetValue(to, map.TryGetValue(o, out var mine) ? mine : o);
					else if (v == null || v is string || v.GetType().IsValueType)
						f.SetValue(to, v);
				}
		}

		public static void Destroy(Object obj) { Engine.Destroy(obj, float.NegativeInfinity); }
		public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.objects.Where(g => g.Live).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true, prefab;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>Active and in the loaded scene: what the engine updates and finds.</summary>
		internal bool Live { get { return InScene && activeInHierarchy; } }

		internal bool InScene
		{
			get
			{
				var t = transform;
				while (t.parent != null) t = t.parent;
				return !destroyed && !t.gameObject.prefab;
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// The component is added without Awake or OnEnable being called here; Unity runs
			// Awake, and OnEnable on an active object, inside AddComponent.
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		/// <summary>
		/// Inactive children are searched too; Unity's GetComponentInChildren() skips inactive
		/// objects by default.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			var mine = GetComponent<T>();
			if (mine != null) return mine;
			foreach (var child in transform.children)
			{
				var found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parent)
			{
				var found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public bool CompareTag(string t) { return tag == t; }

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			// No OnDisable is sent to the behaviours; Unity calls it on each enabled behaviour
			// that goes inactive.
			if (was && !activeInHierarchy)
				foreach (var c in Engine.routines.Where(c => !c.owner.gameObject.activeInHierarchy)) c.done = true;
			if (!was && activeInHierarchy && InScene) Enable();
		}

		// OnEnable for every behaviour that is active from this object down.
		internal void Enable()
		{
			// OnEnable goes to each behaviour whether or not its enabled flag is set; Unity skips
			// disabled behaviours.
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, "OnEnable");
			foreach (var child in transform.children.ToList())
				if (child.gameObject.activeSelf) child.gameObject.Enable();
		}

		/// <summary>Calls the method on every behaviour of the object; an inactive object gets none.</summary>
		public void SendMessage(string methodName, object value)
		{
			if (!activeInHierarchy) return;
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, methodName, value);
		}

		internal void Remove()
		{
			foreach (var child in transform.children.ToList()) child.gameObject.Remove();
			destroyed = true;
			transform.parent = null;
			Engine.objects.Remove(this);
		}

		public static GameObject Find(string name)
		{
			// Only exact names match; Unity also takes a path with slashes through the hierarchy.
			return Engine.objects.FirstOrDefault(g => g.name == name && g.Live);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault(g => g.tag == tag && g.Live);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool started;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal override bool Alive { get { return gameObject != null && gameObject.Alive; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public bool CompareTag(string t) { return gameObject.CompareTag(t); }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
	}

	public class Transform : Component
	{
		Vector3 worldPosition;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		/// <summary>
		/// Rotation and scale are plain fields that neither turn nor rescale the children or feed
		/// into their positions, unlike Unity.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		/// <summary>The world position; setting it moves the children along.</summary>
		public Vector3 position
		{
			get { return worldPosition; }
			set { Move(value - worldPosition); }
		}

		void Move(Vector3 by)
		{
			worldPosition += by;
			foreach (var child in children) child.Move(by);
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { routine = routine, owner = this };
			c.Step();
			if (!c.done) Engine.routines.Add(c);
			return c;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));
		}

		public void StopAllCoroutines()
		{
			foreach (var c in Engine.routines.Where(c => c.owner == this)) c.done = true;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}
}
