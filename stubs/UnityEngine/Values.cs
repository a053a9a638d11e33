// Plain stand-in of the Unity 4 engine: vectors, rotations, colours, curves and small helpers.
using System;
using System.Globalization;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x; this.y = y; this.z = z;
		}

		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static float Distance (Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public override string ToString () {
			return string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", x, y, z);
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x; this.y = y;
		}

		public static implicit operator Vector3 (Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2(v.x, v.y); }
	}

	/// <summary>A rotation held as Euler angles.</summary>
	public struct Quaternion {
		public Vector3 eulerAngles;

		/// <summary>
		/// Only stores the angles as given, unlike Unity, which builds an x, y, z, w rotation and
		/// reports its angles back in the 0 to 360 range.
		/// </summary>
		public static Quaternion Euler (Vector3 euler) {
			return new Quaternion { eulerAngles = euler };
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r; this.g = g; this.b = b; this.a = a;
		}

		public Color (float r, float g, float b) : this(r, g, b, 1) {
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }

		public override string ToString () {
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.000}, {1:0.000}, {2:0.000}, {3:0.000})", r, g, b, a);
		}
	}

	public struct Keyframe {
		public float time, value;

		public Keyframe (float time, float value) {
			this.time = time; this.value = value;
		}
	}

	/// <summary>Linear between its keys; linear from 0 to 1 when it has none.</summary>
	public class AnimationCurve {
		public Keyframe[] keys;

		public AnimationCurve (params Keyframe[] keys) {
			this.keys = keys;
		}

		public float Evaluate (float time) {
			if (keys.Length == 0) return time;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++) {
				if (time <= keys[i].time) {
					Keyframe a = keys[i - 1], b = keys[i];
					return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
				}
			}
			return keys[keys.Length - 1].value;
		}
	}

	public enum FontStyle { Normal, Bold }

	public static class Mathf {
		public static int RoundToInt (float f) {
			return (int)Math.Round(f);
		}
	}

	public static class Random {
		internal static System.Random random = new System.Random();

		public static int Range (int min, int max) {
			return random.Next(min, max);
		}

		public static float Range (float min, float max) {
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			EngineHost.Print(Convert.ToString(message, CultureInfo.InvariantCulture));
		}
	}

	public static class Screen {
		public static int width { get; internal set; } = 1136;
		public static int height { get; internal set; } = 640;
	}

	public static class QualitySettings {
		internal static int level;

		public static string[] names { get { return new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; } }

		public static int GetQualityLevel () {
			return level;
		}

		public static void SetQualityLevel (int index, bool applyExpensiveChanges) {
			// The applyExpensiveChanges argument is ignored in this stub, whereas Unity uses it to
			// decide whether costly setting changes are applied at once.
			level = index;
		}
	}

	public static class Application {
		/// <summary>Builds the registered scene at the end of this frame, beside what is loaded.</summary>
		public static void LoadLevelAdditive (string name) {
			EngineHost.queueLoad(name);
		}

		public static void OpenURL (string url) {
			// Only prints the address through the host, unlike Unity, which opens it in a browser.
			EngineHost.Print("open " + url);
		}
	}
}
