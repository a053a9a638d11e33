/*
 * Shows and hides the pause menu and its plus/minus toggle, and turns the meter red. On time
 * levels, pausing also stops the level's counting, blocks actions, shows a pause screen and slows
 * the game to 0.3 speed. Unpausing undoes these only when the intro text is not active. Time scale
 * is set back to 1 on every unpause.
 */
using UnityEngine;
using Holoville.HOTween;

public class GUIScript : MonoBehaviour {
	
	public GameObject Counter;
	public GameObject PauseMenu;
	public GameObject MinusObj;
	public GameObject PlusObj;
	public GameObject MinusObjTime;
	public GameObject PlusObjTime;
	public Sprite red;
	public GameObject meter;
	public AudioClip bleep1;
	public AudioClip bleep2;
	public GameObject clock;
	public bool pauseButtonActive = false;
	public levelConfig levelConfig;
	public GameObject pauseScreen;

	/// <summary>
	/// On time levels, PlusObj and MinusObj are swapped for their time-level variants, so every
	/// later toggle acts on those objects instead.
	/// </summary>
	public void Awake () {
		this.levelConfig = GameObject.FindWithTag("levelConfig").gameObject.GetComponent<levelConfig>();
		if (this.levelConfig.timeLevel){
			MinusObj = MinusObjTime;
			PlusObj.SetActive(false);
			PlusObjTime.SetActive(true);
			PlusObj = PlusObjTime;
		}
	}
	
	public void changeMeterColor () {
		meter.GetComponent<SpriteRenderer>().sprite = red;
		// GetComponentsInChildren also returns the meter's own renderer, so the meter and all its
		// children end up with the red sprite.
		SpriteRenderer[] meterSprites  = meter.GetComponentsInChildren<SpriteRenderer>();
		foreach (SpriteRenderer sprite in meterSprites) {sprite.sprite = red;}
	}
	
	public void pauseMenuUp () {
		// The flag makes a repeated call leave the toggle as it is, but the time-level block below
		// still runs on every call.
		if (pauseButtonActive == false){
			pauseButtonActive = true;
			PlusObj.SetActive(false);
			MinusObj.SetActive(true);
			PauseMenu.SetActive(true);
		}
		if (this.levelConfig.timeLevel) {
			this.levelConfig.counting = false;
			this.levelConfig.BlockAction();
			pauseScreen.SetActive(true);
			Time.timeScale = 0.3f;
		} 
	}
	
	public void pauseMenuDown () {
		if (pauseButtonActive == true){
			PlusObj.SetActive(true);
			MinusObj.SetActive(false);
			PauseMenu.SetActive(false);
			pauseButtonActive = false;
		}
		if (this.levelConfig.timeLevel) {
			pauseScreen.SetActive(false);
			// If the intro text is still showing, actions stay blocked and counting stays off
			// after the pause screen closes.
			if (!this.levelConfig.textVorspan.GetComponent<vorspan>().isActive){
				this.levelConfig.AllowAction();
				this.levelConfig.counting = true;
			}
		}
		
		Time.timeScale = 1f;
	}
}
