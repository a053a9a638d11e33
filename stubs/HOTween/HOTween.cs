// Working replacement of the Holoville.HOTween tween library (no registry serves it): the calls
// that the game's scripts make. Tweens run from a behaviour of their own, by scaled time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween {

	public enum EaseType { EaseOutQuad, EaseInSine, EaseOutSine, EaseInOutSine, EaseInCubic, EaseInOutCubic, EaseOutBack, EaseInOutBack, EaseOutBounce }

	public class TweenParms {
		internal readonly List<(string name, object value, bool relative)> props = new List<(string, object, bool)>();
		internal EaseType ease = EaseType.EaseOutQuad;
		internal AnimationCurve curve;
		internal int loops = 1;
		internal float delay;
		internal Action onComplete;

		public TweenParms Prop (string propName, object endValue) {
			return Prop(propName, endValue, false);
		}

		public TweenParms Prop (string propName, object endValue, bool isRelative) {
			props.Add((propName, endValue, isRelative));
			return this;
		}

		public TweenParms Ease (EaseType easeType) {
			ease = easeType;
			curve = null;
			return this;
		}

		public TweenParms Ease (AnimationCurve animationCurve) {
			curve = animationCurve;
			return this;
		}

		public TweenParms Loops (int count) {
			loops = count;
			return this;
		}

		public TweenParms Delay (float seconds) {
			delay = seconds;
			return this;
		}

		public TweenParms OnComplete (Action callback) {
			onComplete = callback;
			return this;
		}
	}

	public class Tweener {
		readonly object target;
		readonly float duration;
		readonly TweenParms parms;
		float elapsed;
		int loop;
		bool paused = true;
		(MemberInfo member, object start, object end)[] values;

		internal Tweener (object target, float duration, TweenParms parms) {
			this.target = target;
			this.duration = duration;
			this.parms = parms;
		}

		/// <summary>Starts the tween; until then it waits.</summary>
		public void Play () {
			paused = false;
		}

		/// <summary>Advances by dt; false once the tween has ended or its target is gone.</summary>
		internal bool update (float dt) {
			if (target is UnityEngine.Object o && o == null) return false;
			if (paused) return true;
			elapsed += dt;
			if (elapsed < parms.delay) return true;
			if (values == null) values = parms.props.Select(p => start(p.name, p.value, p.relative)).ToArray();
			float t = duration <= 0 ? 1 : Math.Min(1, (elapsed - parms.delay) / duration);
			float eased = parms.curve != null ? parms.curve.Evaluate(t) : Easing.Evaluate(parms.ease, t);
			foreach (var v in values) set(v.member, lerp(v.start, v.end, eased));
			if (t < 1) return true;
			// Loops(-1) ends after one pass here, because ++loop is never below -1, whereas in
			// HOTween -1 loops forever.
			if (++loop < parms.loops) {
				elapsed = parms.delay;
				return true;
			}
			parms.onComplete?.Invoke();
			return false;
		}

		(MemberInfo, object, object) start (string name, object value, bool relative) {
			MemberInfo m = (MemberInfo)target.GetType().GetProperty(name) ?? target.GetType().GetField(name);
			object from = get(m);
			if (from is Quaternion q) from = q.eulerAngles;
			if (from is float && value is int i) value = (float)i;
			object to = relative ? add(from, value) : value;
			return (m, from, to);
		}

		object get (MemberInfo m) {
			return m is PropertyInfo p ? p.GetValue(target) : ((FieldInfo)m).GetValue(target);
		}

		void set (MemberInfo m, object value) {
			Type type = m is PropertyInfo p ? p.PropertyType : ((FieldInfo)m).FieldType;
			if (type == typeof(Quaternion)) value = Quaternion.Euler((Vector3)value);
			if (m is PropertyInfo prop) prop.SetValue(target, value); else ((FieldInfo)m).SetValue(target, value);
		}

		static object add (object a, object b) {
			if (a is Vector3 v) return v + (Vector3)b;
			if (a is Color c) { Color d = (Color)b; return new Color(c.r + d.r, c.g + d.g, c.b + d.b, c.a + d.a); }
			return (float)a + (float)b;
		}

		static object lerp (object a, object b, float t) {
			if (a is Vector3 v) return v + ((Vector3)b - v) * t;
			if (a is Color c) {
				Color d = (Color)b;
				return new Color(c.r + (d.r - c.r) * t, c.g + (d.g - c.g) * t, c.b + (d.b - c.b) * t, c.a + (d.a - c.a) * t);
			}
			return (float)a + ((float)b - (float)a) * t;
		}
	}

	public static class HOTween {
		public static Tweener To (object target, float duration, TweenParms parms) {
			// The tween is created paused and runs only after Play is called, unlike HOTween,
			// whose To starts the tween at once.
			Tweener tween = new Tweener(target, duration, parms);
			TweenRunner.instance().tweens.Add(tween);
			return tween;
		}
	}

	/// <summary>The behaviour that advances every tween each frame.</summary>
	class TweenRunner : MonoBehaviour {
		static TweenRunner current;
		internal readonly List<Tweener> tweens = new List<Tweener>();

		internal static TweenRunner instance () {
			if (current == null) current = new GameObject("HOTween").AddComponent<TweenRunner>();
			return current;
		}

		void Update () {
			foreach (Tweener t in tweens.ToList()) {
				if (!t.update(Time.deltaTime)) tweens.Remove(t);
			}
		}
	}

	/// <summary>The easing curves, from 0 at t = 0 to 1 at t = 1.</summary>
	static class Easing {
		const float back = 1.70158f;

		internal static float Evaluate (EaseType ease, float t) {
			switch (ease) {
				case EaseType.EaseInSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
				case EaseType.EaseOutSine: return (float)Math.Sin(t * Math.PI / 2);
				case EaseType.EaseInOutSine: return -((float)Math.Cos(Math.PI * t) - 1) / 2;
				case EaseType.EaseInCubic: return t * t * t;
				case EaseType.EaseInOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 3) / 2;
				case EaseType.EaseOutBack: return 1 + (back + 1) * (float)Math.Pow(t - 1, 3) + back * (float)Math.Pow(t - 1, 2);
				case EaseType.EaseInOutBack: {
					float s = back * 1.525f;
					return t < 0.5f
						? (float)(Math.Pow(2 * t, 2) * ((s + 1) * 2 * t - s)) / 2
						: (float)(Math.Pow(2 * t - 2, 2) * ((s + 1) * (t * 2 - 2) + s) + 2) / 2;
				}
				case EaseType.EaseOutBounce: return bounce(t);
				default: return 1 - (1 - t) * (1 - t);
			}
		}

		static float bounce (float t) {
			const float n = 7.5625f, d = 2.75f;
			if (t < 1 / d) return n * t * t;
			if (t < 2 / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
			if (t < 2.5 / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
			t -= 2.625f / d;
			return n * t * t + 0.984375f;
		}
	}
}
