// Plain stand-in of the Unity 4 engine: the host side and player loop. Only the example and the
// tests call EngineHost: they register scenes, load one, feed input and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class EngineHost {
		internal class Invocation {
			internal MonoBehaviour owner;
			internal string method;
			internal double at;
			internal float rate;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<GameObject> building;
		static bool cloning;
		static List<string> loadQueue = new List<string>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static int frame;

		/// <summary>Where printed lines go: log lines, sounds and opened addresses.</summary>
		public static Action<string> Out = Console.WriteLine;

		public static void Print (string text) {
			Out(Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " " + text);
		}

		/// <summary>Forgets every object, scene, input, preference and the time.</summary>
		public static void Reset (int screenWidth, int screenHeight) {
			foreach (GameObject o in objects) o.destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			objects.Clear(); components.Clear(); routines.Clear(); invokes.Clear();
			destroyQueue.Clear(); loadQueue.Clear(); scenes.Clear();
			building = null;
			frame = 0;
			Time.reset();
			Input.reset();
			PlayerPrefs.prefs = null;
			QualitySettings.level = 0;
			Random.random = new System.Random();
			Screen.width = screenWidth;
			Screen.height = screenHeight;
		}

		public static void RegisterScene (string name, Action build) {
			scenes[name] = build;
		}

		/// <summary>Builds a registered scene; its objects wake once all of them exist.</summary>
		public static void LoadScene (string name) {
			build(name);
			Time.levelLoaded = Time.time;
		}

		static void build (string name) {
			if (!scenes.ContainsKey(name)) {
				Print("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			building = new List<GameObject>();
			List<GameObject> built = building;
			try {
				scenes[name]();
			} finally {
				building = null;
			}
			foreach (GameObject go in built.Where(g => g.transform.parent == null)) refresh(go);
		}

		internal static void queueLoad (string name) {
			loadQueue.Add(name);
		}

		/// <summary>Marks a prefab asset: no lifecycle and not found until it is instantiated.</summary>
		public static void MarkAsset (GameObject go) {
			go.asset = true;
		}

		public static void SetMouse (Vector3 position, bool held) {
			Input.mousePosition = position;
			Input.held = held;
		}

		public static void SetTouch (Vector2 position, TouchPhase phase) {
			Input.touchCount = 1;
			Input.touch = new Touch { position = position, phase = phase };
		}

		public static void ClearTouch () {
			Input.touchCount = 0;
		}

		public static void Run (float seconds) {
			int frames = (int)Math.Round(seconds * 30);
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void Frame () {
			if (Input.GetMouseButtonDown(0)) {
				RaycastHit hit;
				Camera cam = Camera.main;
				if (cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit)) {
					foreach (MonoBehaviour b in hit.collider.gameObject.components.OfType<MonoBehaviour>().ToList()) {
						if (b.live && findMethod(b.GetType(), "OnMouseDown") != null) call(b, "OnMouseDown");
					}
				}
			}
			foreach (Behaviour b in components.OfType<Behaviour>().ToList()) {
				if (b.live && !b.started && !b.destroyed) {
					b.started = true;
					call(b, "Start");
				}
			}
			foreach (Behaviour b in components.OfType<Behaviour>().ToList()) {
				if (b.live && b.started && !b.destroyed) call(b, "Update");
			}
			foreach (Coroutine c in routines.ToList()) {
				if (!c.done && ready(c)) step(c);
			}
			routines.RemoveAll(c => c.done);
			foreach (Invocation i in invokes.ToList()) {
				if (i.at > Time.time + 1e-4) continue;
				if (i.rate > 0) i.at += i.rate; else invokes.Remove(i);
				if (i.owner.destroyed) invokes.Remove(i); else call(i.owner, i.method);
			}
			foreach (Object o in destroyQueue.ToList()) remove(o);
			destroyQueue.Clear();
			// Objects already present stay when a queued scene is built, unlike a non-additive
			// level load in Unity, which destroys them first.
			foreach (string name in loadQueue.ToList()) build(name);
			loadQueue.Clear();
			frame++;
			Time.advance();
			Input.endFrame();
		}

		static bool ready (Coroutine c) {
			if (c.waitFor != null) return c.waitFor.done;
			return frame >= c.resumeFrame && Time.time >= c.resumeAt - 1e-4;
		}

		internal static void step (Coroutine c) {
			bool more;
			try {
				more = c.routine.MoveNext();
			} catch (Exception e) {
				report(e);
				more = false;
			}
			if (!more) {
				c.done = true;
				return;
			}
			object y = c.routine.Current;
			c.waitFor = y as Coroutine;
			c.resumeFrame = frame + 1;
			c.resumeAt = y is WaitForSeconds w ? Time.time + w.seconds : 0;
		}

		internal static MethodInfo findMethod (Type type, string name) {
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType) {
				found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			}
			methods[(type, name)] = found;
			return found;
		}

		/// <summary>Calls a script's method by name; one that returns IEnumerator runs as a coroutine.</summary>
		internal static void call (Component c, string name) {
			MethodInfo m = findMethod(c.GetType(), name);
			if (m == null) return;
			try {
				object result = m.Invoke(c, null);
				if (result is IEnumerator routine) ((MonoBehaviour)c).StartCoroutine(routine);
			} catch (TargetInvocationException e) {
				report(e.InnerException);
			}
		}

		static void report (Exception e) {
			Print(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		/// <summary>Brings Awake, OnEnable and OnDisable up to date with activation under go, and stops
		/// the coroutines of objects that went inactive.</summary>
		internal static void refresh (GameObject go) {
			if (building != null || cloning || !go.inScene && !go.destroyed) return;
			foreach (Transform t in go.transform.subtree().ToList()) {
				GameObject o = t.gameObject;
				bool active = o.activeInHierarchy;
				foreach (Component c in o.components.ToList()) {
					if (active && !c.awoken) {
						c.awoken = true;
						call(c, "Awake");
					}
					if (c is Behaviour b) {
						bool live = active && b.enabled && !b.destroyed;
						if (live != b.live) {
							b.live = live;
							call(b, live ? "OnEnable" : "OnDisable");
						}
					}
				}
				if (!active) {
					foreach (Coroutine c in routines.Where(r => ReferenceEquals(r.owner.gameObject, o))) c.done = true;
				}
			}
		}

		static void remove (Object o) {
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			if (ReferenceEquals(go, null)) {
				Component c = (Component)o;
				c.destroyed = true;
				if (c is Behaviour b) refresh(b.gameObject);
				c.gameObject.components.Remove(c);
				components.Remove(c);
				return;
			}
			List<Transform> all = go.transform.subtree().ToList();
			foreach (Transform t in all) t.gameObject.destroyed = true;
			refresh(go);
			go.transform.parent?.children.Remove(go.transform);
			foreach (Transform t in all) {
				objects.Remove(t.gameObject);
				foreach (Component c in t.gameObject.components) {
					c.destroyed = true;
					components.Remove(c);
				}
			}
		}

		/// <summary>Copies a whole hierarchy; references into the copied hierarchy point at the copies.</summary>
		internal static GameObject clone (GameObject original, Vector3? position, Quaternion? rotation) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			cloning = true;
			List<Transform> source = original.transform.subtree().ToList();
			foreach (Transform t in source) {
				GameObject copy = new GameObject(t == original.transform ? original.name + "(Clone)" : t.gameObject.name);
				copy.tag = t.gameObject.tag;
				copy.active = t.gameObject.active;
				map[t.gameObject] = copy;
				map[t] = copy.transform;
				if (t != original.transform) copy.transform.parent = (Transform)map[t.parent];
				copy.transform.localPosition = t.localPosition;
				copy.transform.localRotation = t.localRotation;
				copy.transform.localScale = t.localScale;
				foreach (Component c in t.gameObject.components.Where(c => !(c is Transform))) {
					Component cc = (Component)Activator.CreateInstance(c.GetType());
					copy.attach(cc);
					map[c] = cc;
				}
			}
			foreach (Component c in source.SelectMany(t => t.gameObject.components).Where(c => !(c is Transform))) {
				Component cc = (Component)map[c];
				if (c is Behaviour b) ((Behaviour)cc).enabled = b.enabled;
				for (Type type = c.GetType(); type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType) {
					foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						// Every instance field is copied here, private and non-serialized ones
						// included, whereas Unity's Instantiate copies only serialized fields.
						f.SetValue(cc, remap(f.GetValue(c), map));
					}
				}
			}
			GameObject root = (GameObject)map[original];
			if (position.HasValue) root.transform.localPosition = position.Value;
			if (rotation.HasValue) root.transform.localRotation = rotation.Value;
			cloning = false;
			refresh(root);
			return root;
		}

		static object remap (object value, Dictionary<Object, Object> map) {
			if (value is Object o && map.TryGetValue(o, out Object copy)) return copy;
			if (value is Array a) {
				Array b = (Array)a.Clone();
				for (int i = 0; i < b.Length; i++) b.SetValue(remap(b.GetValue(i), map), i);
				return b;
			}
			return value;
		}
	}
}
