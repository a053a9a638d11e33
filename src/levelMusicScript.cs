/*
 * Plays the level music from songList on this object's AudioSource, fading volume with HOTween
 * tweens and changing clips through setSong. The mute button and the music-box button register
 * themselves in musicButtons, slot 0 and slot 1. This script swaps slot 0's sprite and reads
 * firstSong from slot 1, so both slots must be filled before levelStart or levelStartOnMainMenu
 * runs. Those two methods start or fade the music according to mute, and muteButton and
 * PlayNextSong answer the buttons.
 */
using System.Collections;
using UnityEngine;
using Holoville.HOTween;

public class levelMusicScript : MonoBehaviour {
	
	public AudioClip[] songList;
	private int curSong;
	public GameObject[] musicButtons;
	public levelConfig currentLevel;
	public Sprite off;
	public Sprite on;
	public bool mute;
	public float maxVolume = 0.5f;
	
	private void Awake () {
		// Replaces the array with two empty slots that musicbox and mutemusic fill from their
		// Start, so anything assigned in the inspector is dropped.
		musicButtons = new GameObject[2];
	}
	
	
	public void levelStart () {
		if(currentLevel.hasMusic) {
			activateButtons();
			if(!mute) {
				if(!audio.isPlaying) {
					StartCoroutine(setSong(musicButtons[1].GetComponent<musicbox>().firstSong));
				}
				unmuteSprite();
			}else {
				StartCoroutine(disableMusic(0.5f, 0));
				muteSprite();
			}
		}else {
			// Levels without music fade out over 4 s after a 0.5 s delay.
			StartCoroutine(disableMusic(4, 0.5f));
		}
		
	}
	
	
	public void levelStartOnMainMenu () {
		if(!mute) {
			if(!audio.isPlaying) {
				StartCoroutine(setSong(musicButtons[1].GetComponent<musicbox>().firstSong));
			}
			unmuteSprite();
		}else {
			StartCoroutine(disableMusic(0.5f, 0));
			muteSprite();
		}
	}
	
	
	
	public void activateButtons () {
		Debug.Log("doing activate buttons");
		foreach(GameObject btn in musicButtons) {
			Vector3 origScale = btn.transform.localScale;
			Debug.Log("org scale:"+origScale);
			btn.transform.localScale = new Vector3(0,0,0);
			
			btn.GetComponent<SpriteRenderer>().enabled = true;
			
			TweenParms btnUp = new TweenParms().Prop("localScale", origScale).Ease(EaseType.EaseOutBounce).Loops(1);
			HOTween.To(btn.gameObject.transform, 1f, btnUp).Play();
		}
	}
	
	
	
	
	
	public IEnumerator disableMusic (float time, float delay) {
		TweenParms musicOff = new TweenParms().Prop("volume", 0).Ease(EaseType.EaseOutSine).Delay(delay);
		HOTween.To(gameObject.audio, time, musicOff).Play();
		
		yield return new WaitForSeconds(0);
		audio.Pause();
	}
	
	
	public void enableMusic (float time, float delay) {
		audio.Play();
		TweenParms musicOn = new TweenParms().Prop("volume", maxVolume).Ease(EaseType.EaseOutSine).Delay(delay);
		HOTween.To(gameObject.audio, time, musicOn).Play();
	}
	
	/// <summary>
	/// Fades out for 0.5 s, then swaps the clip and fades back in to maxVolume over 0.5 s. songNr
	/// must be a valid index into songList.
	/// </summary>
	public IEnumerator setSong (int songNr) {
		StartCoroutine(disableMusic(0.5f,0f));
		yield return new WaitForSeconds(0.5f);
		audio.clip = songList[songNr];
		enableMusic(0.5f,0);
	}
	
	/// <summary>
	/// Unmuting fades up to maxVolume over 2 s and starts the next song if nothing is playing.
	/// Muting runs a zero-length fade followed by a pause.
	/// </summary>
	public void muteButton () {
		if(mute) {
			enableMusic(2,0);
			mute = false;
			unmuteSprite();
			if(!audio.isPlaying) {
				StartCoroutine(PlayNextSong());
			}
		}else {
			StartCoroutine(disableMusic(0,0));
			mute = true;
			muteSprite();
		}
	}
	
	/// <summary>
	/// Slot 0 holds the mute button, whose sprite shows the on or off state.
	/// </summary>
	private void unmuteSprite () {
		musicButtons[0].gameObject.GetComponent<SpriteRenderer>().sprite = on;
	}
	
	private void muteSprite () {
		musicButtons[0].gameObject.GetComponent<SpriteRenderer>().sprite = off;
	}
	
	/// <summary>
	/// curSong wraps past the end, so with three songs the order is 0, 1, 2, 0. CancelInvoke drops any
	/// pending scheduled call before a new one is set. The 1 s wait outlasts setSong's 0.5 s swap,
	/// so audio.clip.length is read from the new song.
	/// </summary>
	public IEnumerator PlayNextSong() {
		if(!mute) {
			CancelInvoke("PlayNextSong");
			curSong++;
			if(curSong >= songList.Length) {
				curSong = 0;
			}
			StartCoroutine(setSong(curSong));
			yield return new WaitForSeconds(1);
			Invoke("PlayNextSong", audio.clip.length);
		}
	}
	
}
