// The scenes that Unity would load from its scene files, built as plain objects: only what the
// scripts look up or use. Art is a named placeholder. The main menu lies around y 0, the level
// menu around y 10000 and the level area around y -20000.
using UnityEngine;

public static partial class Scenes {

	/// <summary>
	/// Camera stops of the main menu pages, 4800 apart from x 383; page 2, for example, sits at 383
	/// + 2 * 4800 = 9983. The page colliders and the buttons placed by mainPages[i] line up with
	/// these stops.
	/// </summary>
	public static readonly float[] mainPages = { 383, 5183, 9983, 14783, 19583, 24383 };
	/// <summary>
	/// Stops of the level menu's eight pages, 4800 apart from x 0; the level buttons are placed
	/// relative to them.
	/// </summary>
	public static readonly float[] levelPages = { 0, 4800, 9600, 14400, 19200, 24000, 28800, 33600 };

	/// <summary>
	/// Resets the host to the screen size, then maps each scene name to the method that builds it.
	/// A later load by name can therefore reach only the listed names. Stories 101 and 399 share
	/// Story: 101 leads on to number 4, and 399 is marked final. Splash is loaded last, after every
	/// name is registered.
	/// </summary>
	public static void Start (int width, int height) {
		EngineHost.Reset(width, height);
		EngineHost.RegisterScene("splash", Splash);
		EngineHost.RegisterScene("main", MainScene);
		EngineHost.RegisterScene("level1", Level1);
		EngineHost.RegisterScene("level2", Level2);
		EngineHost.RegisterScene("level3", () => MoveLevel(3, true));
		EngineHost.RegisterScene("level4", () => MoveLevel(4, false));
		EngineHost.RegisterScene("level5", Level5);
		EngineHost.RegisterScene("level6", Level6);
		EngineHost.RegisterScene("level7", Level7);
		EngineHost.RegisterScene("level60", () => MoveLevel(60, false));
		EngineHost.RegisterScene("level101", () => Story(101, 4, false));
		EngineHost.RegisterScene("level399", () => Story(399, 0, true));
		EngineHost.LoadScene("splash");
	}

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are always relative to the parent;
	/// with no parent they are world coordinates. A tag is set only when one is given.
	/// </summary>
	static GameObject Obj (string name, float x, float y, float z, GameObject parent = null, string tag = null) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		if (tag != null) go.tag = tag;
		return go;
	}

	static GameObject Box (GameObject go, float width, float height) {
		// Mouse clicks and PartyrMovement's raycast hit this collider, so an object built without
		// Box cannot be pressed. Its depth is always 10.
		go.AddComponent<BoxCollider>().size = new Vector3(width, height, 10);
		return go;
	}

	static SpriteRenderer Art (GameObject go, string sprite) {
		SpriteRenderer sr = go.AddComponent<SpriteRenderer>();
		// The sprite carries only a name, which Commands.show prints.
		sr.sprite = new Sprite { name = sprite };
		return sr;
	}

	static AudioClip Clip (string name, float length = 1) {
		// Length is in seconds, 1 unless given.
		return new AudioClip { name = name, length = length };
	}

	static GameObject Hidden (GameObject go) {
		// Returns the same object, so it can wrap an Obj or Box call inline.
		go.SetActive(false);
		return go;
	}

	/// <summary>A plain button: a tap sends message to target.</summary>
	static GameObject Button (string name, float x, float y, float z, GameObject parent, GameObject target, string message) {
		// Every plain button gets a 300 by 200 collider and a sprite named after the button
		// itself.
		GameObject go = Box(Obj(name, x, y, z, parent), 300, 200);
		Art(go, name);
		buttonClass b = go.AddComponent<buttonClass>();
		b.target = target;
		b.message = message;
		return go;
	}

	static GameObject[] Row (string prefix, int count, GameObject parent) {
		GameObject[] row = new GameObject[count];
		for (int i = 0; i < count; i++) {
			// Dots are 80 apart, offset by half the count; for a count of 8, x runs from -320 to
			// 240.
			row[i] = Obj(prefix + i, (i - count / 2f) * 80, 0, 0, parent);
			Art(row[i], "dot");
		}
		return row;
	}

	static menuNavigation Navigation (string name, int dots, GameObject parent) {
		// Sits 1200 below its parent and 100 behind it. MainScene parents both navigations to the
		// camera, so the dots travel with it.
		GameObject go = Obj(name, 0, -1200, 100, parent);
		menuNavigation nav = go.AddComponent<menuNavigation>();
		// Dots and shadows are two rows of the same count. MainScene asks for 6 and 8, one per
		// entry of mainPages and levelPages.
		nav.dots = Row(name + "Dot", dots, go);
		nav.shadows = Row(name + "Shadow", dots, go);
		nav.activeDot = Color.white;
		nav.activeShadow = new Color(0, 0, 0, 0.5f);
		nav.inactiveDot = new Color(0.5f, 0.5f, 0.5f);
		nav.inactiveShadow = new Color(0, 0, 0, 0.2f);
		for (int i = 0; i < dots; i++) {
			// Only index 0 starts in the active colors; every other dot and shadow starts
			// inactive.
			nav.dots[i].GetComponent<SpriteRenderer>().color = i == 0 ? nav.activeDot : nav.inactiveDot;
			nav.shadows[i].GetComponent<SpriteRenderer>().color = i == 0 ? nav.activeShadow : nav.inactiveShadow;
		}
		return nav;
	}

	/// <summary>A guest: Partyr, PartyrMovement, an Animator and a collider.</summary>
	static Partyr Guest (string name, float x, float y, GameObject parent, int nr, float near = 450) {
		// nearDistance defaults to 450, so level guests 400 apart are near their neighbours but
		// not guests two places away at 800.
		GameObject go = Box(Obj(name, x, y, 0, parent), 200, 250);
		Art(go, "guest" + nr);
		Partyr p = go.AddComponent<Partyr>();
		p.partyrNr = nr;
		p.nearDistance = near;
		// Empty arrays rather than null, since Partyr.checkHappy loops over both.
		p.likes = new GameObject[0];
		p.dislikes = new GameObject[0];
		// Its levelConfig is left unset here; PartyrMovement.drop falls back to the main menu
		// config when that field is null.
		go.AddComponent<PartyrMovement>();
		go.AddComponent<Animator>();
		return p;
	}

	static void Splash () {
		GameObject root = Obj("splash", 0, 0, 0);
		splashScript splash = root.AddComponent<splashScript>();
		splash.vig = Obj("splashVig", 0, 0, 0, root, "oldVig");
		splash.partyrs = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			// Three guests at x -400, 0 and 400, all hidden at the start.
			splash.partyrs[i] = Hidden(Obj("splashGuest" + i, (i - 1) * 400, 0, 0, root));
		}
		GameObject curtain = Obj("splashCurtain", 0, 0, 10, root);
		vorhangLoad load = curtain.AddComponent<vorhangLoad>();
		load.splash = true;
		load.dots = Row("splashDot", 3, curtain);
	}

	static void MainScene () {
		// Starts above startCameraPos, at the same x 383 as the first main page.
		GameObject camObj = Obj("Main Camera", 383, 2500, -3000, null, "MainCamera");
		Camera cam = camObj.AddComponent<Camera>();
		cam.orthographicSize = 1330;
		cameraMovement move = camObj.AddComponent<cameraMovement>();
		camObj.AddComponent<cameraResize>();
		camObj.AddComponent<changeQuality>().camera = cam;
		camObj.AddComponent<AudioSource>();
		GameObject curtain = Obj("curtain", 0, -500, 100, camObj);
		// The curtain is a child of the camera, so it moves with it.
		curtain.AddComponent<vorhangLoad>().dots = Row("curtainDot", 3, curtain);

		move.positions = mainPages;
		move.positionsLevel = levelPages;
		move.speed = 2;
		move.speedMoveTo = 1;
		move.vorhang = curtain;
		// startCameraPos lines up with the first main page and levelMenuCameraPos with the level
		// menu at y 10000. levelCameraPos, at y -20000, is where every level and story root is
		// built.
		move.startCameraPos = Obj("startCameraPos", 383, 0, -2000).transform;
		move.levelMenuCameraPos = Obj("levelMenuCameraPos", 0, 10000, -2000).transform;
		move.levelCameraPos = Obj("levelCameraPos", 0, -20000, -2000);
		move.menuNavi = Navigation("menuNavi", 6, camObj);
		move.levelNavi = Navigation("levelNavi", 8, camObj);
		// Only the main menu navigation shows at the start.
		Hidden(move.levelNavi.gameObject);
		move.winSound = Clip("win");
		move.awardSound = Clip("award");
		move.slide1 = Clip("slide1");
		move.slide2 = Clip("slide2");
		move.gold = new Sprite { name = "gold" };
		move.silver = new Sprite { name = "silver" };
		move.bronze = new Sprite { name = "bronze" };
		move.WinMenuEase = new AnimationCurve();
		Obj("inlevelStuff", 0, 0, 0, null, "inlevelStuff");

		GameObject progressObj = Obj("levelProgress", 0, 10000, 0, null, "levelProgress");
		levelProgress progress = progressObj.AddComponent<levelProgress>();
		progress.goldAward = new Sprite { name = "goldAward" };
		progress.silverAward = new Sprite { name = "silverAward" };
		progress.bronzeAward = new Sprite { name = "bronzeAward" };
		progress.noAward = new Sprite { name = "noAward" };
		progress.locked = new Sprite { name = "locked" };
		// Sized 61 so level numbers 1 to 60 index the arrays directly, with index 0 getting a
		// button too. Only levels 1 and 2 start unlocked.
		progress.levelUnlocked = new int[61];
		progress.levelUnlocked[1] = 1;
		progress.levelUnlocked[2] = 1;
		progress.levelAward = new int[61];
		progress.levelButtons = new GameObject[61];
		for (int i = 0; i <= 60; i++) {
			// Ten buttons per page, in two rows of five set 600 apart around the page's stop. For
			// level 17, the page is 16 / 10 = 1, so x = 4800 + (16 % 5 - 2) * 600 = 4200. Then 16
			// % 10 = 6 puts it in the lower row at y -300. Button 0 stands alone at (-2000, 900).
			int page = i == 0 ? 0 : (i - 1) / 10;
			float x = i == 0 ? -2000 : levelPages[page] + ((i - 1) % 5 - 2) * 600;
			float y = i == 0 ? 900 : (i - 1) % 10 < 5 ? 300 : -300;
			GameObject button = Box(Obj("level" + i, x, y, -10, progressObj), 300, 300);
			// Every button's award child starts with the locked sprite.
			Art(Obj("award" + i, 0, -100, -1, button), "locked");
			levelScript level = button.AddComponent<levelScript>();
			level.SceneNrToAdd = i;
			level.cameraMovement = move;
			// Each level button unlocks the next number; level 60 unlocks none.
			level.levelsToUnlock = i < 60 ? new[] { i + 1 } : new int[0];
			progress.levelButtons[i] = button;
		}
		// This story button loads number 101, the scene registered as Story(101, 4, false).
		levelScript story = Box(Obj("story1", 1800, -900, -10, progressObj), 300, 300).AddComponent<levelScript>();
		story.story = true;
		story.noAward = true;
		story.checkNumberOnStory = 4;
		story.SceneNrToAdd = 101;
		story.cameraMovement = move;
		progress.starsText = Obj("stars", -1800, 1000, -10, progressObj).AddComponent<TextMesh>();
		move.levelMenuObj = Obj("levelMenu", 0, 0, 0);
		move.levelMenuObj.AddComponent<levelMenu>();

		GameObject musicObj = Obj("music", 0, 0, 0, null, "levelMusicScript");
		musicObj.AddComponent<AudioSource>();
		levelMusicScript music = musicObj.AddComponent<levelMusicScript>();
		// Song lengths are in seconds.
		music.songList = new[] { Clip("song0", 20), Clip("song1", 25), Clip("song2", 30) };
		music.on = new Sprite { name = "musicOn" };
		music.off = new Sprite { name = "musicOff" };
		move.levelMusic = Obj("levelMusic", 0, 0, 0, null, "levelMusic");
		move.levelMusic.AddComponent<AudioSource>();

		// the main menu: MainMenuStuff[0]
		GameObject menu = Obj("mainMenu", 0, 0, 0);
		for (int i = 0; i < mainPages.Length; i++) {
			// One 4800 by 2700 collider per page, centred on its camera stop and tagged mainMenu.
			Box(Obj("mainPage" + i, mainPages[i], 0, 100, menu, "mainMenu"), 4800, 2700);
		}
		progress.firstTimeText = Obj("touch", 383, -300, 0, menu);
		progress.firstTimeText.AddComponent<TextMesh>().text = "touch";
		changePosition title = Obj("title", 383, 1100, 0, menu).AddComponent<changePosition>();
		// Alternative title positions, one per screen group, all at x 383.
		title.newPositionIPAD = new Vector3(383, 1000, 0);
		title.newPositionIPHONE1 = new Vector3(383, 1050, 0);
		title.newPosition1610 = new Vector3(383, 1050, 0);
		title.newPositionIPHONE2 = new Vector3(383, 1100, 0);
		Obj("menuVig", 383, 0, 50, menu).AddComponent<vigResize>().camera = cam;
		// The play button sends switchToLevelMenu to the camera object, which carries
		// cameraMovement.
		Button("play", 1800, 900, -20, menu, camObj, "switchToLevelMenu");
		Box(Obj("gamecenter", -1500, 1100, -20, menu), 200, 200).AddComponent<gamecenter>().levelProgress = progress;
		// The clear and unlock buttons stand on main page 1; the three link buttons stand 600
		// apart on page 2.
		Box(Obj("clear", mainPages[1], 300, -20, menu), 300, 200).AddComponent<clearAllPrefs>().clear = true;
		Box(Obj("unlock", mainPages[1], -300, -20, menu), 300, 200).AddComponent<clearAllPrefs>().unlock = true;
		Box(Obj("twitter", mainPages[2] - 600, -600, -20, menu), 300, 200).AddComponent<linkButton>().twitter = true;
		Box(Obj("rate", mainPages[2], -600, -20, menu), 300, 200).AddComponent<linkButton>().rate = true;
		Box(Obj("gift", mainPages[2] + 600, -600, -20, menu), 300, 200).AddComponent<linkButton>().gift = true;

		GameObject configObj = Obj("mainMenuConfig", 0, 0, 0, menu, "levelMenuConfig");
		mainMenuConfig config = configObj.AddComponent<mainMenuConfig>();
		move.mainMenuConfig = config;
		config.allPartyrs = new GameObject[31];
		for (int i = 0; i < 31; i++) {
			// Guests sit in rows of eight, 300 apart, with rows 220 apart, and nearDistance here
			// is 320. Guest 24 is at x 383 - 3.5 * 300 = -667 and guest 25 at -367, both in row 3
			// at y -1160. They are 300 apart, so 24 starts near the guest it dislikes. Guest 4, at
			// (533, -500), is far from guest 25, which likes it. The index i is also each guest's
			// number.
			config.allPartyrs[i] = Guest("guest" + i, 383 + (i % 8 - 3.5f) * 300, -500 - i / 8 * 220, configObj, i, 320).gameObject;
		}
		config.allPartyrs[25].GetComponent<Partyr>().likes = new[] { config.allPartyrs[4] };
		config.allPartyrs[24].GetComponent<Partyr>().dislikes = new[] { config.allPartyrs[25] };
		GameObject mute = Art(Box(Obj("mute", 2300, 1100, -20, menu), 200, 200), "musicOn").gameObject;
		mute.AddComponent<mutemusic>().menu = true;
		GameObject nextSong = Art(Box(Obj("nextSong", 2000, 1100, -20, menu), 200, 200), "nextSong").gameObject;
		nextSong.AddComponent<musicbox>().menu = true;
		// Both menu music buttons are handed to mainMenuConfig together.
		config.musicButtons = new[] { mute, nextSong };

		gameStart start = Obj("gameStart", 0, 0, 0).AddComponent<gameStart>();
		start.cam = camObj;
		start.curve = new AnimationCurve();
		start.menuNavigation = move.menuNavi.gameObject;
		start.levelNavigation = move.levelNavi.gameObject;

		// MainMenuStuff[1]: the back button, shown on every page of the level menu
		GameObject back = Hidden(Obj("backMenu", 0, 0, 0, camObj));
		// Sends switchToMenu to the camera object. Its hidden holder is a child of the camera, so
		// it follows the camera onto every level page.
		Button("back", -2000, 1100, 100, back, camObj, "switchToMenu");
		// MainMenuStuff[2]: the level menu's swipe pages
		GameObject pages = Hidden(Obj("levelMenuPages", 0, 10000, 0));
		for (int i = 0; i < levelPages.Length; i++) {
			// Level page colliders share the mainMenu tag and size of the main pages and reach y
			// 10000 through their parent.
			Box(Obj("levelPage" + i, levelPages[i], 0, 100, pages, "mainMenu"), 4800, 2700);
		}
		move.MainMenuStuff = new[] { menu, back, pages };

		// the menus shown over the level area
		move.WinMenu = Hidden(Obj("winMenu", 0, -20000, -500));
		// The win, lose and tutorial menus sit at the level area's y -20000 and z -500, in front
		// of any level root.
		move.awardObj = Obj("award", 0, 300, -10, move.WinMenu);
		Art(move.awardObj, "none");
		move.awardCircle = Obj("awardCircle", 0, 300, -5, move.WinMenu);
		// Next and retry send to the levelProgress object; both level-menu buttons send to the
		// camera object.
		Button("next", 600, -900, -10, move.WinMenu, progressObj, "LoadNextLevel");
		Button("levelMenuButton", -600, -900, -10, move.WinMenu, camObj, "switchToLevelMenuFromLevel");
		move.LoseMenu = Hidden(Obj("loseMenu", 0, -20000, -500));
		Button("retry", 600, -900, -10, move.LoseMenu, progressObj, "LoadSameLevel");
		Button("loseLevelMenu", -600, -900, -10, move.LoseMenu, camObj, "switchToLevelMenuFromLevel");
		move.TutorialMenu = Hidden(Obj("tutorialMenu", 0, -20000, -500));

		// prefab assets
		move.ConfettiObj = Obj("confetti", 0, -19000, -400);
		// The confetti stands 1000 above the level area's y and carries destroyAfterStart.
		move.ConfettiObj.AddComponent<destroyAfterStart>();
		// Each of the three prefabs is passed to MarkAsset as soon as it is built. The GUI gets
		// the same camera and progress objects that the menus send to.
		EngineHost.MarkAsset(move.ConfettiObj);
		move.Hinweis = Obj("hint", 0, 0, 0);
		move.Hinweis.AddComponent<hinweisScript>();
		EngineHost.MarkAsset(move.Hinweis);
		move.GUIObj = Gui(camObj, progressObj);
		EngineHost.MarkAsset(move.GUIObj);
	}

	/// <summary>The in-level GUI asset, placed where the level shows, in front of its block wall.</summary>
	static GameObject Gui (GameObject camObj, GameObject progressObj) {
		// Built at the level area's y and at z -100, in front of a block wall, which lies at z -50
		// under its level root.
		GameObject gui = Obj("GUI", 0, -20000, -100);
		GUIScript script = gui.AddComponent<GUIScript>();
		// The counter's children carry the tags their readers look for. These are countText,
		// awardMeter, the meter top and bottom points 600 above and below, meterGold and
		// meterSilber.
		script.Counter = Hidden(Obj("counter", -1800, 0, 0, gui));
		Obj("countText", 0, 900, 0, script.Counter, "countText").AddComponent<TextMesh>();
		Art(Obj("awardMeter", 0, 0, 0, script.Counter, "awardMeter"), "meter");
		Obj("meterTop", 0, 600, 0, script.Counter, "meterTopPoint");
		Obj("meterBottom", 0, -600, 0, script.Counter, "meterBottomPoint");
		Art(Obj("meterGold", 150, 0, 0, script.Counter, "meterGold"), "goldMarker");
		Art(Obj("meterSilver", 150, 0, 0, script.Counter, "meterSilber"), "silverMarker");
		script.meter = Obj("meter", 0, 0, 1, script.Counter);
		Art(script.meter, "meterGreen");
		Art(Obj("meterFill", 0, 0, 0, script.meter), "meterGreen");
		script.red = new Sprite { name = "meterRed" };
		script.clock = Hidden(Obj("clock", -1800, 900, 0, gui));
		script.clock.AddComponent<Animation>();
		// Pause sends pauseMenuUp to the GUI object itself and resume sends pauseMenuDown. Restart
		// sends to levelProgress, and the pause menu's level-menu button sends to the camera
		// object.
		Button("pause", 2100, 1100, 0, gui, gui, "pauseMenuUp");
		// Plus, minus and their time forms share the pause button's spot at z -5, in front of it;
		// only plus starts visible.
		script.PlusObj = Obj("plus", 2100, 1100, -5, gui);
		script.MinusObj = Hidden(Obj("minus", 2100, 1100, -5, gui));
		script.PlusObjTime = Hidden(Obj("plusTime", 2100, 1100, -5, gui));
		script.MinusObjTime = Hidden(Obj("minusTime", 2100, 1100, -5, gui));
		script.PauseMenu = Hidden(Obj("pauseMenu", 0, 0, -100, gui));
		Button("resume", 0, 300, 0, script.PauseMenu, gui, "pauseMenuDown");
		Button("restart", 0, 0, 0, script.PauseMenu, progressObj, "LoadSameLevelFromPause");
		Button("pauseLevelMenu", 0, -300, 0, script.PauseMenu, camObj, "switchToLevelMenuFromLevel");
		script.pauseScreen = Hidden(Obj("pauseScreen", 0, 0, -50, gui));
		script.bleep1 = Clip("bleep1");
		script.bleep2 = Clip("bleep2");
		GameObject mute = Box(Obj("muteLevel", 1500, 1100, 0, gui), 200, 200);
		// Only the renderer is switched off; the collider stays in place.
		Art(mute, "musicOn").enabled = false;
		mute.AddComponent<mutemusic>();
		GameObject nextSong = Box(Obj("nextSongLevel", 1800, 1100, 0, gui), 200, 200);
		Art(nextSong, "nextSong").enabled = false;
		nextSong.AddComponent<musicbox>();
		return gui;
	}
}
