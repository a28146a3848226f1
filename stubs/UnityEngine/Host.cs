// Stand-in for the Unity engine: what the editor and the player loop do, as one static class.
// Scenes are builds in code, the inspector is Set, the keyboard is Press and Release, and Step runs one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public static class Host {
		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static string activeScene = "";
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Routine> routines = new List<Routine>();
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
		static string pending;
		static int frame, quiet;

		public static void Reset() {
			foreach (var go in objects.ToArray()) Remove(go);
			scenes.Clear();
			doomed.Clear();
			routines.Clear();
			contacts.Clear();
			activeScene = "";
			pending = null;
			frame = quiet = 0;
			Input.Clear();
			SceneManager.Clear();
		}

		public static void AddScene(string name, Action build) { scenes[name] = build; }

		// An asset: in no scene, its scripts never run, kept across loads.
		public static GameObject Prefab(string name, string tag) {
			var go = new GameObject(name) { tag = tag };
			objects.Remove(go);
			go.prefab = true;
			return go;
		}

		// The inspector: sets a serialized field by its name.
		public static void Set(Object target, string field, object value) {
			var f = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f == null) throw new MissingFieldException(target.GetType().Name, field);
			f.SetValue(target, value);
		}

		public static void Press(string key) { Input.Press(key); }
		public static void Release(string key) { Input.Release(key); }

		public static void Run(float seconds) {
			for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--) Step();
		}

		/// <summary>
		/// FixedUpdate and the physics run exactly once per step with the fixed 0.02 s delta; Unity
		/// runs fixed steps on their own clock, zero or several times per frame.
		/// </summary>
		public static void Step() {
			if (pending != null) Load();
			foreach (var mb in Object.FindObjectsOfType<MonoBehaviour>()) {
				if (!mb.started) {
					mb.started = true;
					Send(mb, "Start");
				}
			}
			Call("FixedUpdate");
			Physics();
			Call("Update");
			foreach (var r in routines.ToArray())
				if (r.frame <= frame && routines.Contains(r)) Resume(r);
			Call("LateUpdate");
			foreach (var obj in doomed.ToArray()) Remove(obj);
			doomed.Clear();
			frame++;
			Input.NextFrame();
		}

		internal static void LoadScene(string name) {
			if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' has no build in this program");
			pending = name;
		}

		static void Load() {
			foreach (var go in objects.ToArray())
				if (!go.kept) Remove(go);
			activeScene = pending;
			pending = null;
			int first = objects.Count;
			quiet++;
			scenes[activeScene]();
			quiet--;
			foreach (var go in objects.GetRange(first, objects.Count - first))
				if (go.activeSelf && !go.destroyed) Wake(go);
			SceneManager.Loaded(activeScene);
		}

		internal static GameObject Clone(GameObject original) {
			quiet++;
			var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
			copy.SetActive(original.activeSelf);
			// Every instance field is copied, private and non-serialized ones too, whereas Unity's
			// Instantiate copies only serialized fields.
			foreach (var c in original.components) {
				var to = c is Transform ? copy.transform : copy.AddComponent(c.GetType());
				// Field by field, leaving out what the engine keeps on each component.
				for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(to, f.GetValue(c));
			}
			quiet--;
			if (copy.activeSelf && Live(copy)) Wake(copy);
			return copy;
		}

		internal static bool Live(GameObject go) { return quiet == 0 && !go.prefab && !go.destroyed; }

		internal static void Wake(GameObject go) {
			foreach (var c in go.components.ToArray()) Wake(c);
		}

		internal static void Wake(Component c) {
			if (!(c is MonoBehaviour mb) || mb.destroyed) return;
			if (!mb.awoken) {
				mb.awoken = true;
				Send(mb, "Awake");
			}
			Send(mb, "OnEnable");
		}

		internal static void Disable(GameObject go) {
			routines.RemoveAll(r => ReferenceEquals(r.owner.gameObject, go));
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDisable");
		}

		internal static void Remove(Object obj) {
			if (obj.destroyed) return;
			if (obj is GameObject go) {
				if (go.activeSelf && objects.Contains(go)) Disable(go);
				objects.Remove(go);
				foreach (var c in go.components) c.destroyed = true;
			} else {
				var c = (Component)obj;
				c.gameObject.components.Remove(c);
				routines.RemoveAll(r => ReferenceEquals(r.owner, c));
			}
			obj.destroyed = true;
		}

		internal static void Resume(Routine r) {
			routines.Remove(r);
			if (r.owner.destroyed || !r.steps.MoveNext()) return;
			var wait = r.steps.Current as WaitForSeconds;
			r.frame = frame + (wait == null ? 1 : Math.Max(1, (int)Math.Round(wait.seconds / Time.deltaTime)));
			routines.Add(r);
		}

		// Plain 2D physics: gravity and velocity move each body, then contacts are found and sent.
		static void Physics() {
			var colliders = new List<Collider2D>();
			var onBody = new List<bool>();
			foreach (var go in objects) {
				if (!go.activeSelf) continue;
				var body = go.GetComponent<Rigidbody2D>();
				if (body != null) {
					body.velocity = new Vector2(body.velocity.x, body.velocity.y - 9.81f * body.gravityScale * Time.deltaTime);
					go.transform.position += new Vector3(body.velocity.x, body.velocity.y, 0) * Time.deltaTime;
				}
				foreach (var c in go.components) {
					if (c is Collider2D col) {
						colliders.Add(col);
						onBody.Add(body != null);
					}
				}
			}
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					if (!onBody[i] && !onBody[j]) continue;
					// Solid pairs are separated only when one falls onto the other from above;
					// Unity also pushes apart bodies that meet side on or from below.
					if (!a.isTrigger && !b.isTrigger && !Land(a, b)) Land(b, a);
					if (Touch(a, b)) now.Add((a, b));
				}
			}
			var before = contacts;
			contacts = now;
			// Only enter messages and OnTriggerStay2D are sent; unlike Unity, there is no
			// OnCollisionStay2D and no exit message when a contact ends.
			foreach (var (a, b) in now) {
				bool solid = !a.isTrigger && !b.isTrigger;
				if (!before.Contains((a, b))) {
					if (solid) {
						SendAll(a.gameObject, "OnCollisionEnter2D", new Collision2D(b));
						SendAll(b.gameObject, "OnCollisionEnter2D", new Collision2D(a));
					} else {
						SendAll(a.gameObject, "OnTriggerEnter2D", b);
						SendAll(b.gameObject, "OnTriggerEnter2D", a);
					}
				} else if (!solid) {
					SendAll(a.gameObject, "OnTriggerStay2D", b);
					SendAll(b.gameObject, "OnTriggerStay2D", a);
				}
			}
		}

		static bool Touch(Collider2D a, Collider2D b) {
			Vector3 p = a.transform.position, q = b.transform.position;
			return Math.Abs(p.x - q.x) <= (a.Size.x + b.Size.x) / 2 + 1e-4f && Math.Abs(p.y - q.y) <= (a.Size.y + b.Size.y) / 2 + 1e-4f;
		}

		// A body that falls onto the other from above is set on top of it, so that it stands there.
		static bool Land(Collider2D a, Collider2D b) {
			var body = a.GetComponent<Rigidbody2D>();
			Vector3 p = a.transform.position, q = b.transform.position;
			if (body == null || body.velocity.y > 0 || p.y <= q.y || !Touch(a, b)) return false;
			a.transform.position = new Vector3(p.x, q.y + (a.Size.y + b.Size.y) / 2, p.z);
			body.velocity = new Vector2(body.velocity.x, 0);
			return true;
		}

		// Callbacks run only on behaviours that are started and still on an active object.
		static void Call(string method) {
			foreach (var mb in Object.FindObjectsOfType<MonoBehaviour>())
				if (mb.started && mb.gameObject.activeSelf && !mb.destroyed) Send(mb, method);
		}

		static void SendAll(GameObject go, string method, object arg) {
			if (go.destroyed || !go.activeSelf) return;
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour mb) Send(mb, method, arg);
		}

		static void Send(MonoBehaviour mb, string method, params object[] args) {
			var m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			// An exception in a callback ends the whole step here, whereas Unity logs it and goes
			// on with the other callbacks.
			try {
				m.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}
}
