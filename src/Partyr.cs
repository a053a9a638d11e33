using UnityEngine;
using System.Collections;

/// <summary>
/// A guest. Happy when everything it likes stands within nearDistance and nothing it dislikes does.
/// </summary>
public class Partyr : MonoBehaviour {
	
	public int partyrNr;
	public GameObject[] likes;
	public GameObject[] dislikes;
	public float nearDistance;
	public GameObject bubble;
	public bool happy;
	public bool showingBubble;
	
	public void checkHappy () {
		happy = true;
		foreach (GameObject like in likes) {
			if (!isNear(like)) {
				happy = false;
			}
		}
		foreach (GameObject dislike in dislikes) {
			if (isNear(dislike)) {
				happy = false;
			}
		}
		GetComponentInChildren<Animator>().SetBool("happy", happy);
	}
	
	private bool isNear (GameObject obj) {
		return Vector3.Distance(obj.transform.position, transform.position) <= nearDistance;
	}
	
	/// <summary>
	/// Runs once the fall is over: records where the guest landed, unlocks it for the main menu and
	/// checks its mood.
	/// </summary>
	public IEnumerator gameStart () {
		PartyrMovement movement = GetComponent<PartyrMovement>();
		if (movement != null) {
			movement.levelConfig.doCheckPosition(gameObject);
		}
		unlockPartyr();
		checkHappy();
		yield break;
	}
	
	public void unlockPartyr () {
		GameObject.FindWithTag("levelProgress").GetComponent<levelProgress>().saveUnlockedPartyrs(partyrNr);
	}
	
	void OnMouseDown () {
		if (bubble != null && !showingBubble) {
			StartCoroutine(showBubble());
		}
	}
	
	private IEnumerator showBubble () {
		showingBubble = true;
		bubble.SetActive(true);
		yield return new WaitForSeconds(2);
		bubble.SetActive(false);
		showingBubble = false;
	}
	
}
