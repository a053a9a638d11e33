/*
 * Opens an outside link when tapped: Twitter, or a store page for rating or for the gift. The
 * isbusy flag ignores further taps until the coroutine finishes.
 */
using UnityEngine;
using System.Collections;

public class linkButton : buttonClass {
	public bool twitter;
	public bool rate;
	public bool gift;
	private bool isbusy = false;
	
	public override void DoButton () {
		if (isbusy == false){
			isbusy = true;
			StartCoroutine(open());
		}
	}
	
	private IEnumerator open () {
		// open Twitter app (then Safari) , rate on app store or open itunes to download our game
		if (twitter){
			yield return StartCoroutine(twitterGo());
		} else if (this.rate){
			Application.OpenURL("itms-apps://itunes.apple.com/app/idAPP_ID");
		} else if (this.gift){
			Application.OpenURL("itms-apps://itunes.apple.com/app/idAPP_ID");
		} else {
			// With no option set, the button stays busy for 3 seconds before it accepts taps
			// again.
			yield return new WaitForSeconds(3.0f);
		}
		isbusy = false;
	}
	
	private IEnumerator twitterGo () {
		float startTime = Time.timeSinceLevelLoad;
		Application.OpenURL("twitter:///user?screen_name=calrorio");
		yield return new WaitForSeconds(0.5f);
		// The web page opens only if no more than one second of level time passed over the
		// half-second wait.
		if ((Time.timeSinceLevelLoad - startTime) <= 1) {
			Application.OpenURL("http://www.twitter.com/calrorio");
		}
	}
}
