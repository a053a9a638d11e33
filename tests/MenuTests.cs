// The splash and the menus.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks the splash, main menu paging, menu guests, music, level menu, clear and unlock, link
/// buttons and the Game Center button. Side effects that leave the game, such as downloads and
/// opened URLs, are read back through Count, which counts matching log lines. Cam.curPos is the
/// index of the page the camera is on. It is checked together with the camera position taken from
/// the Scenes page tables.
/// </summary>
public class MenuTests : GameTest {

	[Fact]
	public void SplashShowsOneGuestLoadsMainAndRemovesItself () {
		Start();
		// Exactly one of the three splash guests is shown.
		Assert.Equal(1, Enumerable.Range(0, 3).Count(i => Find("splashGuest" + i) != null));
		// The main scene is loaded within 0.3 seconds while the splash is still up. Later the
		// splash removes itself but leaves splashVig behind.
		Do("wait 0.3");
		Assert.NotNull(Find("Main Camera"));
		Assert.NotNull(Find("splash"));
		Do("wait 6");
		Assert.Null(Find("splash"));
		Assert.NotNull(Find("splashVig"));
	}

	[Fact]
	public void ExpansionFileIsFetchedOnlyWhenItsFolderLacksTheMainObb () {
		// A unique temp folder keeps runs from sharing expansion files.
		string folder = Path.Combine(Path.GetTempPath(), "obb" + Guid.NewGuid());
		Directory.CreateDirectory(folder);
		try {
			Start();
			Do("wait 0.2");
			// With no EXPANSION_PATH set, no download is asked for.
			Assert.Equal(0, Count("download asked for"));
			Environment.SetEnvironmentVariable("EXPANSION_PATH", folder);
			// An empty folder leads to one download request. After main.1.obb is written the count
			// is still 1.
			Start();
			Do("wait 0.2");
			Assert.Equal(1, Count("download asked for"));
			File.WriteAllText(Path.Combine(folder, "main.1.obb"), "");
			Start();
			Do("wait 0.2");
			Assert.Equal(1, Count("download asked for"));
		} finally {
			// Clearing the variable and deleting the folder keeps later tests from seeing this
			// expansion path.
			Environment.SetEnvironmentVariable("EXPANSION_PATH", null);
			Directory.Delete(folder, true);
		}
	}

	[Fact]
	public void IntroRefusesSwipesUntilTheCameraArrivesAndTheScreenFits () {
		Start();
		// A swipe made during the intro camera move is ignored and the page stays at 0.
		Do("wait 2; swipe mainPage0 200; wait 1");
		Assert.Equal(0, Cam.curPos);
		Do("wait 4");
		// At the default screen size the camera ends at x 383 with size 1330 and quality level 1.
		Assert.Equal(new Vector3(383, 0, -2000).ToString(), Pos("Main Camera").ToString());
		Assert.Equal(-1160, Find("menuNavi").transform.localPosition.y, 1);
		Assert.Equal(1330, Get<Camera>("Main Camera").orthographicSize);
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		Assert.Equal(new Vector3(60, 60, 28).ToString(), Find("menuVig").transform.localScale.ToString());
		// A 1024 by 768 screen gives a different fit: size 1550, quality 0, another vignette
		// scale, and the title at y 1000 scaled 1.1.
		Start("", 1024, 768);
		Do("wait 6");
		Assert.Equal(1550, Get<Camera>("Main Camera").orthographicSize);
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Assert.Equal(new Vector3(50, 65, 32).ToString(), Find("menuVig").transform.localScale.ToString());
		Assert.Equal(1000, Pos("title").y);
		Assert.Equal(1.1f, Find("title").transform.localScale.x, 3);
	}

	[Fact]
	public void SwipesTurnMainMenuPagesAndPageFourWrapsToPageZero () {
		Start();
		Do("wait 6");
		Assert.NotEqual(Color.white, Get<SpriteRenderer>("menuNaviDot1").color);
		// A swipe of 200 turns to page 1, moves the camera to that page's x and turns its dot
		// white.
		Do("swipe mainPage0 200; wait 1");
		Assert.Equal(1, Cam.curPos);
		Assert.Equal(Scenes.mainPages[1], Pos("Main Camera").x);
		Assert.Equal(Color.white, Get<SpriteRenderer>("menuNaviDot1").color);
		Assert.NotEqual(Color.white, Get<SpriteRenderer>("menuNaviDot0").color);
		Do("swipe mainPage1 -200; wait 1");
		Assert.Equal(0, Cam.curPos);
		// A swipe of only 80 is too short, so the camera stays on page 0 at x 383.
		Do("swipe mainPage0 80; wait 1");
		Assert.Equal(0, Cam.curPos);
		Assert.Equal(383, Pos("Main Camera").x);
		Do("swipe mainPage0 200; wait 1; swipe mainPage1 200; wait 1; swipe mainPage2 200; wait 1");
		Assert.Equal(3, Cam.curPos);
		// Swiping past page 3 wraps to page 0 and its dot.
		Do("swipe mainPage3 200; wait 2");
		Assert.Equal(0, Cam.curPos);
		Assert.Equal(383, Pos("Main Camera").x);
		Assert.Equal(Color.white, Get<SpriteRenderer>("menuNaviDot0").color);
	}

	[Fact]
	public void MenuGuestsShowWhenUnlockedAndSwapWithMoodsUpdated () {
		// Partyr7=1 shows guest7 but not guest8. guest24 is shown regardless.
		Start("Partyr7=1");
		Do("wait 6");
		Assert.NotNull(Find("guest7"));
		Assert.Null(Find("guest8"));
		Assert.NotNull(Find("guest24"));
		Assert.False(Happy("guest25"));
		Assert.False(Happy("guest24"));
		Vector3 four = Pos("guest4"), twentyFour = Pos("guest24");
		// Swapping guest4 and guest24 exchanges their positions and makes both guest24 and guest25
		// happy.
		Do("drag guest4 guest24; wait 1");
		Assert.Equal(twentyFour.ToString(), Pos("guest4").ToString());
		Assert.Equal(four.ToString(), Pos("guest24").ToString());
		Assert.True(Happy("guest25"));
		Assert.True(Happy("guest24"));
	}

	[Fact]
	public void MusicStartsMutesUnmutesAndMovesOnToTheNextSong () {
		Start();
		Do("wait 1");
		AudioSource music = Get<AudioSource>("music");
		Assert.Equal("song0", music.clip.name);
		Assert.True(music.isPlaying);
		// Mute stops the song and shows musicOff. Tapping it again resumes the song and shows
		// musicOn.
		Do("wait 5; tap mute; wait 0.2");
		Assert.Equal("musicOff", Sprite("mute"));
		Assert.False(music.isPlaying);
		Do("tap mute; wait 0.2");
		Assert.Equal("musicOn", Sprite("mute"));
		Assert.True(music.isPlaying);
		Do("tap nextSong; wait 1");
		Assert.Equal("song1", music.clip.name);
		// When song1 ends the player moves on to song2 and keeps playing.
		Do("wait 26");
		Assert.Equal("song2", music.clip.name);
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void LevelMenuOpensOnTheCurrentPageWithAwardsStarsBounceAndHint () {
		// lastLevel=25 makes the level menu open on page 1.
		Start("lastLevel=25 level4=1 levelAward4=3 level5=1 levelAward5=2 level6=1 levelAward6=1 level7=1 level21=1");
		Do("wait 6; tap play; wait 1.5");
		Assert.Equal(Scenes.levelPages[1], Pos("Main Camera").x);
		// Saved awards 3, 2 and 1 show gold, silver and bronze. An unlocked level with no award
		// shows noAward, and a level that is not unlocked shows locked. The stars text is their
		// sum, 3+2+1=6.
		Assert.Equal("goldAward", Sprite("award4"));
		Assert.Equal("silverAward", Sprite("award5"));
		Assert.Equal("bronzeAward", Sprite("award6"));
		Assert.Equal("noAward", Sprite("award7"));
		Assert.Equal("locked", Sprite("award8"));
		Assert.Equal("6", Text("stars"));
		Assert.NotNull(Find("hint(Clone)"));
		float bounced = 0, gold = 0;
		// The peak height is sampled for 9 seconds. Level7, unlocked with no award, bounces above
		// 9710, while gold level4 never rises above 10300.
		for (int i = 0; i < 90; i++) {
			Do("wait 0.1");
			bounced = Math.Max(bounced, Pos("level7").y);
			gold = Math.Max(gold, Pos("level4").y);
		}
		Assert.True(bounced > 9710);
		Assert.Equal(10300, gold);
		// Five swipes from page 1 wrap round to page 0.
		for (int page = 1; page < 6; page++) Do("swipe levelPage" + page + " 200; wait 1");
		Assert.Equal(0, Cam.curPos);
		Assert.Equal(Scenes.levelPages[0], Pos("Main Camera").x);
		Do("tap back; wait 1");
		Assert.Equal(383, Pos("Main Camera").x);
		Assert.NotNull(Find("mainMenu"));
		// Reopening the level menu no longer shows the hint.
		Do("tap play; wait 0.5");
		Assert.Null(Find("hint(Clone)"));
	}

	[Fact]
	public void UnlockedLevelButtonLoadsItsLevelAndLockedOnesDoNothing () {
		Start();
		// Level9 and story1 are locked here, so tapping them loads nothing and the camera stays at
		// the level menu.
		Do("wait 6; tap play; wait 1.5; tap level9; tap story1; wait 2");
		Assert.Null(Find("stage9"));
		Assert.Null(Find("story101"));
		Assert.Equal(10000, Pos("Main Camera").y);
		// Level 1 is open without any prefs. Its camera goes to y -20000, the stage slides to x 0,
		// and the level menu pages are removed.
		Do("tap level1; wait 1");
		Assert.NotNull(Find("stage1"));
		Assert.Equal(-20000, Pos("Main Camera").y);
		Do("wait 2");
		Assert.Equal(0, Pos("stage1").x);
		Assert.Null(Find("levelMenuPages"));
	}

	[Fact]
	public void ClearLocksTheLevelsAndUnlockOpensAllLevelsAndGuests () {
		Start("level4=1 levelAward4=3 Partyr7=1");
		// Clear deletes saved awards, relocks the level buttons and hides unlocked menu guests.
		Do("wait 6; swipe mainPage0 200; wait 1; tap clear");
		Assert.False(PlayerPrefs.HasKey("levelAward4"));
		Assert.Equal("locked", Sprite("award4"));
		Assert.Null(Find("guest7"));
		// Unlock sets every level up to 60 and shows the guests again.
		Do("tap unlock");
		Assert.Equal(1, PlayerPrefs.GetInt("level60"));
		Assert.Equal("noAward", Sprite("award60"));
		Assert.NotNull(Find("guest7"));
	}

	[Fact]
	public void LinkButtonsOpenTheirAddresses () {
		Start();
		// The tap opens both an app URL and a web URL. Rate and gift open the same store URL,
		// which is counted twice.
		Do("wait 6; swipe mainPage0 200; wait 1; swipe mainPage1 200; wait 1; tap twitter; wait 1");
		Assert.Equal(1, Count("open twitter:///user?screen_name=calrorio"));
		Assert.Equal(1, Count("open http://www.twitter.com/calrorio"));
		Do("tap rate; tap gift");
		Assert.Equal(2, Count("open itms-apps://itunes.apple.com/app/idAPP_ID"));
	}

	[Fact]
	public void GameCentreButtonLatchesBusy () {
		Start();
		// The first tap sets busy, and a second tap leaves it set.
		Do("wait 6; tap gamecenter");
		Assert.True(Get<gamecenter>("gamecenter").busy);
		Do("tap gamecenter");
		Assert.True(Get<gamecenter>("gamecenter").busy);
	}
}
