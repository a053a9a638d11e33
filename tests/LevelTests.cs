// Inside the levels: move counter, clock, carts, teleporters, pause and what follows a level.
using UnityEngine;
using Xunit;

/// <summary>
/// Plays whole levels through GameTest's Start, EnterLevel and Do scripts of waits, taps, drags and
/// slides. It then checks the result through positions, texts, sprites, animator flags and saved
/// PlayerPrefs. Start takes space-separated key=value prefs such as level4=1, so the test can open
/// a level without playing the ones before it. Many asserts sample an animation or a delayed menu
/// part-way through. Changing a wait can make a check run before a swap, fade, countdown or menu
/// has finished.
/// </summary>
public class LevelTests : GameTest {

	[Fact]
	public void MoveCounterLevelCountsSwapsAndWinsTheMedalByMovesLeft () {
		Start("level4=1");
		Do("wait 6; tap play; wait 1.5; tap level4; wait 1");
		// Guests start above their spots and have dropped to y 0 three seconds later.
		Assert.True(Find("guestA").transform.localPosition.y > 0);
		Do("wait 3");
		Assert.Equal(0, Find("guestA").transform.localPosition.y);
		Assert.Equal("5", Text("countText"));
		Assert.Equal(Find("muteLevel"), Get<levelMusicScript>("music").musicButtons[0]);
		Assert.True(Get<SpriteRenderer>("muteLevel").enabled);
		float meter = Pos("awardMeter").y, gold = Pos("meterGold").x;
		// A swap that fixes nobody still costs a move. The count goes from 5 to 4, the award meter
		// drops 240 units, and the gold marker stays where it was.
		Do("drag guestC guestD; wait 1");
		Assert.Equal("4", Text("countText"));
		Assert.Equal(meter - 240, Pos("awardMeter").y, 1);
		Assert.Equal(gold, Pos("meterGold").x);
		// After the second wasted move, 3 moves are left. The gold marker has moved 300 units
		// right and the silver marker now sits where gold was, while the meter stays green.
		Do("drag guestC guestD; wait 1.5");
		Assert.Equal("3", Text("countText"));
		Assert.Equal(gold + 300, Pos("meterGold").x);
		Assert.Equal(gold, Pos("meterSilver").x);
		Assert.Equal("meterGreen", Sprite("meter"));
		// This swap wins. With 3 moves left the medal is silver, which is saved as 2 in
		// levelAward4. Level 5 is unlocked with no award yet.
		Do("drag guestB guestD; wait 1");
		Assert.True(Get<Animator>("guestA").GetBool("win"));
		Do("wait 8");
		Assert.NotNull(Find("winMenu"));
		Assert.Equal("silver", Sprite("award"));
		Assert.Equal(2, PlayerPrefs.GetInt("levelAward4"));
		Assert.Equal(1, PlayerPrefs.GetInt("level5"));
		Assert.Equal("noAward", Sprite("award5"));
	}

	[Fact]
	public void MoveCounterLevelIsLostWhenMovesRunOutAndRetryReloadsIt () {
		EnterLevel(4, "level4=1");
		// Four wasted moves leave one, and both meter sprites turn red.
		for (int i = 0; i < 4; i++) Do("drag guestC guestD; wait 0.6");
		Assert.Equal("1", Text("countText"));
		Assert.Equal("meterRed", Sprite("meter"));
		Assert.Equal("meterRed", Sprite("meterFill"));
		// Using the last move loses the level. The lose menu is still absent after 3 seconds and
		// appears one second later.
		Do("drag guestC guestD; wait 3");
		Assert.Null(Find("loseMenu"));
		Do("wait 1");
		Assert.NotNull(Find("loseMenu"));
		Assert.False(PlayerPrefs.HasKey("levelAward4"));
		// Retry reloads the level: the stage is back at x 0 and the count is back to 5.
		Do("tap retry; wait 3");
		Assert.Null(Find("loseMenu"));
		Assert.Equal(0, Pos("stage4").x);
		Assert.Equal("5", Text("countText"));
	}

	[Fact]
	public void TimedLevelCountsDownPausesResumesAndIsLostAtZero () {
		EnterLevel(5, "level5=1");
		// The clock only starts once the intro is paged and playIntro is tapped. It then shows 10.
		Do("wait 2; tap next0; wait 1.5; tap playIntro; wait 2.5");
		Assert.Equal("10", Text("countText"));
		Assert.True(Get<Animation>("clock").isPlaying);
		// The clock counts one per second, so 3 seconds takes 10 down to 7.
		Do("wait 3");
		Assert.Equal("7", Text("countText"));
		// Pause slows time to 0.3 rather than 0 and blocks input with blockWall. The count stays
		// at 7 even after 3 seconds.
		Do("tap pause; wait 3");
		Assert.Equal("7", Text("countText"));
		Assert.Equal(0.3f, Time.timeScale);
		Assert.NotNull(Find("blockWall"));
		Assert.NotNull(Find("pauseScreen"));
		// After resume the count continues from 7 and reaches 5 in 2 seconds. The remaining 5
		// seconds, plus margin, end in a loss that plays the clock's lose animation.
		Do("tap resume; wait 2");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("5", Text("countText"));
		Assert.Null(Find("loseMenu"));
		Do("wait 9");
		Assert.NotNull(Find("loseMenu"));
		Assert.Equal("clock lose animation", Get<Animation>("clock").playing);
	}

	[Fact]
	public void CartsMoveOneFreeSlotAndGuestsFollowWhatTheyCarry () {
		EnterLevel(6, "level6=1");
		Assert.False(Happy("guestA"));
		// Cart positions step by 800 units. Even a short slide of 20 moves cart1 to -800, and a
		// slide of 100 brings it to 0, which makes guestA happy.
		Do("slide cart1 20; wait 1");
		Assert.Equal(-800, Find("cart1").transform.localPosition.x);
		Do("slide cart1 100; wait 1");
		Assert.Equal(0, Find("cart1").transform.localPosition.x);
		Assert.True(Happy("guestA"));
		// Slides move cart2 either way, to 800 and then to 1600. Only the second position makes
		// guestB happy.
		Do("slide cart2 -100; wait 1");
		Assert.Equal(800, Find("cart2").transform.localPosition.x);
		Assert.False(Happy("guestB"));
		Do("slide cart2 100; wait 1");
		Assert.Equal(1600, Find("cart2").transform.localPosition.x);
		Assert.True(Happy("guestB"));
		Assert.NotNull(Find("tutorialMenu"));
	}

	[Fact]
	public void TeleporterSwapsBothObjectsWithAFade () {
		EnterLevel(7, "level7=1");
		// Vectors are compared as formatted, rounded text rather than as exact floats.
		Vector3 guest = Find("guestA").transform.localPosition, rock = Find("rock").transform.localPosition;
		Assert.False(Happy("guestA"));
		// Tapping teleport2 sets porting on teleport1 and starts fading guestA.
		Do("tap teleport2; wait 1.5");
		Assert.True(Get<Animator>("teleport1").GetBool("porting"));
		Assert.True(Get<SpriteRenderer>("guestA").color.a < 1);
		// About 2.6 seconds in, the rock is almost invisible but guestA has not moved yet.
		Do("wait 1.1");
		Assert.True(Get<SpriteRenderer>("rock").color.a < 0.15f);
		Assert.Equal(guest.ToString(), Find("guestA").transform.localPosition.ToString());
		// By about 4.5 seconds the two have swapped places, the rock has faded back in, and guestA
		// is happy.
		Do("wait 1.9");
		Assert.Equal(rock.ToString(), Find("guestA").transform.localPosition.ToString());
		Assert.Equal(guest.ToString(), Find("rock").transform.localPosition.ToString());
		Assert.True(Get<SpriteRenderer>("rock").color.a > 0.5f);
		Assert.True(Happy("guestA"));
	}

	[Fact]
	public void PauseMenuResumesRestartsAndGoesBackToTheLevelMenu () {
		EnterLevel(4, "level4=1");
		Do("tap pause");
		// While paused, the minus button is shown and plus is hidden. Resume reverses this.
		Assert.NotNull(Find("pauseMenu"));
		Assert.NotNull(Find("minus"));
		Assert.Null(Find("plus"));
		Do("tap resume");
		Assert.Null(Find("pauseMenu"));
		Assert.NotNull(Find("plus"));
		// Restart after a move reloads the level with the full count of 5 and closes the pause
		// menu.
		Do("drag guestC guestD; wait 1; tap pause; tap restart; wait 4");
		Assert.Equal("5", Text("countText"));
		Assert.Null(Find("pauseMenu"));
		// pauseLevelMenu returns the camera to y 10000, where the level menu pages are.
		Do("tap pause; tap pauseLevelMenu; wait 3");
		Assert.Equal(10000, Pos("Main Camera").y);
		Assert.NotNull(Find("levelMenuPages"));
	}

	[Fact]
	public void NextGoesToTheNextLevelAndAfterTheLastToTheFinalStory () {
		EnterLevel(4, "level4=1");
		// Winning level 4 and tapping next loads stage5, closes the win menu and sets
		// CurrentLevelNr to 5.
		Do("drag guestB guestD; wait 9; tap next; wait 3");
		Assert.NotNull(Find("stage5"));
		Assert.Null(Find("winMenu"));
		Assert.Equal(5, Get<levelProgress>("levelProgress").CurrentLevelNr);
		// A second Start with level60 unlocked swipes through the level pages to reach it.
		Start("level60=1 lastLevel=50");
		Do("wait 6; tap play; wait 1.5; swipe levelPage3 200; wait 1; swipe levelPage4 200; wait 1; tap level60; wait 4");
		// After the last level, next loads story399, and the camera then pans 6000 units right
		// over 7 seconds.
		Do("drag guestB guestD; wait 9; tap next; wait 3");
		Assert.NotNull(Find("story399"));
		float x = Pos("Main Camera").x;
		Do("wait 7");
		Assert.Equal(x + 6000, Pos("Main Camera").x);
	}
}
