/*
 * Drives the menu camera and the switches between main menu, level menu and levels. In the menus,
 * a one-finger swipe that starts on a "mainMenu" collider drags the camera sideways. On release it
 * snaps to the next or previous entry of positions or positionsLevel. The other methods move the
 * camera or slide level and HUD objects by tweens, show and hide the curtain (vorhang) and the
 * win, lose and tutorial panels, and play the medal animation. The flags busy, isclicked, inlevel
 * and main are shared by all of these and decide whether touch input is read and which position
 * table is used.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class cameraMovement : MonoBehaviour {

	/// <summary>
	/// Index into positions when main is true, otherwise into positionsLevel; MoveToMenu steps it
	/// by one and sets it back to 0 after a wrap.
	/// </summary>
	public int curPos;
	
	private Vector3 basePos;
	
	/// <summary>
	/// Menu x targets for the camera. MoveToMenu reads up to index 5 here, so at least six entries
	/// are needed.
	/// </summary>
	public float[] positions;
	/// <summary>
	/// Level menu x targets; MoveToMenu reads up to index 7, so at least eight entries are needed.
	/// </summary>
	public float[] positionsLevel;

	public GameObject levelCameraPos;
	
	public Transform startCameraPos;
	public Transform levelMenuCameraPos;
		
	public menuNavigation menuNavi;
	public menuNavigation levelNavi;
	/// <summary>
	/// Whichever of menuNavi or levelNavi is shown; it gets the changeDot calls after every move.
	/// </summary>
	public menuNavigation curNavi;
	
	// movement
	private float currentMousePos;
	private float lastMousePos;
	private float deltaMousePos;
	
	/// <summary>
	/// Scales the drag. It starts at 0.1 on each touch and grows toward 1, so a swipe starts
	/// sluggish and speeds up.
	/// </summary>
	private float dragFactor;
	
	public float speed;
	public float speedMoveTo;
	
	/// <summary>
	/// While true, Update ignores touches and switchToLevel, switchToLevelMenu and switchToMenu do
	/// nothing.
	/// </summary>
	public bool busy;
	/// <summary>
	/// True between a touch that began on the menu collider and the end of the snap that follows
	/// it.
	/// </summary>
	public bool isclicked;
	public bool inlevel;
	public bool MenuActive;
	
	// vorhang	
	public bool vorhangActive;
	
	public GameObject vorhang;
	
	// Menus
	public GameObject activeMenu;
	
	public GameObject LoseMenu;
	public GameObject WinMenu;
	public GameObject TutorialMenu;
	
	private levelProgress levelProgress;
	
	
	public GameObject inlevelStuff;
	
	// level variables
	public GameObject currentLevelObj;
	public GameObject GUIObj;
	
	public GameObject awardObj;
	
	public GameObject awardCircle;
	public Sprite bronze;
	public Sprite silver;
	public Sprite gold;
	public AnimationCurve WinMenuEase;
	
	public GameObject levelMusic;
	public AudioClip winSound;
	public AudioClip awardSound;
	
	public GameObject[] MainMenuStuff;
	public mainMenuConfig mainMenuConfig;
	
	public GameObject ConfettiObj;
	public GameObject CurrentConfetti;
	
	public GameObject levelMenuObj;
	
	public AudioClip slide1;
	public AudioClip slide2;
	
	public GameObject Hinweis;
	
	/// <summary>
	/// Picks the position table and the wrap index used by MoveToMenu; false while the level menu
	/// is shown.
	/// </summary>
	public bool main = true;

	// Use this for initialization
	void Start () {

		levelProgress = GameObject.FindWithTag("levelProgress").GetComponent<levelProgress>();
		inlevelStuff = GameObject.FindWithTag("inlevelStuff");
	
	    curNavi = menuNavi;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Swipes are read only outside levels, when no move is running, and from touch 0 alone.
		if (!inlevel && !busy && Input.touchCount > 0) {
			
			// Touch began, cache position and take control of touch 0
	        if (Input.GetTouch(0).phase == TouchPhase.Began && !isclicked) {
				clickCamera();
	        }
			
			// Move window half the distance of the finger and inform the system of the new position-change
	        if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary) {
				if (isclicked) {dragCamera();}
	        }
			
	        // Finish movement
	        if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled) {
				if (isclicked) {checkDirection();}
	        }
		}
	}
	
	void clickCamera () {
		// A drag starts only if the touch ray hits a collider tagged "mainMenu". basePos records
		// where the camera stood so checkDirection can measure the whole swipe.
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
		if (Physics.Raycast(ray, out hit))
		{
			// klick on camera to slide (workaround because screen is too short and we can't auto camera via arrows)
			if (hit.collider.gameObject.tag == "mainMenu")
			{
				isclicked = true;
				basePos = transform.position;
				lastMousePos = Input.GetTouch(0).position.x;
				dragFactor = 0.1f;
			}
		}
	}
	
	void dragCamera () {
		// dragFactor rises by 1 per second of dragging. For example, 0.45 s after the touch it is
		// about 0.55, and it stops rising once it is 1 or more.
		if (dragFactor < 1) {
			dragFactor = dragFactor + 1 * Time.deltaTime;
		}
		currentMousePos = Input.GetTouch(0).position.x;
		deltaMousePos = currentMousePos-lastMousePos;
		lastMousePos = currentMousePos;
		// The camera moves against the finger. A 20 px finger move with speed 2 and dragFactor 0.5
		// translates it by -20 on x.
		this.gameObject.transform.Translate(-deltaMousePos*speed*dragFactor, 0,0);
	}
	
	void checkDirection () {
		busy = true;
		// difference is the total camera travel since the touch. For example, 85 gives "left" and
		// one step down in curPos, -90 gives "right", and 30 gives "none", which snaps back to the
		// current entry.
		float difference = transform.position.x - basePos.x;
		Debug.Log(difference);
		if (difference != 0) {
			if (difference >= 70) {
				StartCoroutine(MoveToMenu("left"));		
			}
			else if (difference <= -70) {
				StartCoroutine(MoveToMenu("right"));
			}
			else {
				StartCoroutine(MoveToMenu("none"));
			}
				
		}
		else {
			busy = false;
			isclicked = false;
		}
	}
	
	public IEnumerator MoveToMenu (string direction) {
		Debug.Log("do movetomenu");
		float targetPos = 0;
		if (direction == "left") {
			// At the first entry a "left" swipe keeps curPos and just snaps back to it.
			if (curPos-1 >=0) {
				curPos = curPos - 1;
				if (main) {
					targetPos = positions[curPos];
				}
				else {
					targetPos = positionsLevel[curPos];
				}
			
			}
			//back to start from left click
			else {
				if (main) {
					targetPos = positions[curPos];
				}
				else {
					targetPos = positionsLevel[curPos];
				}
			}
		}
		else if (direction == "right") {
			
			
			// The highest curPos "right" may reach: 5 in the main menu, 7 in the level menu.
			int maxLength = 5;
			if (!main) {
				maxLength = 7;
			}
			
			if (curPos < maxLength) {
				curPos = curPos + 1;
				if (main) {
					targetPos = positions[curPos];
				}
				else {
					targetPos = positionsLevel[curPos];
				}
			
			}
			//back to start from right click
			else {
				if (main) {
					targetPos = positions[curPos];
				}
				else {
					targetPos = positionsLevel[curPos];
				}
			}
		}
		
		else if (direction == "none") {
			if (main) {
				targetPos = positions[curPos];
			}			
			else {
				targetPos = positionsLevel[curPos];
			}
		}
		
		// Only x changes; y and z keep their current local values while the camera eases to the
		// chosen entry over 0.4 s.
		TweenParms moveObject = new TweenParms().Prop("localPosition", new Vector3(targetPos, transform.localPosition.y, transform.localPosition.z) ).Ease(EaseType.EaseInOutCubic);		
		
		HOTween.To(gameObject.transform, 0.4f, moveObject).Play();
		
		// Reaching index 4 in the main menu wraps the carousel. After the 0.4 s tween, the camera
		// is put at positions[5] and tweened to positions[0], and curPos becomes 0.
		if (curPos == 4 && main) {
			yield return new WaitForSeconds (0.4f);
			transform.localPosition = new Vector3(positions[5], transform.localPosition.y, transform.localPosition.z);
			targetPos = positions[0];
			curPos = 0;
			
			TweenParms moveToStart = new TweenParms().Prop("localPosition", new Vector3(targetPos, transform.localPosition.y, transform.localPosition.z) ).Ease(EaseType.EaseInOutCubic);
			
			HOTween.To(gameObject.transform, 0.5f, moveToStart).Play();
			yield return new WaitForSeconds (0.2f);
			curNavi.changeDot(curPos);
			yield return new WaitForSeconds (0.3f);
		}
		
		// The level menu wraps the same way at index 6, jumping to positionsLevel[7] and tweening
		// to positionsLevel[0].
		if (curPos == 6 && !main) {
			yield return new WaitForSeconds (0.4f);
			transform.localPosition = new Vector3(positionsLevel[7], transform.localPosition.y, transform.localPosition.z);
			targetPos = positionsLevel[0];
			curPos = 0;
			
			TweenParms moveToStart = new TweenParms().Prop("localPosition", new Vector3(targetPos, transform.localPosition.y, transform.localPosition.z) ).Ease(EaseType.EaseInOutCubic);
			
			HOTween.To(gameObject.transform, 0.5f, moveToStart).Play();
			yield return new WaitForSeconds (0.2f);
			curNavi.changeDot(curPos);
			yield return new WaitForSeconds (0.3f);
			
		}
		
		// busy and isclicked are released only after the tween time has passed, so no new swipe
		// starts mid-move; after a wrap-around the camera already stands at its target.
		yield return new WaitForSeconds (0.1f);
		curNavi.changeDot(curPos);
		if (transform.localPosition.x != targetPos) {yield return new WaitForSeconds (0.3f);}
		busy = false;
		isclicked = false;
	}
	
	public void moveTo (Vector3 newPos, GameObject newCamPos) {
		Debug.Log("moving");
		// busy is set and cleared in the same frame, so the 0.75 s tween does not block input.
		busy = true;
				
		TweenParms moveObject = new TweenParms().Prop("position", newPos).Ease(EaseType.EaseOutSine);
		
		HOTween.To(gameObject.transform, 0.75f, moveObject).Play();
		
		busy = false;
		
	}
	
	
	public IEnumerator switchToLevel (int LevelNr) {
		// A running move blocks the switch; on success the flags stay set until the level has slid
		// in.
		if (!busy) {
			inlevel = true;
			busy = true;
			curNavi.gameObject.SetActive(false);
			vorhangUp();	// for loading
			
			resetGUI();		// set sidebar to 0
			
			disableAllMenus();
			
			destroyCurrentLevel();
			
			
			MainMenuStuff[2].SetActive(false);
			
			transform.position = levelCameraPos.transform.position;
			transform.rotation = levelCameraPos.transform.rotation;
			
			// The level scene is added to the open scene. The 1.5 s wait gives it time to appear
			// before currentLevelObj is moved.
			Application.LoadLevelAdditive("level"+LevelNr);
			
			yield return new WaitForSeconds(1.5f);
			
			// The level is pushed 6000 units left and then tweened 6000 right, so it slides into
			// view along with the curtain.
			currentLevelObj.transform.localPosition -= new Vector3(6000,0,0);
			moveStuffRight(currentLevelObj);
			moveStuffRight (vorhang);
			
			// Only level numbers below 100 are stored as the current level.
			if (LevelNr < 100) {
				this.levelProgress.CurrentLevelNr = LevelNr;
			}
			
			yield return new WaitForSeconds(0.1f);
			
			// The curtain is dropped only after this nested coroutine's 1 s delay, and busy is
			// cleared after that.
			yield return StartCoroutine(vorhangDownInstant(1f));
			
			MainMenuStuff[1].SetActive(false);
			busy = false;
		}
	}
	
	/// <summary>
	/// Unlike switchToLevel, this has no busy check and no curtain. The new level enters from 6000
	/// units to the right and slides left with the HUD.
	/// </summary>
	public IEnumerator switchToNextLevel (int LevelNr) {
		inlevel = true;
		Debug.Log ("loading next level");
		
		
		destroyCurrentLevel();
		
		
		Application.LoadLevelAdditive("level"+LevelNr);
		yield return new WaitForSeconds(1.5f);
		
		currentLevelObj.transform.localPosition += new Vector3(6000,0,0);
		moveStuffLeft(currentLevelObj);
		moveStuffLeft(inlevelStuff);
		this.levelProgress.CurrentLevelNr = LevelNr;
		
		yield return new WaitForSeconds(1.5f);
		disableAllMenus();
	}
	
	/// <summary>
	/// Reloads the given level; it and the HUD slide in from the left, and the GUI and panels are
	/// reset after the slide.
	/// </summary>
	public IEnumerator switchToSameLevelFromLose (int LevelNr) {		
		
		inlevel = true;
		
		destroyCurrentLevel ();
		
		Application.LoadLevelAdditive("level"+LevelNr);
		yield return new WaitForSeconds(1f);
		
		currentLevelObj.transform.localPosition += new Vector3(-6000,0,0);
		
		moveStuffRight(currentLevelObj);
		moveStuffRight(inlevelStuff);
		
		yield return new WaitForSeconds(1.5f);
		resetGUI();
		disableAllMenus();
	}
	
	public void switchToLevelMenu () {
		if (!busy) {
			// main = false makes MoveToMenu use positionsLevel and the wrap at index 6.
			main = false;
			
			busy = true;
			
			MainMenuStuff[1].SetActive(true);
			MainMenuStuff[2].SetActive(true);
			
			menuNavi.gameObject.SetActive(false);
			levelNavi.gameObject.SetActive(true);
			curNavi = levelNavi;
			
			// hinweis
			if (this.levelProgress.levelUnlocked[21] == 1) {
				doHinweis();
			}
			
			transform.position = levelMenuCameraPos.transform.position;
			transform.rotation = levelMenuCameraPos.transform.rotation;
			
			
			// The starting page follows the current level. For example, level 45 gives pos 3, and
			// levels from 60 up keep pos 0.
			int pos = 0;
			if (this.levelProgress.CurrentLevelNr < 20) {
				pos = 0;
			}
			else if (this.levelProgress.CurrentLevelNr < 40) {
				pos = 1;
			}
			else if (this.levelProgress.CurrentLevelNr < 60) {
				pos = 3;
			}
			
			TweenParms moveObject = new TweenParms().Prop("localPosition", new Vector3(positionsLevel[pos], transform.position.y, transform.position.z) ).Ease(EaseType.EaseInOutSine);
			
			HOTween.To(gameObject.transform, 1f, moveObject).Play();
			
			curNavi.changeDot(pos);
			
			curPos = pos;
			
			// deactivate main for perfomance
			MainMenuStuff[0].SetActive(false);			
			
			// busy is released after 1 s, when the 1 s camera tween ends.
			StartCoroutine(unBusy(1f));
			
		}
	}
	
	
	
	public IEnumerator unBusy (float wait) {
		yield return new WaitForSeconds(wait);
		busy = false;
	}
	
	public void doHinweis () {
		// The key is written before the hint is created, so the hint is shown once across
		// sessions.
		if (!PlayerPrefs.HasKey("hinweis_done")) {
			PlayerPrefs.SetInt("hinweis_done", 1);
			
			// The hint is created far off-screen and then parented to the camera at local
			// (0,0,50), in front of it.
			GameObject newObj = Instantiate(Hinweis, new Vector3(9999,9999,9999), Hinweis.transform.localRotation) as GameObject;
			newObj.transform.parent=gameObject.transform;
			newObj.transform.localPosition = new Vector3 (0,0,50);
			
		}
	}
	
	
	public void disableAllMenus () {
		WinMenu.SetActive(false);
		LoseMenu.SetActive(false);
		TutorialMenu.SetActive(false);
		
		if (CurrentConfetti != null) {
			Destroy(CurrentConfetti);
			// Clearing the reference keeps the later null checks on CurrentConfetti correct.
			CurrentConfetti=null;
		}
	}
	
	public void resetGUI () {
		
		inlevelStuff.transform.localPosition = new Vector3( -667.1691f, -893.3856f, -3252.885f);
				
	}
	
	
	public IEnumerator switchToMenu () {
		
		if (!busy) {
			// set bool for slider
			
			MainMenuStuff[0].SetActive(true);	// activate mainmenu for performance
			
			main = true;
			
			inlevel = false;
			busy = false;
			
			isclicked = false;
			
			transform.position = startCameraPos.position;
			transform.localRotation = startCameraPos.localRotation;
			
			mainMenuConfig.checkPartyrs();
			
			menuNavi.gameObject.SetActive(true);
			levelNavi.gameObject.SetActive(false);
			curNavi = menuNavi;
			
			curPos = 0;
			curNavi.changeDot(curPos);
			
			// btn back and pefect menu
			MainMenuStuff[1].SetActive(false);
			MainMenuStuff[2].SetActive(false);
			
			// A zero wait lets this run as a coroutine; its work is already done before this
			// point.
			yield return new WaitForSeconds(0);
		}
		
	}
	
	
	public IEnumerator switchToLevelMenuFromLevel () {
		vorhangUp();
		foreach (GameObject obj in MainMenuStuff) {
			obj.SetActive(true);
		}
		
		// The flags are cleared first because switchToLevelMenu does nothing while busy is set.
		inlevel = false;
		busy = false;
		isclicked = false;
		switchToLevelMenu();
		
		yield return new WaitForSeconds(2f);
		
		// The curtain covers the change for 2 s and then drops with no further delay.
		StartCoroutine(vorhangDownInstant(0f));
		disableAllMenus();		
	}

	
	
	
	// movement stuff
	
	
	
	
	public void moveStuffRight (GameObject stuff) {
		// The third argument makes the tween relative: the object moves 6000 units right from
		// wherever it is over 1 s.
		TweenParms moveObject = new TweenParms().Prop("position", new Vector3(6000,0,0), true).Ease(EaseType.EaseOutSine);
		
		HOTween.To(stuff.transform, 1, moveObject).Play();
		
		// The slide sound plays only if the audio source is silent. Callers that slide two objects
		// at once, like onWin, therefore hear it once.
		if (!audio.isPlaying) {
			audio.PlayOneShot(slide2, 0.3f);
		}
	}
	
	public void moveStuffLeft (GameObject stuff) {
		
		Debug.Log("moving stuff left");
		
		
		TweenParms moveObject = new TweenParms().Prop("position", new Vector3(-6000,0,0), true).Ease(EaseType.EaseOutSine);
		
		HOTween.To(stuff.transform, 1, moveObject).Play();
		
		if (!audio.isPlaying) {
			audio.PlayOneShot (slide1, 0.3f);
		}
		
	}
	
	public void moveStuffLeftLong (GameObject stuff) {
		
		Debug.Log("moving stuff left");
		
		
		// Same as moveStuffLeft, but twice the distance and with no sound.
		TweenParms moveObject = new TweenParms().Prop("position", new Vector3(-12000,0,0), true).Ease(EaseType.EaseOutSine);
		
		HOTween.To(stuff.transform, 1, moveObject).Play();
		
	}
	
	
	
	
	
	public IEnumerator onWin (string award) {	// the results Win Menu
		yield return new WaitForSeconds(2f);
		
		WinMenu.SetActive(true);
		
		resetGUI();
		
		moveStuffLeft (inlevelStuff);	// GUIObj
		moveStuffLeft (currentLevelObj);
		
		
		StartCoroutine ( awardScript(award) );
		
		
		// The 1.2 s wait outlasts the 1 s slide-out, so the level is destroyed off-screen.
		// CurrentConfetti must already exist through startConfetti, and it is moved under the win
		// panel.
		yield return new WaitForSeconds(1.2f);
		CurrentConfetti.transform.parent = WinMenu.gameObject.transform;
		
		destroyCurrentLevel();
		
	}
	
	public void startConfetti () {
		// The confetti copy takes the prefab's local position and rotation as world values and has
		// no parent.
		CurrentConfetti = Instantiate(ConfettiObj, ConfettiObj.transform.localPosition, ConfettiObj.transform.localRotation) as GameObject;
	}
	
	public IEnumerator onTutorialWin () {	// The TUtorial Win Menu
		TutorialMenu.SetActive(true);
		
		resetGUI();
		
		audio.PlayOneShot(winSound);
		
		moveStuffLeft (inlevelStuff);	// GUIObj
		moveStuffLeft (currentLevelObj);
		
		yield return new WaitForSeconds(1f);
		CurrentConfetti.transform.parent = TutorialMenu.gameObject.transform;
		
		destroyCurrentLevel();
		
		// After the tutorial panel, the following level number is loaded directly.
		StartCoroutine ( switchToNextLevel(this.levelProgress.CurrentLevelNr+1) );
	}
	
	
	public IEnumerator onLose () { // the results Lose Menu
		LoseMenu.SetActive(true);
		
		resetGUI();
		
		moveStuffLeft (inlevelStuff);	// GUIObj
		moveStuffLeft (currentLevelObj);
		
		// The level is destroyed once its 1 s slide-out has finished.
		yield return new WaitForSeconds(1.2f);
		
		destroyCurrentLevel();
	}
	
	
	
	
	
	
	public void destroyCurrentLevel () {
		Destroy (currentLevelObj);
	}
	
	
	
	
	
	// vorhang stuff	
	
	public void vorhangUp () {
		// Sets the curtain in front of the camera at once and starts its loading dots.
		vorhang.transform.localPosition = new Vector3(0, 0, 10);
		
		StartCoroutine(vorhang.GetComponent<vorhangLoad>().dotsAnimation());
		
		vorhangActive = true;
		
		if (CurrentConfetti != null) {
			Destroy(CurrentConfetti);
		}
	}
	
	public void vorhangDown () {
		vorhang.GetComponent<vorhangLoad>().resetDots();
		
		// The curtain eases down to y -400 over 0.7 s. vorhangActive turns false at the start of
		// that move, not at its end.
		Vector3 lowerOut= new Vector3 (0,-400,10);
		
		TweenParms moveObject = new TweenParms().Prop("localPosition", lowerOut ).Ease(EaseType.EaseInSine );
		
		HOTween.To(vorhang.transform, 0.7f, moveObject).Play();	
		
		vorhangActive = false;
		vorhang.GetComponent<vorhangLoad>().resetDots();
	}
	
	public IEnumerator vorhangDownInstant (float delay) {
		yield return new WaitForSeconds(delay);
		// Unlike vorhangDown, the curtain jumps straight to its hidden spot after the delay.
		vorhang.transform.localPosition = new Vector3(0,-500,100);
		vorhangActive = false;
		vorhang.GetComponent<vorhangLoad>().resetDots();
		Debug.Log("done");
	}
	
	
	
	
	
	
	
	
	// level script
	
	public IEnumerator	awardScript (string awardName) {
		awardReset ();
		// A name other than gold, silver or bronze keeps whatever sprite the medal already had.
		if (awardName == "gold") {
			awardObj.GetComponent<SpriteRenderer>().sprite = gold;
		}
		else if(awardName == "silver") {
			awardObj.GetComponent<SpriteRenderer>().sprite = silver;
		}
		else if(awardName == "bronze") {
			awardObj.GetComponent<SpriteRenderer>().sprite = bronze;
		}
		
		
		audio.PlayOneShot(winSound);
		
		
		// bigger medal
		TweenParms AwardObjAnim = new TweenParms().Prop("localScale", new Vector3(200,200,1) ).Ease(EaseType.EaseOutBounce ).Delay(1.2f);
		HOTween.To(awardObj.transform, 1f, AwardObjAnim).Play();
		
		// bigger circle
		TweenParms AwardCircleAnim = new TweenParms().Prop("localScale", new Vector3(12,12,1) ).Ease(EaseType.EaseOutBack ).Delay(0.8f);
		HOTween.To(awardCircle.transform, 1f, AwardCircleAnim).Play();
		
		yield return new WaitForSeconds(0.8f);
		
		audio.PlayOneShot(awardSound);
		
		yield return new WaitForSeconds(0);
	}
	
	
	public void awardReset () {
		// A zero scale hides the medal until awardScript's tween grows it.
		awardObj.transform.localScale = new Vector3(0,0,1);
		awardCircle.transform.localScale = new Vector3 (6,6,6);
	}
	
}
