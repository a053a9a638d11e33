// Plain stand-in of the Unity 4 engine: time, input, saved preferences and raycasts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	/// <summary>Fixed steps of 1/30 s, scaled by timeScale.</summary>
	public static class Time {
		static double now;
		internal static double levelLoaded;

		public static float timeScale = 1;
		public static float time { get { return (float)now; } }
		/// <summary>
		/// Every frame lasts exactly 1/30 s times timeScale here, whereas Unity measures each
		/// frame's real duration.
		/// </summary>
		public static float deltaTime { get { return timeScale / 30f; } }
		public static float timeSinceLevelLoad { get { return (float)(now - levelLoaded); } }

		internal static void advance () {
			now += deltaTime;
		}

		internal static void reset () {
			now = 0;
			levelLoaded = 0;
			timeScale = 1;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Mouse and touch as the host set them for this frame.</summary>
	public static class Input {
		internal static bool held, wasHeld;
		internal static Touch touch;

		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount { get; internal set; }

		/// <summary>
		/// The button number is ignored, so all buttons share one state, whereas Unity tracks each
		/// button apart.
		/// </summary>
		public static bool GetMouseButtonDown (int button) { return held && !wasHeld; }
		public static bool GetMouseButton (int button) { return held; }
		public static bool GetMouseButtonUp (int button) { return !held && wasHeld; }

		public static Touch GetTouch (int index) {
			// The index is ignored and the single touch the host set is returned, even when
			// touchCount is 0.
			return touch;
		}

		internal static void endFrame () {
			wasHeld = held;
		}

		internal static void reset () {
			held = wasHeld = false;
			touchCount = 0;
		}
	}

	/// <summary>Int values in memory; read from, and saved to, the file that PLAYERPREFS names.</summary>
	public static class PlayerPrefs {
		internal static Dictionary<string, int> prefs;

		static string file { get { return Environment.GetEnvironmentVariable("PLAYERPREFS"); } }

		internal static Dictionary<string, int> all {
			get {
				if (prefs == null) {
					prefs = new Dictionary<string, int>();
					if (!string.IsNullOrEmpty(file) && File.Exists(file)) {
						foreach (string line in File.ReadAllLines(file)) {
							string[] kv = line.Split('=');
							prefs[kv[0]] = int.Parse(kv[1]);
						}
					}
				}
				return prefs;
			}
		}

		public static void SetInt (string key, int value) { all[key] = value; }
		public static int GetInt (string key) { return all.TryGetValue(key, out int v) ? v : 0; }
		public static bool HasKey (string key) { return all.ContainsKey(key); }
		public static void DeleteAll () { all.Clear(); }

		public static void Save () {
			if (!string.IsNullOrEmpty(file)) File.WriteAllLines(file, all.OrderBy(kv => kv.Key, StringComparer.Ordinal).Select(kv => kv.Key + "=" + kv.Value));
		}

		/// <summary>Host side: every saved key and value.</summary>
		public static IEnumerable<KeyValuePair<string, int>> Entries () {
			return all.OrderBy(kv => kv.Key, StringComparer.Ordinal);
		}
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction) {
			this.origin = origin; this.direction = direction;
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	/// <summary>Rays against the axis-aligned boxes of the active BoxColliders; a box that holds the
	/// ray's origin is not hit.</summary>
	public static class Physics {
		public static bool Raycast (Ray ray, out RaycastHit hit) {
			return Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity);
		}

		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance) {
			return Raycast(ray.origin, ray.direction, out hit, maxDistance);
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) {
			hit = new RaycastHit { distance = float.PositiveInfinity };
			foreach (BoxCollider box in EngineHost.components.OfType<BoxCollider>()) {
				if (!box.enabled || !box.gameObject.inScene || !box.gameObject.activeInHierarchy) continue;
				float t = enter(box, origin, direction);
				if (t >= 0 && t <= maxDistance && t < hit.distance) hit = new RaycastHit { collider = box, distance = t };
			}
			return hit.collider != null;
		}

		static float enter (BoxCollider box, Vector3 o, Vector3 d) {
			// Boxes here sit axis-aligned at the transform's position and ignore its rotation and
			// scale, whereas Unity turns and scales a BoxCollider with its transform.
			Vector3 c = box.transform.position;
			float[] origin = { o.x, o.y, o.z }, dir = { d.x, d.y, d.z };
			float[] lo = { c.x - box.size.x / 2, c.y - box.size.y / 2, c.z - box.size.z / 2 };
			float[] hi = { c.x + box.size.x / 2, c.y + box.size.y / 2, c.z + box.size.z / 2 };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				if (dir[i] == 0) {
					if (origin[i] < lo[i] || origin[i] > hi[i]) return -1;
					continue;
				}
				float a = (lo[i] - origin[i]) / dir[i], b = (hi[i] - origin[i]) / dir[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			return near <= far ? near : -1;
		}
	}
}
