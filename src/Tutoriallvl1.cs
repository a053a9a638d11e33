/*
 * When the mouse ray first hits this object, every partyr in partyrs gets its PartyrMovement
 * component enabled and setPosition called, so clicking it starts their movement.
 */
using UnityEngine;

public class Tutoriallvl1 : MonoBehaviour {
	
	public GameObject[] partyrs;
	
	
	void Update () {
		if (Input.GetMouseButtonDown(0)) {
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);	
			if (Physics.Raycast(ray, out hit)) {
				checkClick(hit);
			}
		}
	}
	
	private void checkClick (RaycastHit hit) {
		if(hit.collider.gameObject == gameObject) {
			enableMovement();
		}
	}
	
	private void enableMovement () {
		foreach (GameObject mov in partyrs) {
			mov.GetComponent<PartyrMovement>().enabled = true;
			mov.GetComponent<PartyrMovement>().setPosition();
		}
	}

}
