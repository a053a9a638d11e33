using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class hinweisScript : MonoBehaviour {
	
	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds(3f);
		
		
		// Slides the hint 1000 units left over 2 s, then it is destroyed once the tween ends.
		TweenParms move = new TweenParms().Prop("localPosition", new Vector3(-1000,0,0), true).Ease(EaseType.EaseInOutSine).Loops(1);
		HOTween.To(gameObject.transform, 2f, move).Play();
		
		
		yield return new WaitForSeconds(2f);
		Destroy(gameObject);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
