/*
 * Moves this object to one of four preset local positions chosen by the main camera's aspect
 * ratio. This happens once, in Awake.
 */
using UnityEngine;

public class changePosition : MonoBehaviour {
	
	public GameObject cameraObj;
	
	public Vector3 newPositionIPAD;
	public Vector3 newPositionIPHONE1;
	public Vector3 newPositionIPHONE2;
	public Vector3 newPosition1610;
	
	public bool alsoScale = true;
	
	// Use this for initialization
	void Awake () {
		
		// The inspector value is replaced by the camera found through its tag.
		cameraObj = GameObject.FindWithTag("MainCamera");
		
		// For example, aspect 1.6 falls between 1.59 and 1.71 and takes newPosition1610. Aspects
		// of 1.8 or more leave the object where it is.
		if (cameraObj.camera.aspect < 1.4f) {
			//iPad 4:3
			Debug.Log("4/3");
			transform.localPosition = newPositionIPAD;
			
			if (alsoScale) {
				// scale this item up a bit
				transform.localScale += new Vector3(0.1f,0.1f,0);
			}
		}
		else if (cameraObj.camera.aspect < 1.59f) {
			//iPhone5
			Debug.Log ("3/2");
			transform.localPosition = newPositionIPHONE1;
		}
		else if (cameraObj.camera.aspect < 1.71f) {
			//Android 1.6f
			Debug.Log ("16/10");
			transform.localPosition = newPosition1610;
		}
		else if (cameraObj.camera.aspect < 1.8f) {
			Debug.Log ("16/9");
			//iPhone5 16/9
			transform.localPosition = newPositionIPHONE2;
		}
	}
	
	
}
