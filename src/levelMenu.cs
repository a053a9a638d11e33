/*
 * While the level menu is active, it regularly makes the buttons of unlocked levels without an
 * award bounce.
 */
using UnityEngine;

public class levelMenu : MonoBehaviour {
	
	private levelProgress levelProgress;
	
	private bool clicked;
	private Vector3 screenPoint;
	private Vector3 lastScreenPoint;
	private Vector3 difference;
	private float lastDifference;
	private float i;
	
	void Start () {
		levelProgress = GameObject.FindWithTag ("levelProgress").GetComponent<levelProgress>();
	}
	
	
	// flash and scale small buttons
	
	void OnEnable () {
		// Cancelling first keeps a re-enable from stacking a second repeat. The first bounce comes
		// after 4 s, then one every 7.5 s.
		CancelInvoke("bounceButtons");
		InvokeRepeating("bounceButtons", 4f, 7.5f);
	}
	
	void OnDisable () {
		CancelInvoke("bounceButtons");
	}
	
	void bounceButtons () {
		// Index 0 is skipped. Each button that qualifies bounces with its own random value between
		// 1 and 4.
		for(int i=1; i<levelProgress.levelButtons.Length; i++) {
			
			if(levelProgress.levelUnlocked[i] == 1 && levelProgress.levelAward[i] == 0) {
				
				float random = Random.Range(1f,4f);
				
				levelProgress.levelButtons[i].GetComponent<levelScript>().bounce(random);
			}
		}
	}
	
}
