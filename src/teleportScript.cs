/*
 * Swaps two objects through a pair of teleporters. Clicking either teleporter while not busy plays
 * the sound, sets both animators' porting flag, and fades object1, object2 and their child sprites
 * toward transparent over 3 s. After 2.8 s it swaps the objects' positions and fades them back in
 * over 1 s. busy blocks new clicks for the whole 3.8 s, after which levelConfig.checkHappy runs.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class teleportScript : MonoBehaviour {
	
	
	public GameObject teleport1, teleport2;
	public Animator animator1, animator2;
	public GameObject object1, object2;
	public bool busy;
	
	public AnimationCurve portCurve;
	public AudioClip clip;
	
	
	public levelConfig config;
	
	void Start () {
		config = GameObject.FindWithTag("levelConfig").GetComponent<levelConfig>();
	}
	
	
	void Update () {
		if(!busy) {
			if(Input.GetMouseButtonDown(0)) {
				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);	
				if(Physics.Raycast(ray, out hit, float.PositiveInfinity)){
					if(hit.collider.gameObject == teleport1) {
						StartCoroutine(startPort());
					}else if(hit.collider.gameObject == teleport2) {
						StartCoroutine(startPort());
					}
				}
			}
		}
	}
	
	private IEnumerator startPort () {
		
		if(!busy) {
			busy = true;
			audio.Play();
			animator1.SetBool("porting", true);
			animator2.SetBool("porting", true);
			changeOpDown(object1);
			changeOpDown(object2);
			
			yield return new WaitForSeconds(2.8f);
			animator1.SetBool("porting", false);
			animator2.SetBool("porting", false);
			
			// The porting flags clear before the swap, then both objects fade back to full opacity
			// over 1 s.
			changePos();
			changeOpUP(object1);
			changeOpUP(object2);
			
			yield return new WaitForSeconds(1f);
			
			busy = false;
			
			StartCoroutine(config.checkHappy());
		}
		
	}
	
	private void changeOpDown (GameObject obj) {
		// Tweens the whole color to white with alpha 0, so any tint is replaced along with the
		// fade. portCurve shapes the easing.
		TweenParms opDown = new TweenParms().Prop("color", new Color(1,1,1,0)).Ease(portCurve).Loops(1);
		
		if(obj.GetComponent<SpriteRenderer>() != null) {
			
			HOTween.To(obj.GetComponent<SpriteRenderer>(), 3f, opDown).Play();
		}
		
		
		SpriteRenderer[] childrenRenderers = obj.transform.GetComponentsInChildren<SpriteRenderer>();
		foreach(SpriteRenderer child in childrenRenderers) {
			HOTween.To(child, 3f, opDown).Play();
		}
	}
	
	private void changeOpUP (GameObject obj) {
		TweenParms opUp = new TweenParms().Prop("color", new Color(1,1,1,1)).Ease(portCurve).Loops(1);
		
		if(obj.GetComponent<SpriteRenderer>() != null) {
			
			HOTween.To(obj.GetComponent<SpriteRenderer>(), 1f, opUp).Play();
		}
		
		
		SpriteRenderer[] childrenRenderers = obj.transform.GetComponentsInChildren<SpriteRenderer>();
		foreach(SpriteRenderer child in childrenRenderers) {
			HOTween.To(child, 1f, opUp).Play();
		}
	}
	
	/// <summary>
	/// Swaps the world positions and then the references, so object1 and object2 keep naming
	/// whichever objects now stand at the original first and second spots.
	/// </summary>
	private void changePos () {
		Vector3 tempPos = object1.transform.position;
		
		object1.transform.position = object2.transform.position;
		object2.transform.position = tempPos;
		
		GameObject tempObj = object1;
		object1 = object2;
		object2 = tempObj;
	}
	
}
