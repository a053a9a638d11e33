// Plain stand-in of the Unity 4 engine: the built-in components. Nothing is drawn; sounds are
// printed, and art (sprites, clips, materials) is a named placeholder.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	/// <summary>Orthographic, looking along +z; orthographicSize is half the view's height.</summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main {
			get { return EngineHost.components.OfType<Camera>().FirstOrDefault(c => c.live && c.tag == "MainCamera"); }
		}

		public Vector3 ScreenToWorldPoint (Vector3 p) {
			Vector3 c = transform.position;
			float unit = orthographicSize / (Screen.height / 2f);
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 p) {
			Vector3 c = transform.position;
			float unit = orthographicSize / (Screen.height / 2f);
			return new Vector3((p.x - c.x) / unit + Screen.width / 2f, (p.y - c.y) / unit + Screen.height / 2f, p.z - c.z);
		}

		public Ray ScreenPointToRay (Vector3 p) {
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1));
		}
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class AudioClip : Object {
		public float length;
	}

	public class Sprite : Object {
	}

	public class Material : Object {
	}

	/// <summary>Plays by time: a clip plays for its length; each sound played is printed.</summary>
	public class AudioSource : Behaviour {
		AudioClip current;
		double endsAt;
		double pausedLeft = -1;
		public float volume = 1;

		public AudioClip clip {
			get { return current; }
			set { current = value; endsAt = 0; pausedLeft = -1; }
		}

		public bool isPlaying { get { return current != null && Time.time < endsAt; } }

		public void Play () {
			if (current == null) return;
			endsAt = Time.time + (pausedLeft > 0 ? pausedLeft : current.length);
			pausedLeft = -1;
			EngineHost.Print("play " + current.name);
		}

		public void Pause () {
			if (isPlaying) pausedLeft = endsAt - Time.time;
			endsAt = 0;
		}

		public void PlayOneShot (AudioClip sound) {
			PlayOneShot(sound, 1);
		}

		public void PlayOneShot (AudioClip sound, float volumeScale) {
			// volumeScale and volume are ignored here and the clip is only printed by name,
			// whereas Unity plays it at volume times volumeScale.
			EngineHost.Print("sound " + (sound == null ? "none" : sound.name));
		}
	}

	public class Animator : Behaviour {
		internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool (string name, bool value) { bools[name] = value; }
		public bool GetBool (string name) { return bools.TryGetValue(name, out bool v) && v; }
	}

	/// <summary>Every clip lasts length seconds.</summary>
	public class Animation : Behaviour {
		public float length = 1;
		public string playing;
		double endsAt;

		public bool isPlaying { get { return Time.time < endsAt; } }

		/// <summary>
		/// Any name plays here for length seconds and gives true, whereas Unity gives false when
		/// the component has no clip of that name.
		/// </summary>
		public bool Play (string animation) {
			playing = animation;
			endsAt = Time.time + length;
			return true;
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color { get; set; } = Color.white;
	}

	public class TextMesh : Component {
		public string text;
		public Color color = Color.white;
		public FontStyle fontStyle;
	}
}
