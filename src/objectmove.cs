/*
 * Lets the player drag an object along x between fixed slots listed in positions, with curPos as
 * the current index. A click on the object starts the drag. Dragging it 200 units from where the
 * drag began, or releasing the mouse, runs MoveTo. MoveTo steps curPos one slot in that direction
 * unless the first collider a ray hits within 800 units that way carries objectmove, then tweens
 * the object to that slot. clicked and ismoving block input until MoveTo ends, after which
 * levelConfig.checkHappy runs if a levelConfig is set.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class objectmove : MonoBehaviour {
	
	
	
	public int curPos;
	public Vector3 basePos;
	public float[] positions;
	public bool clicked;
	public bool ismoving;
	public bool moveX = true;
	private Vector3 newPosition;
	private Vector3 screenPoint;
	private Vector3 offset;
	public bool moveY;
	public levelConfig levelConfig;
	public bool isLevelMenu;
	public AudioClip soundclip;
	
	void Start () {
		basePos = transform.position;
		if(!isLevelMenu) {
			levelConfig = GameObject.FindWithTag("levelConfig").GetComponent<levelConfig>();
		}
	}
	
	void Update () {
		if(Input.GetMouseButtonDown(0) && !clicked && !ismoving) {
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);	
			if(Physics.Raycast(ray, out hit)){
				if(hit.collider.gameObject == gameObject) {
					clicked = true;
					basePos = transform.position;
					screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);	
					// offset keeps the grab point under the cursor. It is the object's position
					// minus the cursor projected to the object's screen depth, so the object does
					// not jump to the cursor.
					offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
				}
			}
		}
		
		if(Input.GetMouseButton(0) && clicked && !ismoving) {
			Vector3 currentScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
			Vector3 cursorPosition = Camera.main.ScreenToWorldPoint(currentScreenPoint) + offset;
			if(moveX) {
				transform.position = new Vector3(cursorPosition.x, transform.position.y,transform.position.z);
			}
			
			checkDirection();
		}
		
		if(Input.GetMouseButtonUp(0) && clicked && !ismoving) {
			StartCoroutine(MoveTo("none"));
		}
	}
	
	private void checkDirection () {
		// Positive when dragged left. With basePos.x at 100 and the object at -110, moved is 210
		// and MoveTo("left") starts; MoveTo sets ismoving at once, so the drag stops that frame.
		float moved = basePos.x-transform.position.x;
		Debug.Log(moved);
		if(moved >= 200) {
			
			StartCoroutine(MoveTo("left"));
				
		}else if(moved <= -200) {
			
			StartCoroutine(MoveTo("right"));
			
			
		}
	}
	
	public IEnumerator MoveTo (string direction) {
		ismoving = true;
		float targetPos = 0;
		if(direction == "left") {
			
			// At the first slot, or when blocked, curPos stays the same and the object snaps back
			// to its current slot.
			if(curPos-1 >= 0) {
				
				if(!CheckForKarrenLeft()) {
					curPos--;
					targetPos = positions[curPos];
					karrenSound();
				}else {
					targetPos = positions[curPos];
				}
				
			}else {
				targetPos = positions[curPos];
			}
		}else if(direction == "right") {
			if(curPos < positions.Length-1) {
				
				if(!CheckForKarrenRight()) {
					curPos++;
					targetPos = positions[curPos];
					karrenSound();
				}else {
					targetPos = positions[curPos];
				}
				
			}else {
				targetPos = positions[curPos];
			}
		}else if(direction == "none") {
			targetPos = positions[curPos];
		}
		
		// The target x is an absolute local position taken from positions, while y and z stay
		// where they are.
		TweenParms moveObject = new TweenParms().Prop("localPosition", new Vector3(targetPos, transform.localPosition.y, transform.localPosition.z)).Ease(EaseType.EaseOutSine);
		HOTween.To(gameObject.transform, 0.7f, moveObject).Play();
		
		// The 0.6 s wait is a little shorter than the 0.7 s tween, so checkHappy runs and input
		// reopens slightly before the object settles.
		yield return new WaitForSeconds(0.6f);
		
		if(levelConfig != null) {
			StartCoroutine(levelConfig.checkHappy());
		}
			
		ismoving = false;
		clicked = false;
		
	}
	
	public void karrenSound () {
		if(!isLevelMenu) {
			if(soundclip != null) {
				audio.PlayOneShot(soundclip);
			}
		}
	}
	
	/// <summary>
	/// Returns true only when the first collider hit within 800 units to the left carries
	/// objectmove. A closer object of any other kind counts as clear.
	/// </summary>
	public bool CheckForKarrenLeft () {
		RaycastHit hit;
		if (Physics.Raycast(transform.position, Vector3.left, out hit, 800)){
			if(hit.transform.gameObject.GetComponent<objectmove>() != null){
			return true;
			}else {
			return false;
			}
		}
		return false;
	}
	
	public bool CheckForKarrenRight () {
		RaycastHit hit;
		if (Physics.Raycast(transform.position, Vector3.right, out hit, 800)){
			if(hit.transform.gameObject.GetComponent<objectmove>() != null){
			return true;
			}else {
			return false;
			}
		}
		return false;
	}
	
}
