/*
 * A mute button that toggles levelMusicScript's mute state and blocks repeat presses for 0.1 s. On
 * Start it registers itself in slot 0 of musicButtons on the tagged music script and, unless menu
 * is set, on the tagged levelConfig too.
 */
using UnityEngine;
using System.Collections;

public class mutemusic : buttonClass {
	
	public bool menu;
	public levelConfig levelConfig;
	public levelMusicScript levelMusicScript;
	public bool busy;
	
	public override void DoButton () {
		if(!busy) {
			busy = true;
			StartCoroutine(toggleMute());
		}
	}
	
	private IEnumerator toggleMute () {
		levelMusicScript.muteButton();
		yield return new WaitForSeconds(0.1f);
		busy = false;
	}
	
	private void Start () {
		levelMusicScript = GameObject.FindWithTag("levelMusicScript").GetComponent<levelMusicScript>();
		levelMusicScript.musicButtons[0] = gameObject;
		if(!menu) {
			levelConfig = GameObject.FindWithTag("levelConfig").GetComponent<levelConfig>();
			levelConfig.musicButtons[0] = gameObject;
		}
		
		
	}
	
}
