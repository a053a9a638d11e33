/*
 * Shows one random partyr, checks the expansion file, then loads the main scene additively and
 * removes the splash after 6 seconds.
 */
using UnityEngine;
using System.Collections;

public class splashScript : MonoBehaviour {

	public GameObject vig;
	public GameObject[] partyrs;
	// Use this for initialization
	void Awake () {
		// The integer Random.Range excludes its upper bound, so any valid index can be picked.
		int partyrNr = Random.Range(0, partyrs.Length); 
		partyrs[partyrNr].gameObject.SetActive(true);
	}

	IEnumerator Start () {
		CheckExpansion();
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevelAdditive("main");
		yield return new WaitForSeconds(6.0f);
		Destroy (gameObject);
	}
	
	private void CheckExpansion() {
		string expPath = GooglePlayDownloader.GetExpansionFilePath();
		if (expPath != null) {
			string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
			// A download is requested only when an expansion path exists but the main OBB file is
			// not found.
			if (mainPath == null) {
				GooglePlayDownloader.FetchOBB();
			}
		}
	}

}
