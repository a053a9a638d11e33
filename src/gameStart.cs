/*
 * Plays the intro camera move: it blocks swipes, adopts a leftover vignette, tweens the camera
 * into the menu and slides the navigation up.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class gameStart : MonoBehaviour {
	
	public GameObject cam;
	public AnimationCurve curve;
	
	public GameObject menuNavigation;
	public GameObject levelNavigation;
	
	public GameObject vig;

	// Use this for initialization
	void Awake () {
	}
	
	IEnumerator Start () {
		
		// start fade in
		cam.GetComponent<cameraMovement>().busy = true;
		
		yield return new WaitForSeconds(0.1f);
		
		vig = GameObject.FindWithTag("oldVig");
		if (vig != null) {
			vig.transform.parent = cam.transform;
		}
		
		yield return new WaitForSeconds(3f);
		
		// The target y is this object's own local y, not the camera's; x and z are fixed.
		TweenParms moveObject = new TweenParms().Prop("localPosition", new Vector3(383, transform.localPosition.y,-2000) ).Ease(curve);
		
		HOTween.To(cam.transform, 2f, moveObject).Play();
		
		
		yield return new WaitForSeconds(2f);
		// Input is released once the 2 s tween has finished.
		cam.GetComponent<cameraMovement>().busy = false;
		
		yield return new WaitForSeconds(0.4f);
		
		// Relative tween that lifts the navigation by 40 units.
		TweenParms NavigUp = new TweenParms().Prop("localPosition", new Vector3(0, 40,0), true);
		HOTween.To(menuNavigation.transform, 1f, NavigUp).Play();
	}
	
}
