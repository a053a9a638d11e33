/*
 * A button that only sets busy the first time it is pressed.
 */
using UnityEngine;

public class gamecenter : buttonClass {
	
	public bool busy;
	
	public levelProgress levelProgress;

	void Start () {
	}
	
	public override void DoButton () {
		if (!busy) {
			
			busy = true;
		}
	}
	
}
