// The host's part of the game: loads the splash, runs the commands read from stdin, then saves
// PlayerPrefs. Usage: dotnet run --project example [-- --screen WIDTHxHEIGHT] < commands.txt
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {

	/// <summary>
	/// Uses the default 1136 by 640 screen unless --screen gives another size. For "--screen
	/// 2048x1536", the value splits at x into width 2048 and height 1536.
	/// </summary>
	public static void Main (string[] args) {
		int width = 1136, height = 640;
		int screen = Array.IndexOf(args, "--screen");
		if (screen >= 0) {
			string[] size = args[screen + 1].Split('x');
			width = int.Parse(size[0]);
			height = int.Parse(size[1]);
		}
		// Must run before any command, since it resets the host and loads the splash scene that
		// every later command acts on.
		Scenes.Start(width, height);
		string line;
		while ((line = Console.ReadLine()) != null) {
			Commands.Run(line);
		}
		// Runs only once stdin has ended, so prefs changed by the commands are saved after the
		// last one.
		PlayerPrefs.Save();
	}
}

/// <summary>The input a player would give, and what a player would see, one command a line.</summary>
public static class Commands {

	/// <summary>
	/// Blank lines and lines starting with # are dropped. For every command but wait, the second
	/// word names an object whose screen point is looked up first. If that object is missing, point
	/// prints a report and p stays null, so tap, drag, slide, swipe and show then do nothing.
	/// </summary>
	public static void Run (string line) {
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		Vector3? p = w.Length > 1 && w[0] != "wait" ? point(w[1]) : null;
		switch (w[0]) {
			case "wait":
				// The invariant culture makes "1.5" parse the same whatever the machine's locale.
				EngineHost.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
				break;
			case "tap":
				if (p != null) press(p.Value, p.Value);
				break;
			case "drag":
				Vector3? q = point(w[2]);
				if (p != null && q != null) press(p.Value, q.Value);
				break;
			case "slide":
				// The offset in w[2] is in screen pixels along x. For example, "slide play -300"
				// releases 300 pixels left of the play object's point.
				if (p != null) press(p.Value, p.Value + new Vector3(float.Parse(w[2], CultureInfo.InvariantCulture), 0, 0));
				break;
			case "swipe":
				if (p != null) swipe(p.Value, float.Parse(w[2], CultureInfo.InvariantCulture));
				break;
			case "show":
				if (p != null) show(GameObject.Find(w[1]));
				break;
			case "prefs":
				EngineHost.Print("prefs " + string.Join(" ", PlayerPrefs.Entries().Select(kv => kv.Key + "=" + kv.Value)));
				break;
			default:
				EngineHost.Print("unknown command: " + line);
				break;
		}
	}

	/// <summary>The screen point of an active object, or null, reported.</summary>
	static Vector3? point (string name) {
		GameObject go = GameObject.Find(name);
		if (go == null || Camera.main == null) {
			EngineHost.Print("no active object " + name);
			return null;
		}
		// Only x and y are kept, as a mouse position carries no depth.
		Vector3 s = Camera.main.WorldToScreenPoint(go.transform.position);
		return new Vector3(s.x, s.y, 0);
	}

	/// <summary>Mouse down at from, moved to to over a few frames, released there.</summary>
	static void press (Vector3 from, Vector3 to) {
		// A tap, where from equals to, takes two frames: down, then up. A drag adds six held
		// frames in between. From x 100 to 400, the cursor passes 150, 200, 250, 300, 350 and 400
		// before the release.
		EngineHost.SetMouse(from, true);
		EngineHost.Frame();
		if (from.x != to.x || from.y != to.y) {
			for (int k = 1; k <= 6; k++) {
				EngineHost.SetMouse(from + (to - from) * (k / 6f), true);
				EngineHost.Frame();
			}
		}
		EngineHost.SetMouse(to, false);
		EngineHost.Frame();
	}

	static void swipe (Vector3 from, float dx) {
		// A swipe takes thirteen frames: Began, ten Moved steps of dx/10 each, and Ended at from +
		// dx. A last frame with no touch follows, so scripts see the touch gone.
		EngineHost.SetTouch(from, TouchPhase.Began);
		EngineHost.Frame();
		for (int k = 1; k <= 10; k++) {
			EngineHost.SetTouch(from + new Vector3(dx * k / 10, 0, 0), TouchPhase.Moved);
			EngineHost.Frame();
		}
		EngineHost.SetTouch(from + new Vector3(dx, 0, 0), TouchPhase.Ended);
		EngineHost.Frame();
		EngineHost.ClearTouch();
		EngineHost.Frame();
	}

	/// <summary>
	/// Prints what a player could see. That covers the active flag, position and scale, plus sprite
	/// name and color, text, and the happy and win animator flags where the object or a child has
	/// them.
	/// </summary>
	static void show (GameObject go) {
		string text = go.name + " active=" + go.activeInHierarchy + " position=" + go.transform.position + " scale=" + go.transform.localScale;
		SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
		if (sr != null) text += " sprite=" + (sr.sprite == null ? "none" : sr.sprite.name) + " color=" + sr.color;
		TextMesh tm = go.GetComponent<TextMesh>();
		if (tm != null) text += " text=" + tm.text;
		Animator an = go.GetComponentInChildren<Animator>();
		if (an != null) text += " happy=" + an.GetBool("happy") + " win=" + an.GetBool("win");
		EngineHost.Print(text);
	}
}
