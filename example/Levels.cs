// The level scenes: each root is tagged levelConfig and holds its block wall and its guests,
// 400 units apart on a row, each near its neighbours only.
using System.Linq;
using UnityEngine;

public static partial class Scenes {

	/// <summary>A level root with its wall; the tutorial levels 1 and 2 keep the wall aside until
	/// BlockAction moves it over the guests.</summary>
	static levelConfig Level (int number, bool wallAside) {
		GameObject root = Obj("stage" + number, 0, -20000, 0, null, "levelConfig");
		levelConfig config = root.AddComponent<levelConfig>();
		config.levelNumber = number;
		config.bounceCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.7f, 1.05f), new Keyframe(1, 1));
		Box(Obj("blockWall", wallAside ? 8000 : -500, 0, -50, root, "blockWall"), 6000, 4000);
		return config;
	}

	static Partyr[] Guests (levelConfig config, int count) {
		Partyr[] guests = new Partyr[count];
		for (int i = 0; i < count; i++) {
			guests[i] = Guest("guest" + (char)('A' + i), (i - (count - 1) / 2f) * 400, 0, config.gameObject, (config.levelNumber * 4 + i) % 31);
		}
		config.Partyrs = guests.Select(g => g.gameObject).ToArray();
		return guests;
	}

	/// <summary>The intro panels: each with a next button, and a play button beside them.</summary>
	static vorspan Intro (levelConfig config, int panels) {
		GameObject intro = Obj("intro", 0, -3000, -300, config.gameObject);
		vorspan v = intro.AddComponent<vorspan>();
		v.yheight = 700;
		v.seqArrangeDistance = 5000;
		v.waitTillStart = 2;
		v.seqGroup = Obj("introGroup", 0, 0, 0, intro);
		v.seqs = new GameObject[panels];
		for (int i = 0; i < panels; i++) {
			v.seqs[i] = Obj("panel" + i, 0, 0, 0, v.seqGroup);
			Art(v.seqs[i], "panel" + i);
			Box(Obj("next" + i, 600, -200, -10, v.seqs[i], "nextButton"), 200, 200).AddComponent<nextButtonVorspan>();
		}
		v.playButton = Box(Obj("playIntro", -600, -200, -10, intro), 200, 200);
		config.textVorspan = intro;
		return v;
	}

	/// <summary>Move-counter level: A dislikes B beside it and D likes A; swapping B and D wins.</summary>
	static levelConfig MoveLevel (int number, bool tutorial) {
		levelConfig config = Level(number, false);
		config.tutorial = tutorial;
		config.countMoves = true;
		config.movesCount = 5;
		config.goldMoves = 4;
		config.silverMoves = 2;
		config.bronzeMoves = 1;
		Partyr[] g = Guests(config, 4);
		g[0].dislikes = new[] { g[1].gameObject };
		g[3].likes = new[] { g[0].gameObject };
		if (tutorial) Intro(config, 2);
		return config;
	}

	/// <summary>Guests move only once the hand is tapped; B's bubble pages the intro on.</summary>
	static void Level1 () {
		levelConfig config = Level(1, true);
		config.tutorial = true;
		Partyr[] g = Guests(config, 3);
		g[0].likes = new[] { g[2].gameObject };
		vorspan intro = Intro(config, 3);
		foreach (Partyr p in g) p.GetComponent<PartyrMovement>().enabled = false;
		g[1].bubble = Hidden(Obj("bubble", 0, 300, -10, g[1].gameObject));
		g[1].gameObject.AddComponent<nextSeqPerClick>().Vorspan = intro;
		Box(Obj("hand", 1200, -600, -20, config.gameObject), 200, 200).AddComponent<Tutoriallvl1>().partyrs = config.Partyrs;
	}

	/// <summary>A and D like C: swapping B and C makes A, B and C happy, then D and B win.</summary>
	static void Level2 () {
		levelConfig config = Level(2, true);
		config.tutorial = true;
		Partyr[] g = Guests(config, 4);
		g[0].likes = new[] { g[2].gameObject };
		g[3].likes = new[] { g[2].gameObject };
		GameObject helpObj = Obj("direction", 0, 1200, -20, config.gameObject);
		helpObj.AddComponent<AudioSource>();
		Tutoriallvl2Direction help = helpObj.AddComponent<Tutoriallvl2Direction>();
		help.partyrs = g.Take(3).Select(p => p.GetComponent<PartyrMovement>()).ToArray();
		help.vorspanObj = Intro(config, 3);
		help.text = Obj("tutorialText", 0, 0, 0, helpObj).AddComponent<TextMesh>();
		help.sound = Clip("good");
		help.block = Hidden(Box(Obj("tutorialBlock", 0, -1200, -10, helpObj), 6000, 4000));
		help.newColor = new Color(0, 1, 0);
		help.levelConfig = config;
	}

	/// <summary>The same guests against the clock: movesCount is in seconds.</summary>
	static void Level5 () {
		levelConfig config = MoveLevel(5, false);
		config.timeLevel = true;
		config.movesCount = 10;
		config.goldMoves = 8;
		config.silverMoves = 5;
		Intro(config, 2);
	}

	/// <summary>A wants the cake of cart1 below it (slot 2), B the balloon of cart2 (slot 4).</summary>
	static void Level6 () {
		levelConfig config = Level(6, false);
		Partyr a = Guest("guestA", 0, 400, config.gameObject, 24);
		Partyr b = Guest("guestB", 1600, 400, config.gameObject, 25);
		config.Partyrs = new[] { a.gameObject, b.gameObject };
		a.likes = new[] { Cart(config, "cart1", 1, "cake") };
		b.likes = new[] { Cart(config, "cart2", 3, "balloon") };
	}

	static GameObject Cart (levelConfig config, string name, int slot, string load) {
		GameObject cart = Box(Obj(name, -1600 + slot * 800, 0, 0, config.gameObject), 200, 200);
		cart.AddComponent<AudioSource>();
		objectmove move = cart.AddComponent<objectmove>();
		move.positions = new float[] { -1600, -800, 0, 800, 1600 };
		move.curPos = slot;
		move.soundclip = Clip("cart");
		return Art(Obj(load, 0, 0, -1, cart), load).gameObject;
	}

	/// <summary>A likes the planet beside the rock; the teleporters swap A and the rock.</summary>
	static void Level7 () {
		levelConfig config = Level(7, false);
		config.spaceLevel = true;
		GameObject root = config.gameObject;
		Partyr a = Guest("guestA", -1200, 0, root, 28);
		Partyr b = Guest("guestB", 0, -700, root, 29);
		config.Partyrs = new[] { a.gameObject, b.gameObject };
		a.likes = new[] { Art(Obj("planet", 1200, 400, 0, root), "planet").gameObject };
		GameObject porter = Obj("teleporter", 0, 0, 0, root);
		porter.AddComponent<AudioSource>().clip = Clip("teleport", 3);
		teleportScript port = porter.AddComponent<teleportScript>();
		port.teleport1 = Box(Obj("teleport1", -1200, -400, -10, root), 300, 150);
		port.animator1 = port.teleport1.AddComponent<Animator>();
		port.teleport2 = Box(Obj("teleport2", 1200, -400, -10, root), 300, 150);
		port.animator2 = port.teleport2.AddComponent<Animator>();
		port.object1 = a.gameObject;
		port.object2 = Art(Obj("rock", 1200, 0, 0, root), "rock").gameObject;
		port.portCurve = new AnimationCurve();
	}

	/// <summary>A story interlude: bubbles, then a next and a slide button rise from below.</summary>
	static void Story (int number, int next, bool final) {
		GameObject root = Obj("story" + number, 0, -20000, 0);
		root.AddComponent<AudioSource>();
		shortInterlude story = root.AddComponent<shortInterlude>();
		story.nextLevelNr = next;
		story.final = final;
		story.setWin = true;
		story.bumpSound = Clip("bump");
		story.partyrs = new Partyr[2];
		for (int i = 0; i < 2; i++) {
			GameObject guest = Obj("storyGuest" + i, i * 1000 - 500, 0, 0, root);
			Art(guest, "storyGuest" + i);
			story.partyrs[i] = guest.AddComponent<Partyr>();
			guest.AddComponent<Animator>();
		}
		story.speechBubbles = new GameObject[0];
		story.buttons = new GameObject[0];
		if (final) return;
		story.speechBubbles = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			story.speechBubbles[i] = Hidden(Obj("speech" + i, i * 500 - 500, 600, -10, root));
			Art(story.speechBubbles[i], "speech" + i);
		}
		story.waits = new float[] { 0, 1.5f, 1.5f };
		GameObject scenery = Obj("storyScenery", 0, -400, 5, root);
		Art(scenery, "scenery");
		GameObject nextButton = Box(Obj("nextStory", 600, -1700, -20, root), 300, 200);
		nextButton.AddComponent<nextFromStory>().storyObj = story;
		GameObject slide = Box(Obj("slideStory", -600, -1700, -20, root), 300, 200);
		slide.AddComponent<slideObjects>().objs = new[] { scenery };
		story.buttons = new[] { nextButton, slide };
	}
}
