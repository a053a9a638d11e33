using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class slideObjects : buttonClass {
	
	public GameObject[] objs;
	private bool busy;
	
	public override void DoButton () {
		StartCoroutine(slide());
	}
	
	/// <summary>
	/// Each object jumps 5000 right, then after a 1.1 s delay tweens 5000 back over 0.7 s, ending
	/// where it began. busy clears after 1.8 s, once the tween has ended.
	/// </summary>
	public IEnumerator slide () {
		if(!busy) {
			busy = true;
			foreach(GameObject obj in objs) {
				obj.transform.localPosition = obj.transform.localPosition + new Vector3(5000,0,0);
				TweenParms slideTO = new TweenParms().Prop("localPosition", new Vector3(-5000,0,0), true).Ease(EaseType.EaseInOutSine).Loops(1).Delay(1.1f);
				HOTween.To(obj.transform, 0.7f, slideTO).Play();
			}
			
			yield return new WaitForSeconds(1.8f);
			busy = false;
		}
	}
}
