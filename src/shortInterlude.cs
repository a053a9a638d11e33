/*
 * Runs a short scripted scene between levels. After 4 s it shows speech bubbles one at a time,
 * each with a bump and a sound, and can set the partyrs' win animation. It then either switches on
 * its own or slides buttons into view so one of them can call SwitchToNext. SwitchToNext loads
 * "level"+nextLevelNr additively, offsets cameraMovement's current level object, slides it and
 * this scene left, then destroys this scene. A final scene instead waits 6 s and moves the camera
 * right.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class shortInterlude : MonoBehaviour {
	
	private cameraMovement cameraMovement;
	private AudioSource levelMusicSource;
	private levelProgress levelProgress;
	public int nextLevelNr;
	public bool switchAuto;
	public bool disableOldBubbles = true;
	public GameObject[] speechBubbles;
	public Partyr[] partyrs;
	public bool setWin;
	public float[] waits;
	public GameObject[] buttons;
	public AudioClip bumpSound;
	public bool final;
	
	void Start () {
		cameraMovement = GameObject.FindWithTag("MainCamera").GetComponent<cameraMovement>();
		levelMusicSource = GameObject.FindWithTag("levelMusic").GetComponent<AudioSource>();
		levelProgress = GameObject.FindWithTag("levelProgress").GetComponent<levelProgress>();
		// Registers this scene as cameraMovement's current level object, the field SwitchToNext
		// later offsets and slides.
		cameraMovement.currentLevelObj = gameObject;
		
		if(final) {
			StartCoroutine(finalSeq());
		}else {
			StartCoroutine(StartShortAnimation());
		}
	}
	
	private IEnumerator StartShortAnimation () {
		
		yield return new WaitForSeconds(4);
		firstBubble();
		
		//setToWin
		if(setWin) {
			setToWin();
		}
		
		if(speechBubbles.Length > 1) {
			//show next bubbles
			for(int bnr=1; bnr<speechBubbles.Length; bnr++) {
				yield return StartCoroutine(nextBubble(bnr));
			}
		}else if(speechBubbles.Length == 0) {
			yield return new WaitForSeconds(4);
		}
		
		yield return new WaitForSeconds(1);
		
		if(switchAuto) {
			StartCoroutine(SwitchToNext());
		}else {
			foreach(GameObject btn in buttons) {
				TweenParms buttonUp = new TweenParms().Prop("localPosition", new Vector3(0,600,0), true).Ease(EaseType.EaseOutBack).Loops(1);
				HOTween.To(btn.transform, 0.8f, buttonUp).Play();
				yield return new WaitForSeconds(0.5f);
			}
		}
		
		
	}
	
	private void setToWin () {
		foreach(Partyr part in partyrs) {
			part.gameObject.GetComponentInChildren<Animator>().SetBool("win", true);
		}
	}
	
	/// <summary>
	/// Drops the object 30 units, plays bumpSound, and tweens it back to its starting local
	/// position over 0.5 s with an overshoot.
	/// </summary>
	private void bump(GameObject toBump) {
		Vector3 toPos = toBump.transform.localPosition;
		toBump.transform.localPosition = toBump.transform.localPosition + new Vector3(0, -30, 0);
		audio.PlayOneShot(bumpSound);
		TweenParms bumpTP = new TweenParms().Prop("localPosition", toPos).Ease(EaseType.EaseOutBack).Loops(1);
		HOTween.To(toBump.transform, 0.5f, bumpTP).Play();
	}
	
	private void firstBubble () {
		if(speechBubbles.Length > 0) {
			speechBubbles[0].SetActive(true);
			bump(speechBubbles[0]);
		}
	}
	
	private IEnumerator nextBubble (int bnr) {
		//first hide old bubble
		//bump new bubble
		//show new bubble
		
		yield return new WaitForSeconds(waits[bnr]);
		
		// waits needs an entry at every bubble index from 1 upward. waits[0] is never read.
		if(speechBubbles[bnr] != null) {
			if(disableOldBubbles) {
				speechBubbles[bnr-1].SetActive(false);
			}
			yield return new WaitForSeconds(0.1f);
			
			speechBubbles[bnr].SetActive(true);
			bump(speechBubbles[bnr]);
		}
	}
	
	public IEnumerator SwitchToNext () {
		yield return new WaitForSeconds(0.5f);
		
		// The next level loads additively, so this scene stays alive until it is destroyed at the
		// end.
		Application.LoadLevelAdditive("level"+nextLevelNr);
		
		yield return new WaitForSeconds(1);
		
		// currentLevelObj is offset 6000 on x, then slid left together with this object.
		cameraMovement.currentLevelObj.transform.localPosition = cameraMovement.currentLevelObj.transform.localPosition + new Vector3(6000,0,0);
		cameraMovement.moveStuffLeft(cameraMovement.currentLevelObj);
		cameraMovement.moveStuffLeft(gameObject);
		
		yield return new WaitForSeconds(1.2f);
		
		Destroy(gameObject);
		
	}
	public IEnumerator finalSeq () {
		yield return new WaitForSeconds(6);
		cameraMovement.moveStuffRight(cameraMovement.gameObject);
	}
	
	
}
