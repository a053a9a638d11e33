using UnityEngine;

public class changeQuality : MonoBehaviour {
	
	public int qualityLevel;
	public Camera camera;
	
	public string[] names;
	
	// Use this for initialization
	void Start () {
		
		names = QualitySettings.names;
		
		qualityLevel = QualitySettings.GetQualityLevel();
		
		// performance check. If ipad, use low quality
		if (camera.aspect < 1.4f) {
			QualitySettings.SetQualityLevel(0, true);
			qualityLevel = QualitySettings.GetQualityLevel();
		}
		else if (camera.aspect > 1.4f) {
			QualitySettings.SetQualityLevel(1, true);
			qualityLevel = QualitySettings.GetQualityLevel();
		}
		
		Debug.Log("QUALITY LEVEL  "+qualityLevel+names[qualityLevel]);
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
