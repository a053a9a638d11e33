// Plain stand-in of the Unity 4 engine (no registry serves it): the object model that the game's
// scripts use. Objects, components and their lifecycle are driven by EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		static bool isNull (Object o) {
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static bool operator == (Object a, Object b) {
			if (isNull(a) || isNull(b)) return isNull(a) && isNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals (object other) {
			return other is Object o ? this == o : other == null && destroyed;
		}

		public override int GetHashCode () {
			return base.GetHashCode();
		}

		public override string ToString () {
			// This stub gives just the name, whereas Unity's ToString adds the type in brackets
			// after it.
			return name;
		}

		/// <summary>Removes the object at the end of the frame.</summary>
		public static void Destroy (Object obj) {
			if (!isNull(obj)) EngineHost.destroyQueue.Add(obj);
		}

		public static Object Instantiate (Object original) {
			// Only a GameObject can be cloned here, and any other object fails the cast with
			// InvalidCastException, whereas Unity also clones a single component and returns its
			// copy.
			return EngineHost.clone((GameObject)original, null, null);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			return EngineHost.clone((GameObject)original, position, rotation);
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		internal bool active = true;
		internal bool asset;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }

		public GameObject (string name) {
			this.name = name;
			transform = new Transform();
			attach(transform);
			EngineHost.objects.Add(this);
			if (EngineHost.building != null) EngineHost.building.Add(this);
		}

		internal void attach (Component c) {
			c.gameObject = this;
			components.Add(c);
			EngineHost.components.Add(c);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		/// <summary>Part of the scene: not destroyed and not inside a prefab asset.</summary>
		internal bool inScene {
			get { return !destroyed && !asset && (transform.parent == null || transform.parent.gameObject.inScene); }
		}

		public void SetActive (bool value) {
			if (active == value) return;
			active = value;
			EngineHost.refresh(this);
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			attach(c);
			EngineHost.refresh(this);
			return c;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T>().FirstOrDefault(c => !c.destroyed);
		}

		public T GetComponentInChildren<T> () where T : Component {
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T> () where T : Component {
			return transform.subtree().Where(t => t.gameObject.activeInHierarchy)
				.SelectMany(t => t.gameObject.components.OfType<T>()).Where(c => !c.destroyed).ToArray();
		}

		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		/// <summary>Calls the named method on every script of this object; a coroutine method is started.</summary>
		public void SendMessage (string methodName) {
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) {
				if (EngineHost.findMethod(b.GetType(), methodName) != null) {
					received = true;
					EngineHost.call(b, methodName);
				}
			}
			if (!received) EngineHost.Print("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find (string name) {
			// Only the whole name matches here, whereas Unity's Find also takes a path of names
			// split by slashes.
			return EngineHost.objects.FirstOrDefault(o => o.name == name && o.inScene && o.activeInHierarchy);
		}

		public static GameObject FindWithTag (string tag) {
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			return EngineHost.objects.FirstOrDefault(o => o.tag == tag && o.inScene && o.activeInHierarchy);
		}
	}

	public class Component : Object {
		GameObject owner;
		internal bool awoken;

		public GameObject gameObject {
			get { return owner; }
			internal set { owner = value; name = value.name; }
		}
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } }
		public Camera camera { get { return owner.camera; } }
		public AudioSource audio { get { return owner.audio; } }
		public Animation animation { get { return owner.animation; } }

		public T GetComponent<T> () where T : Component {
			return owner.GetComponent<T>();
		}

		public T GetComponentInChildren<T> () where T : Component {
			return owner.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T> () where T : Component {
			return owner.GetComponentsInChildren<T>();
		}
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		internal bool live;
		internal bool started;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				EngineHost.refresh(gameObject);
			}
		}
	}

	public class MonoBehaviour : Behaviour {

		public Coroutine StartCoroutine (IEnumerator routine) {
			// The coroutine starts here even on an inactive object, whereas Unity refuses and logs
			// an error in that case.
			Coroutine c = new Coroutine { owner = this, routine = routine };
			EngineHost.routines.Add(c);
			EngineHost.step(c);
			return c;
		}

		public void Invoke (string methodName, float time) {
			EngineHost.invokes.Add(new EngineHost.Invocation { owner = this, method = methodName, at = Time.time + time, rate = -1 });
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			EngineHost.invokes.Add(new EngineHost.Invocation { owner = this, method = methodName, at = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke (string methodName) {
			EngineHost.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
		}
	}

	public class YieldInstruction {
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal double resumeAt;
		internal int resumeFrame;
		internal Coroutine waitFor;
	}

	/// <summary>Position, rotation and scale. World values add the parent's position and rotation;
	/// the parent's rotation and scale do not turn or scale the children.</summary>
	public class Transform : Component, IEnumerable {
		Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		public Vector3 position {
			get { return parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = parentT == null ? value : value - parentT.position; }
		}

		public Quaternion rotation {
			get { return parentT == null ? localRotation : Quaternion.Euler(parentT.rotation.eulerAngles + localRotation.eulerAngles); }
			set { localRotation = parentT == null ? value : Quaternion.Euler(value.eulerAngles - parentT.rotation.eulerAngles); }
		}

		/// <summary>Setting the parent keeps the world position.</summary>
		public Transform parent {
			get { return parentT; }
			set {
				Vector3 world = position;
				Quaternion worldRotation = rotation;
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
				position = world;
				rotation = worldRotation;
				EngineHost.refresh(gameObject);
			}
		}

		public int childCount { get { return children.Count; } }

		public IEnumerator GetEnumerator () {
			return children.ToList().GetEnumerator();
		}

		public void Translate (float x, float y, float z) {
			// This adds straight to localPosition and ignores the rotation, whereas Unity's
			// Translate moves along the object's own rotated axes by default.
			localPosition += new Vector3(x, y, z);
		}

		internal IEnumerable<Transform> subtree () {
			yield return this;
			foreach (Transform child in children.ToList()) {
				foreach (Transform t in child.subtree()) yield return t;
			}
		}
	}
}
