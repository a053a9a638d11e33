/*
 * Highlights the current page dot and its shadow, and bumps the newly chosen dot.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class menuNavigation : MonoBehaviour {
	
	public GameObject[] dots;
	public GameObject[] shadows;
	public int curDot;
	public Color activeDot;
	public Color activeShadow;
	public Color inactiveDot;
	public Color inactiveShadow;

	public void changeDot (int newDot) {
		// Choosing the dot that is already current does nothing.
		if (newDot != curDot) {
			dots[curDot].GetComponent<SpriteRenderer>().color = inactiveDot;
			shadows[curDot].GetComponent<SpriteRenderer>().color = inactiveShadow;
			curDot = newDot;
			dots[curDot].GetComponent<SpriteRenderer>().color = activeDot;
			shadows[curDot].GetComponent<SpriteRenderer>().color = activeShadow;
			StartCoroutine(DotBump());
		}
	}

	private IEnumerator DotBump(){
		Transform dot = dots[curDot].transform;
		Vector3 orgScale = dot.localScale;
		// Grows the scale by 1 on each axis over 0.2 seconds. The tween back targets the absolute
		// scale saved before the bump, so the dot returns to its original size.
		TweenParms bump = new TweenParms().Prop("localScale", new Vector3(1,1,1), true)
				.Ease(EaseType.EaseOutBack);
		HOTween.To(dot, 0.2F, bump).Play();
		yield return new WaitForSeconds (0.2F);
		TweenParms bumpBack = new TweenParms().Prop("localScale", orgScale, false)
				.Ease(EaseType.EaseOutBack);
		HOTween.To(dot, 0.3F, bumpBack).Play();
	}

}
