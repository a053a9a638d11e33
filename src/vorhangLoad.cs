/*
 * Moves every dot 400 units to the left on Awake. On the splash screen it then slides them back in
 * one after another.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class vorhangLoad : MonoBehaviour {
	
	public GameObject[] dots;
	public bool splash;

	// Use this for initialization
	void Awake () {
		resetDots();
	}
	
	IEnumerator Start () {
		if (splash){
			yield return new WaitForSeconds(0.5f);
			// Each dot moves 400 units right over 0.4 seconds, and the next one starts 0.2 seconds
			// later, so the moves overlap.
			StartCoroutine(dotsAnimation());
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	
	public void resetDots(){
		Debug.Log("reseting dots");
		foreach (GameObject dot in dots) {
			// The offset is relative, so each call moves every dot another 400 units further left.
			dot.transform.localPosition = dot.transform.localPosition - new Vector3(400,0,0); }
	}
	
	public IEnumerator dotsAnimation() {
		foreach (GameObject dot in dots) {
			TweenParms moveDot = new TweenParms().Prop("localPosition", new Vector3(400,0,0), true)
				.Ease(EaseType.EaseOutSine);
			HOTween.To(dot.transform, 0.4f, moveDot).Play();
			yield return new WaitForSeconds(0.2f);
		}
	}
}
