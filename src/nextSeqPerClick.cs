using UnityEngine;
using System.Collections;

public class nextSeqPerClick : MonoBehaviour {
	
	public Partyr PartyrScript;
	public vorspan Vorspan;
	
	private int bubblesSeen;
	
	private void Start () {
		PartyrScript = gameObject.GetComponent<Partyr>();
	}
	
	/// <summary>
	/// bubblesSeen works as a once-flag. The first frame the partyr shows a bubble advances vorspan 1 s
	/// later, and later bubbles are ignored.
	/// </summary>
	private void Update () {
		if(PartyrScript.showingBubble && bubblesSeen == 0) {
			bubblesSeen++;
			StartCoroutine(NextSeqAfterWait());
		}
	}
	
	private IEnumerator NextSeqAfterWait () {
		yield return new WaitForSeconds(1);
		StartCoroutine(Vorspan.nextSeq());
	}
}
