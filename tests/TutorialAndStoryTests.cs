// The tutorial levels and the story interludes.
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the three tutorial levels and the first story interlude. vorspan's currentSeq is read as
/// the intro's page index, which advances a fixed time after the tutorial reacts. Tutorial blocks
/// and walls keep input out until the intro allows it. The tutorial's end sets the prefs that open
/// level 4 and leads into story101.
/// </summary>
public class TutorialAndStoryTests : GameTest {

	[Fact]
	public void LevelOneMovesGuestsOnlyAfterTheTapAndItsBubblePagesOn () {
		EnterLevel(1);
		Do("wait 2");
		Assert.Equal(700, Find("intro").transform.localPosition.y);
		// Tapping guestB shows a bubble, and 1.5 seconds later the intro turns to page 1.
		Do("tap guestB; wait 0.5");
		Assert.NotNull(Find("bubble"));
		Do("wait 1.5");
		Assert.Equal(1, Get<vorspan>("intro").currentSeq);
		Vector3 b = Pos("guestB");
		// A drag before the hand is tapped leaves guestB where it was.
		Do("drag guestB guestC; wait 1");
		Assert.Equal(b.ToString(), Pos("guestB").ToString());
		// After the hand tap the swap works: it makes guestA happy, moves the intro on and shows
		// tutorialMenu. Four seconds later stage2 replaces stage1.
		Do("tap hand; drag guestB guestC; wait 1");
		Assert.True(Happy("guestA"));
		Assert.True(Find("intro").transform.position.y > -19300);
		Assert.NotNull(Find("tutorialMenu"));
		Do("wait 4");
		Assert.NotNull(Find("stage2"));
		Assert.Null(Find("stage1"));
	}

	[Fact]
	public void LevelTwoSaysGoodAtThreeHappyGuestsAndPagesOn () {
		EnterLevel(2);
		// The first good swap shows a bold "Good!" and blocks input while the page is still 0.
		Do("wait 2; drag guestB guestC; wait 1");
		Assert.Equal("Good!", Text("tutorialText"));
		Assert.Equal(FontStyle.Bold, Get<TextMesh>("tutorialText").fontStyle);
		Assert.NotNull(Find("tutorialBlock"));
		Assert.Equal(0, Get<vorspan>("intro").currentSeq);
		Assert.False(Happy("guestD"));
		// After 1.5 seconds the page turns to 1 and the block is removed. Swapping D with B then
		// wins and loads stage3.
		Do("wait 1.5");
		Assert.Equal(1, Get<vorspan>("intro").currentSeq);
		Assert.Null(Find("tutorialBlock"));
		Do("drag guestD guestB; wait 6");
		Assert.NotNull(Find("stage3"));
	}

	[Fact]
	public void LevelThreeIntroPagesAndPlaysAndItsWinLeadsToTheFirstStory () {
		EnterLevel(3);
		// next0 turns the intro to page 1 while blockWall still blocks play. playIntro removes the
		// wall and raises the intro.
		Do("wait 2; tap next0; wait 1.5");
		Assert.Equal(1, Get<vorspan>("intro").currentSeq);
		Assert.NotNull(Find("blockWall"));
		Do("tap playIntro; wait 2.5");
		Assert.Null(Find("blockWall"));
		Assert.True(Find("intro").transform.position.y > 8000);
		// Winning and tapping next saves playedTheTutorial and level4, loads story101, and removes
		// stage3 and the touch object.
		Do("drag guestB guestD; wait 9; tap next; wait 3");
		Assert.Equal(1, PlayerPrefs.GetInt("playedTheTutorial"));
		Assert.Equal(1, PlayerPrefs.GetInt("level4"));
		Assert.NotNull(Find("story101"));
		Assert.Null(Find("stage3"));
		Assert.Null(Find("touch"));
	}

	[Fact]
	public void StoryShowsBubblesInTurnRaisesItsButtonsAndSlidesInTheNextLevel () {
		Start("level4=1");
		// Speech bubbles appear one at a time: speech0 with storyGuest0 cheering, then speech1 1.7
		// seconds later.
		Do("wait 6; tap play; wait 1.5; tap story1; wait 4.5");
		Assert.NotNull(Find("speech0"));
		Assert.Null(Find("speech1"));
		Assert.True(Get<Animator>("storyGuest0").GetBool("win"));
		Do("wait 1.7");
		Assert.Null(Find("speech0"));
		Assert.NotNull(Find("speech1"));
		Do("wait 5");
		// The story's buttons rise to y -21100.
		Assert.Equal(-21100, Pos("nextStory").y);
		Assert.Equal(-21100, Pos("slideStory").y);
		// slideStory moves the scenery to x 5000, and a second tap brings it back to 0.
		Do("tap slideStory; wait 0.5");
		Assert.Equal(5000, Pos("storyScenery").x);
		Do("wait 0.9; tap slideStory; wait 2");
		Assert.Equal(0, Pos("storyScenery").x);
		// nextStory closes the story and slides in stage4 with CurrentLevelNr set to 4.
		Do("tap nextStory; wait 4");
		Assert.Null(Find("story101"));
		Assert.Equal(0, Pos("stage4").x);
		Assert.Equal(4, Get<levelProgress>("levelProgress").CurrentLevelNr);
	}
}
