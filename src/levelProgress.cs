using UnityEngine;
using System.Collections;

/// <summary>
/// Holds level unlock and award state mirrored from PlayerPrefs keys "level"+i and "levelAward"+i,
/// and the partyr unlock flags under "Partyr"+i.
/// </summary>
public class levelProgress : MonoBehaviour {
	
	public int[] partyrsUnlocked = new int[32];
	public int stars;
	public TextMesh starsText;
	public GameObject[] levelButtons;
	public int[] levelUnlocked;
	public int[] levelAward;

	public Material completedMat;
	public Material notcompletedMat;

	public Sprite goldAward;
	public Sprite silverAward;
	public Sprite bronzeAward;
	public Sprite noAward;
	public Sprite locked;
	public int CurrentLevelNr;
	public GameObject firstTimeText;
	private cameraMovement cameraMovement;
	private mainMenuConfig mainMenuConfig;
	// Use this for initialization
	IEnumerator Start () {
		// if a current level already played is saved use that (only when the app self quit in gameplay)
		if (PlayerPrefs.HasKey("lastLevel")) {
			CurrentLevelNr = PlayerPrefs.GetInt("lastLevel");
		}		
		//display "touch" only when starting first time
		if (PlayerPrefs.HasKey("playedTheTutorial") && PlayerPrefs.GetInt("playedTheTutorial") == 1) {
			Destroy(firstTimeText);
		}

		// Levels 1 to 3 are written as unlocked on every start, so clearing saves still leaves the
		// tutorial playable.
		setStartingLevels();
		yield return new WaitForSeconds(0.1f);
		this.cameraMovement = GameObject.FindWithTag("MainCamera").GetComponent<cameraMovement>();
		checkUnlockedPartyrs();
		// The loop starts at 3 because indices 0 to 2 are never read; the award sprite for each
		// button is set from the saved unlock and award values.
		yield return new WaitForSeconds(1f);
		//for levels, begin to unlock at No 3 (tutorial)
		int i = 3;
		while (i < levelUnlocked.Length)
		{
			// save state looks like this: value = levelUnlocked[INDEX] and index = "levelINDEX. where index is i.
			levelUnlocked[i] = PlayerPrefs.GetInt ("level" + i);
			CheckLevels(i);
			i++;
		}
		// Stars are counted only after every award has been loaded by CheckLevels, otherwise the
		// total would miss levels.
		countStars();
		yield return new WaitForSeconds(2f);
	
	}

	public void setStartingLevels(){

		PlayerPrefs.SetInt("level" + 1, 1);
		PlayerPrefs.SetInt("level" + 2, 1);
		PlayerPrefs.SetInt("level" + 3, 1);
	}

	public void SaveProgress (int levelNumber) {	

		CheckLevels(levelNumber);
		PlayerPrefs.Save();

	}

	/// <summary>
	/// Awards run 0 to 3 (none, bronze, silver, gold); any other saved value leaves the sprite as
	/// it was. Index i must be valid for levelAward, levelUnlocked and levelButtons.
	/// </summary>
	public void CheckLevels (int i) {
		levelAward[i] = PlayerPrefs.GetInt("levelAward" + i);
			if (levelUnlocked[i] == 1) {
			if (levelAward[i] == 3) {
				levelButtons[i].GetComponent<levelScript>().Award.sprite = goldAward;
			} else if (levelAward [i] == 2) {
				levelButtons[i].GetComponent<levelScript>().Award.sprite = silverAward;
			} else if (levelAward [i] == 1) {
				levelButtons[i].GetComponent<levelScript>().Award.sprite = bronzeAward;
			} else if (levelAward[i] == 0 && levelButtons[i].GetComponent<levelScript>().Award != null) {
				levelButtons[i].GetComponent<levelScript>().Award.sprite = noAward;
			}
		} else if (levelUnlocked[i] == 0) {
				levelButtons[i].GetComponent<levelScript>().Award.sprite = locked;
			}
		
		
	}


	/// <summary>
	/// Clears the saved progress.
	/// </summary>
	public void ClearProgress () {

		// Buttons are refreshed before the prefs are deleted, so they still show the old awards
		// until the next load.
		for (int i = 3; i < levelUnlocked.Length; i++) {
			CheckLevels(i);
		}
		PlayerPrefs.DeleteAll();
	}

	/// <summary>
	/// Advances CurrentLevelNr by one and maps the ends of worlds to scene numbers from 101 upward.
	/// Example: finishing level 11 gives 12, which goes to 201 and is stored as the current level.
	/// </summary>
	public void LoadNextLevel () {
		int nextLevelNr = CurrentLevelNr;
		int once = 0;
		while (once < 1) {
			nextLevelNr ++;
			
			if (nextLevelNr == 4) { // at the end of Tutorial level 3
				PlayerPrefs.SetInt("playedTheTutorial", 1);
				Destroy(firstTimeText);
				nextLevelNr = 101;
				StartCoroutine(cameraMovement.switchToLevel(nextLevelNr));
				once++;
			}
			else if (nextLevelNr == 9) { // at the end of level 1
				nextLevelNr = 102;
				StartCoroutine(cameraMovement.switchToLevel(nextLevelNr));
				once++;
			}
			else if (nextLevelNr == 12) { // end of Level1
				nextLevelNr = 201;
				StartCoroutine(cameraMovement.switchToLevel(nextLevelNr));
				once++;
			}
			else if (nextLevelNr == 24) { // end of Level2
				nextLevelNr = 202;
				StartCoroutine(cameraMovement.switchToLevel(nextLevelNr));
				once++;
			}
			else if (nextLevelNr == 32) { // end of Level3
				nextLevelNr = 301;
				StartCoroutine(cameraMovement.switchToLevel(nextLevelNr));
				once++;
			}
			else if (nextLevelNr == 48) { // end of Level4
				nextLevelNr = 302;
				StartCoroutine(cameraMovement.switchToLevel(nextLevelNr));
				once++;
			} 
			else if (nextLevelNr == 61) { // finish of last level
				nextLevelNr = 399;
				StartCoroutine(cameraMovement.switchToLevel(nextLevelNr));
				once++;
			}
			
			else if (nextLevelNr > 60) { // finish of last level
				StartCoroutine(cameraMovement.switchToMenu());
				once++;
			}
			else if (nextLevelNr <= 60 && levelButtons[nextLevelNr].gameObject != null) {	
				StartCoroutine(cameraMovement.switchToNextLevel(nextLevelNr));
				once++;
			}

			// Stored for every step, including the remapped scene numbers, which LoadSameLevel
			// replays later.
			CurrentLevelNr = nextLevelNr;

		}
	}

	//levelConfig.cs uses this to save the current level played and sets the current level number. 
	//when load next or pause load current, the level will be saved (previous function) and then returned here
	public void LoadSameLevel () {
		StartCoroutine(cameraMovement.switchToSameLevelFromLose(CurrentLevelNr));
		
	}

	public void LoadSameLevelFromPause () {
		StartCoroutine(cameraMovement.switchToLevel(CurrentLevelNr));
		
	}

	/// ///////////////////////////////////// 
	/// PARTYRS
	/// ///////////////////////////////////// 

	//this is used to save a de/unlocked partyr as unlocked
	// it is called from partyr.unlockPartyr()
	public void saveUnlockedPartyrs(int partyrNr){
		PlayerPrefs.SetInt("Partyr" + partyrNr, 1);
	}
	
	public void checkUnlockedPartyrs(){
		// load saved partyrs
		for (int i = 0; i < 31; i++){
			if (PlayerPrefs.HasKey("Partyr" + i)){
				partyrsUnlocked[i] = PlayerPrefs.GetInt("Partyr" + i);
			}
		}

		mainMenuConfig = GameObject.FindWithTag("levelMenuConfig").GetComponent<mainMenuConfig>();
		mainMenuConfig.checkPartyrs();

	}
	
	// ///////////////////////////////
	// /// STARS
	// //////////////////////////////
	public void countStars () {
		stars = 0;
		// Each award adds 0 to 3 stars; indices below 3 are skipped like in Start.
		for (int i = 3; i < levelAward.Length; i++) {
			stars += levelAward[i];
		}
		starsText.text = stars.ToString();
	}
}
