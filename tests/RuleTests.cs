// The rules that the levels rest on: swaps, happiness, medals and the order of levels.
using UnityEngine;
using Xunit;

/// <summary>
/// Checks the game rules through levels 4 and 5: how swaps are counted, when a guest is happy,
/// which medal a win earns and what is saved, and which level or story follows each level.
/// </summary>
public class RuleTests : GameTest {

	[Fact]
	public void DropNearNoGuestGoesBackUncountedAndTimedSwapsCostNoMove () {
		EnterLevel(4, "level4=1 level5=1");
		Vector3 a = Pos("guestA");
		Do("slide guestA -100; wait 1");
		Assert.Equal(a.ToString(), Pos("guestA").ToString());
		Assert.Equal("5", Text("countText"));
		EnterLevel(5, "level5=1");
		// In the timed level, a swap made while the clock runs moves guestC to x 600 but leaves
		// the count at 10.
		Do("wait 2; tap playIntro; wait 2.05; drag guestC guestD; wait 0.4");
		Assert.Equal(600, Find("guestC").transform.localPosition.x);
		Assert.Equal("10", Text("countText"));
	}

	[Fact]
	public void GuestIsUnhappyWithADislikeNearOrALikeFar () {
		EnterLevel(4, "level4=1");
		// At the start, guestA and guestD are unhappy and guestC is happy. Swapping B and C makes
		// guestA happy but leaves guestD unhappy.
		Assert.False(Happy("guestA"));
		Assert.False(Happy("guestD"));
		Assert.True(Happy("guestC"));
		Do("drag guestB guestC; wait 1");
		Assert.True(Happy("guestA"));
		Assert.False(Happy("guestD"));
	}

	[Theory]
	[InlineData(0, "", "gold", 3)]
	[InlineData(2, "levelAward4=3", "silver", 3)]
	[InlineData(4, "", "none", 0)]
	public void MedalFollowsMovesLeftAndOnlyABetterOneIsSaved (int wasted, string saved, string medal, int award) {
		// Medals are shown by wasted moves: 0 gives gold and saves 3, 2 gives silver but keeps a
		// saved 3, and 4 still wins with no medal and saves 0.
		EnterLevel(4, "level4=1 " + saved);
		for (int i = 0; i < wasted; i++) Do("drag guestC guestD; wait 0.6");
		Do("drag guestB guestD; wait 9");
		Assert.Equal(medal, Sprite("award"));
		Assert.Equal(award, PlayerPrefs.GetInt("levelAward4"));
		Assert.Null(Find("loseMenu"));
	}

	[Fact]
	public void NextLevelGoesToTheStoryAtTheEndOfEachWorld () {
		Start("level5=1");
		Do("wait 6");
		levelProgress progress = Get<levelProgress>("levelProgress");
		// Each row is a current level and the number that should follow it. The last level of each
		// world leads to a story, 59 leads to 60, and 60 leads to 399.
		int[,] next = { { 3, 101 }, { 8, 102 }, { 11, 201 }, { 23, 202 }, { 31, 301 }, { 47, 302 }, { 59, 60 }, { 60, 399 } };
		for (int i = 0; i < next.GetLength(0); i++) {
			progress.CurrentLevelNr = next[i, 0];
			progress.LoadNextLevel();
			Do("wait 3");
			Assert.Equal(next[i, 1], progress.CurrentLevelNr);
			// Exactly one of two things must be true: a log line naming the loaded level, or a
			// story or stage object of that number.
			Assert.Equal(1, Count("'level" + next[i, 1] + "'") + (Find("story" + next[i, 1]) != null || Find("stage" + next[i, 1]) != null ? 1 : 0));
		}
		progress.CurrentLevelNr = 4;
		progress.LoadNextLevel();
		Do("wait 3");
		Assert.NotNull(Find("stage5"));
		// A number past the last level returns the camera to the main menu at x 383.
		progress.CurrentLevelNr = 61;
		progress.LoadNextLevel();
		Do("wait 1");
		Assert.Equal(383, Pos("Main Camera").x);
	}
}
