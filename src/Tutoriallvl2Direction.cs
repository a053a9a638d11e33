/*
 * Watches the partyrs each frame until three of them report happy, then plays a one-time
 * celebration. The block object is shown and the text turns into a bold, colored "Good!" that hops
 * 20 units up and back while a sound plays. Then vorspan advances to its next sequence, block
 * hides, and this object is shifted far along x.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class Tutoriallvl2Direction : MonoBehaviour {
	
	
	public PartyrMovement[] partyrs;
	public GameObject seq;
	public vorspan vorspanObj;
	public TextMesh text;
	public AudioClip sound;
	public GameObject block;
	public Color newColor;
	public levelConfig levelConfig;
	
	
	private bool done;
	
	private void Update () {
		if(!done) {
			checkPartyrs();
		}
	}
	
	private void checkPartyrs () {
		
		int i = 0;
		
		foreach(PartyrMovement part in partyrs) {
			if(part.gameObject.GetComponent<Partyr>().happy) {
				i++;
			}
		}
		
		// Fires only when the count equals three. Setting done stops the per-frame checks, so the
		// coroutine starts once.
		if(i == 3) {
			StartCoroutine(GoForNextSeq());
			done = true;
		}
	}
	
	private IEnumerator GoForNextSeq () {
		block.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		
		text.fontStyle = FontStyle.Bold;
		text.color = newColor;
		text.text = "Good!";
		audio.PlayOneShot(sound);
		
		TweenParms jumpUp = new TweenParms().Prop("localPosition", new Vector3(0,20,0), true).Ease(EaseType.EaseOutBack).Loops(1);
		HOTween.To(text.gameObject.transform, 0.5f, jumpUp).Play();
		
		yield return new WaitForSeconds(0.5f);
		
		TweenParms jumpDown = new TweenParms().Prop("localPosition", new Vector3(0,-20,0), true).Ease(EaseType.EaseOutBack).Loops(1);
		HOTween.To(text.gameObject.transform, 1f, jumpDown).Play();
		
		yield return new WaitForSeconds(1f);
		
		StartCoroutine(vorspanObj.nextSeq());
		block.SetActive(false);
		
		yield return new WaitForSeconds(1.2f);
		
		// Shifts this object 20000 units along x, once vorspan's next sequence has had 1.2 s to
		// start.
		gameObject.transform.position = gameObject.transform.position + new Vector3(20000,0,0);
			
		
	}
}
