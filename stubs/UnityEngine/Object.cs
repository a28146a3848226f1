// Stand-in for the Unity engine: objects, game objects and components. Host runs them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object counts as null, as in the engine.
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static GameObject Instantiate(GameObject original) { return Host.Clone(original); }
		public static void Destroy(Object obj) { Host.doomed.Add(obj); }
		public static void DestroyImmediate(Object obj) { Host.Remove(obj); }
		public static void DontDestroyOnLoad(Object target) { ((target as Component)?.gameObject ?? (GameObject)target).kept = true; }

		/// <summary>
		/// Only components are searched, so FindObjectsOfType&lt;GameObject&gt;() finds nothing
		/// here, unlike Unity, which returns the active game objects.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object {
			var found = new List<T>();
			foreach (var go in Host.objects)
				if (go.activeSelf)
					foreach (var c in go.components)
						if (c is T t && !c.destroyed) found.Add(t);
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool kept, prefab;

		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name) {
			this.name = name;
			Host.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }

		internal Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (activeSelf && Host.Live(this)) Host.Wake(c);
			return c;
		}

		public T GetComponent<T>() {
			foreach (var c in components)
				if (c is T t && !c.destroyed) return t;
			return default;
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		public void SetActive(bool value) {
			if (activeSelf == value) return;
			activeSelf = value;
			if (!Host.Live(this)) return;
			if (value) {
				Host.Wake(this);
			} else {
				Host.Disable(this);
			}
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return Host.objects.Find(go => go.activeSelf && go.tag == tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public bool CompareTag(string tag) { return gameObject.tag == tag; }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		/// <summary>
		/// Returns no Coroutine handle, unlike Unity, and StopCoroutine does not exist here; the
		/// first step runs at once, as in Unity.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { Host.Resume(new Host.Routine { owner = this, steps = routine }); }
	}

	public class Transform : Component {
		public Vector3 position { get; set; }
		// No parents here, so the local position is the position.
		public Vector3 localPosition { get { return position; } set { position = value; } }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
	}
}
