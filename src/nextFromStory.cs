/*
 * A button that starts storyObj's SwitchToNext and ignores further presses for one second after
 * each press.
 */
using UnityEngine;
using System.Collections;

public class nextFromStory : buttonClass {
	
	public shortInterlude storyObj;
	public bool isbusy;
	
	private void Start () {
		isbusy = false;
	}
	
	public override void DoButton () {
		if(!isbusy) {
			isbusy = true;
			StartCoroutine(next());
		}
	}
	
	public IEnumerator next () {
		StartCoroutine(storyObj.SwitchToNext());
		yield return new WaitForSeconds(1);
		isbusy = false;
	}
}
