/*
 * Lets the player drag a guest, in a level or on the main menu, and swap it with another guest.
 * Update turns a mouse press on the guest's own collider into a drag that follows the cursor.
 * Release starts drop, which looks for a partner among the level's or the menu's guests and tweens
 * both into each other's stored spots. It then counts the move and rechecks moods. The ismoving
 * flag of both guests blocks new drags and partner picks until the swap has settled.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

/// <summary>
/// Drags a guest and swaps it with the guest whose spot it is dropped on; dropped near no guest it
/// goes back to its own spot. spot is in local coordinates, as the level may still be moving.
/// </summary>
public class PartyrMovement : MonoBehaviour {
	
	/// <summary>
	/// Null on the main menu; drop then uses the mainMenuConfig found by the levelMenuConfig tag
	/// instead.
	/// </summary>
	public levelConfig levelConfig;
	public Vector3 spot;
	public float snapDistance = 150;
	public bool clicked;
	public bool ismoving;
	private Vector3 screenPoint;
	private Vector3 offset;
	
	public void setPosition () {
		spot = transform.localPosition;
	}
	
	void Update () {
		if (Input.GetMouseButtonDown(0) && !clicked && !ismoving) {
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit) && hit.collider.gameObject == gameObject) {
				clicked = true;
				screenPoint = Camera.main.WorldToScreenPoint(transform.position);
				// offset keeps the grab point under the cursor, so the guest does not jump to
				// centre itself on it.
				offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
			}
		}
		
		if (Input.GetMouseButton(0) && clicked) {
			Vector3 cursorPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z)) + offset;
			// Keeps the guest's own z, so its depth order stays as it was.
			transform.position = new Vector3(cursorPosition.x, cursorPosition.y, transform.position.z);
		}
		
		if (Input.GetMouseButtonUp(0) && clicked) {
			clicked = false;
			StartCoroutine(drop());
		}
	}
	
	private IEnumerator drop () {
		ismoving = true;
		mainMenuConfig menuConfig = levelConfig == null ? GameObject.FindWithTag("levelMenuConfig").GetComponent<mainMenuConfig>() : null;
		PartyrMovement partner = findPartner(levelConfig != null ? levelConfig.Partyrs : menuConfig.allPartyrs);
		if (partner == null) {
			moveTo(this, spot);
			// Waits 0.3 s, past the 0.25 s tween, before the guest may be dragged again.
			yield return new WaitForSeconds(0.3f);
			ismoving = false;
			yield break;
		}
		partner.ismoving = true;
		moveTo(this, partner.spot);
		moveTo(partner, spot);
		if (levelConfig != null) {
			if (!levelConfig.timeLevel) {
				// On time levels the counter holds seconds, so a swap does not count as a move
				// there.
				levelConfig.minusMove();
			}
		}
		else {
			menuConfig.minusMove();
		}
		yield return new WaitForSeconds(0.3f);
		// The new spots are stored only after both tweens have ended, so findPartner never reads a
		// half-moved position.
		setPosition();
		partner.setPosition();
		partner.ismoving = false;
		ismoving = false;
		if (levelConfig != null) {
			StartCoroutine(levelConfig.checkHappy());
		}
		else {
			menuConfig.checkHappy();
		}
	}
	
	/// <summary>
	/// The nearest other movable guest whose spot lies within snapDistance of the drop point.
	/// </summary>
	private PartyrMovement findPartner (GameObject[] guests) {
		// Distances use x and y only. Because best starts at snapDistance, no partner farther than
		// 150 is ever found. On equal distances the later guest in the array wins. For example, a
		// drop at (380, 10) near a spot at (400, 0) gives 22.4, which is within 150, so that guest
		// is chosen. Self, disabled, inactive and moving guests are skipped.
		Vector3 dropPoint = transform.localPosition;
		PartyrMovement partner = null;
		float best = snapDistance;
		foreach (GameObject guest in guests) {
			PartyrMovement other = guest.GetComponent<PartyrMovement>();
			if (other == null || other == this || !other.enabled || !guest.activeInHierarchy || other.ismoving) {
				continue;
			}
			float distance = Vector3.Distance(new Vector3(other.spot.x, other.spot.y, 0), new Vector3(dropPoint.x, dropPoint.y, 0));
			if (distance <= best) {
				best = distance;
				partner = other;
			}
		}
		return partner;
	}
	
	private void moveTo (PartyrMovement guest, Vector3 target) {
		// Tweens localPosition over 0.25 s, which matches spot being stored in local coordinates.
		TweenParms move = new TweenParms().Prop("localPosition", target).Ease(EaseType.EaseOutSine);
		HOTween.To(guest.transform, 0.25f, move).Play();
	}
	
}
