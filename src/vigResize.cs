/*
 * Scales the vignette to match the camera's aspect ratio. At aspect 1.8 or wider, no branch runs
 * and the scale stays unchanged.
 */
using UnityEngine;

public class vigResize : MonoBehaviour {
	
	public Camera camera;

	// Use this for initialization
	void Awake () {
		if (camera.aspect < 1.4f) { 		// 4/3
			Debug.Log("4/3");
			SetSize(new Vector3 (50, 65, 32));
		} else if (camera.aspect < 1.68f){ // 3/2
			Debug.Log("3/2");
			SetSize (new Vector3 (50, 60, 28));
		} else if (camera.aspect < 1.8f){ // 16/9
			Debug.Log("16/9");
			SetSize (new Vector3 (60, 60, 28));
		}
	}
	
	void SetSize(Vector3 newSize){
		gameObject.transform.localScale = newSize;
	}
}
