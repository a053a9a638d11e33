/*
 * A music-box button that, when pressed, asks levelMusicScript to advance to the next song, and
 * ignores further presses for one second after each press. On Start it finds the music script by
 * tag and, outside the menu, the levelConfig as well, then registers itself in slot 1 of their
 * musicButtons.
 */
using UnityEngine;
using System.Collections;

public class musicbox : buttonClass {
	
	public levelMusicScript levelMusicScript;
	public int firstSong;
	public bool busy;
	public bool menu;
	public levelConfig levelConfig;
	
	
	public override void DoButton () {
		if(!busy) {
			busy = true;
			StartCoroutine(nextSong());
		}
	}
	
	private IEnumerator nextSong () {
		StartCoroutine(levelMusicScript.PlayNextSong());
		yield return new WaitForSeconds(1);
		busy = false;
	}
	
	
	
	private void Start () {
		levelMusicScript = GameObject.FindWithTag("levelMusicScript").GetComponent<levelMusicScript>();
		levelMusicScript.musicButtons[1] = gameObject;
		if(!menu) {
			levelConfig = GameObject.FindWithTag("levelConfig").GetComponent<levelConfig>();
			levelConfig.musicButtons[1] = gameObject;
		}
		
	}
}
