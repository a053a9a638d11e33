// What every test shares: a fresh start of the example, its commands, and reading objects back.
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest {
	protected readonly StringBuilder log = new StringBuilder();

	/// <summary>Starts at the splash with the given saved preferences ("level4=1 lastLevel=25").</summary>
	protected void Start (string prefs = "", int width = 1136, int height = 640) {
		EngineHost.Out = line => log.AppendLine(line);
		Scenes.Start(width, height);
		foreach (string kv in prefs.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)) {
			string[] p = kv.Split('=');
			PlayerPrefs.SetInt(p[0], int.Parse(p[1]));
		}
	}

	/// <summary>Runs example commands, separated by ';'.</summary>
	protected void Do (string commands) {
		foreach (string line in commands.Split(';')) Commands.Run(line.Trim());
	}

	/// <summary>From the start to inside a level, its guests landed.</summary>
	protected void EnterLevel (int number, string prefs = "") {
		Start(prefs);
		Do("wait 6; tap play; wait 1.5; tap level" + number + "; wait 4");
	}

	protected static GameObject Find (string name) { return GameObject.Find(name); }
	protected static T Get<T> (string name) where T : Component { return Find(name).GetComponent<T>(); }
	protected static Vector3 Pos (string name) { return Find(name).transform.position; }
	protected static bool Happy (string name) { return Get<Animator>(name).GetBool("happy"); }
	protected static string Sprite (string name) { return Get<SpriteRenderer>(name).sprite.name; }
	protected static string Text (string name) { return Get<TextMesh>(name).text; }
	protected static cameraMovement Cam { get { return Get<cameraMovement>("Main Camera"); } }

	protected int Count (string text) {
		return log.ToString().Split('\n').Count(l => l.Contains(text));
	}
}
