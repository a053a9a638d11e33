/*
 * Sets the orthographic camera size from the screen aspect ratio in Awake; aspects of 1.8 or more
 * keep the size set on the camera.
 */
using UnityEngine;

public class cameraResize : MonoBehaviour {
		
		void Awake () {
			
			// Branches by aspect. For example, 1.78 gives size 1330, and 1.33 gives 1550.
			if (camera.aspect < 1.4f) {
				//iPad 4:3
				Debug.Log("4/3");
				SetCameraSize(1550);
			}
			else if (camera.aspect < 1.68f) {
				//Android 1.6f
				Debug.Log ("16/10");
				SetCameraSize(1330);
			}
			else if (camera.aspect < 1.8f) {
				Debug.Log ("16/9");
				//iPhone5 16/9
				SetCameraSize(1330);
			}
			
		}
		
		void SetCameraSize (float newSize) {
			gameObject.camera.orthographicSize = newSize;
		}
}
