/*
 * Destroys its own GameObject four seconds after the object starts.
 */
using UnityEngine;
using System.Collections;

public class destroyAfterStart : MonoBehaviour {

	
	private IEnumerator Start () {
		yield return new WaitForSeconds(4);
		Destroy(gameObject);
	}
	
}
