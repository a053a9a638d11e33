/*
 * Makes a button bob along local z until it is pressed. Each loop tweens 25 units forward over 1.5
 * s, then 25 units back with a bounce over 1 s. A press sets busy, which ends the loop after its
 * current cycle.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class nextButtonVorspan : buttonClass {
	
	private bool busy;
	
	public void Start () {
		StartCoroutine(IdleAniamtion());
	}
	
	public override void DoButton () {
		busy = true;
	}
	
	public IEnumerator IdleAniamtion () {
		while(!busy) {
			TweenParms bounceUp = new TweenParms().Prop("localPosition", new Vector3(0, 0, 25), true).Ease(EaseType.EaseInOutBack);
			TweenParms bounceDown = new TweenParms().Prop("localPosition", new Vector3(0, 0, -25), true).Ease(EaseType.EaseOutBounce);
			
			HOTween.To(gameObject.transform, 1.5f, bounceUp).Play();
			yield return new WaitForSeconds(1.52f);
			HOTween.To(gameObject.transform, 1f, bounceDown).Play();
			yield return new WaitForSeconds(1.5f);
		}
	}
	
}
