/*
 * Handles a level-select button. Tapping it starts its level through the camera, but only when the
 * needed level is unlocked and the camera is not busy. The button can also unlock other levels and
 * play a bounce animation.
 */
using UnityEngine;
using Holoville.HOTween;

// /////////////////////////////////
// / START LEVEL BUTTON FUNCTIONS
// //////////////
// / 

public class levelScript : buttonClass {

	public int SceneNrToAdd;
	public cameraMovement cameraMovement;
	public SpriteRenderer Award;
	private levelProgress levelProgress;
	public int[] levelsToUnlock;
	public bool noAward;
	public bool story;
	public int checkNumberOnStory;
	
	// Use this for initialization
	void Awake () {
	}
	
	void Start () {
		this.levelProgress = GameObject.FindWithTag("levelProgress").GetComponent<levelProgress>();
		// Every child overwrites Award, so a button with several children keeps the last child's
		// SpriteRenderer.
		if (transform.childCount > 0 && !noAward){
			foreach (Transform child in transform){
				Award = child.GetComponent<SpriteRenderer>();
			}
		}
	}
	
	public override void DoButton () {

		switchToNext();
		
	}
	
	void switchToNext () {
		// A story button checks the unlock state of checkNumberOnStory instead of its own scene
		// number, but it still loads SceneNrToAdd.
		if (!story){
		    if (this.levelProgress.levelUnlocked[SceneNrToAdd] == 1 && this.cameraMovement.busy == false) {	
				StartCoroutine(cameraMovement.switchToLevel(SceneNrToAdd));
		    }
			}	else if (levelProgress.levelUnlocked[checkNumberOnStory] == 1 && this.cameraMovement.busy == false) {
				StartCoroutine(cameraMovement.switchToLevel(SceneNrToAdd));		
		}
	}
	
	/// <summary>
	/// Marks each listed index as unlocked, both in memory and in PlayerPrefs.
	/// </summary>
	public void unlockNext () {
	        foreach (int index in levelsToUnlock) {
			this.levelProgress.levelUnlocked[index] = 1;
			PlayerPrefs.SetInt("level" + index, 1);
			// Only a lock sprite is replaced with the empty award, so a medal that is already
			// showing stays.
			if (!this.levelProgress.levelButtons[index].GetComponent<levelScript>().noAward && this.levelProgress.levelButtons[index].GetComponent<levelScript>().Award.sprite == this.levelProgress.locked) {
				this.levelProgress.levelButtons[index].GetComponent<levelScript>().Award.sprite = this.levelProgress.noAward;
			}
		}
		
	}
	public void bounce (float delay) {
		// Both moves are relative. The button rises 35 units over 2 seconds, then drops 35 units
		// over 1 second starting at delay plus 2.01, just after the rise ends. It finishes where
		// it started.
		TweenParms bumpUp = new TweenParms().Prop("localPosition", new Vector3(0, 35, 0), true)
			.Ease(EaseType.EaseInOutBack)
				.Delay(delay);
		TweenParms bumpBack = new TweenParms().Prop("localPosition", new Vector3(0, -35, 0), true)
			.Ease(EaseType.EaseOutBounce)
				.Delay(2.01f + delay);
		
		HOTween.To(gameObject.transform, 2f, bumpUp).Play();
		HOTween.To(gameObject.transform, 1, bumpBack).Play();
	}
	
}
