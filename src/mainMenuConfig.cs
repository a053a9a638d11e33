/*
 * Links the main menu to the camera, the music script and the saved progress, which it finds by
 * tag in Awake. On Start it positions every partyr. Each time it is enabled, it refreshes the
 * active partyrs' happiness and hands its music buttons to the music script.
 */
using UnityEngine;
using System.Collections;

public class mainMenuConfig : MonoBehaviour {
	
	private levelMusicScript levelMusicSource;
	private cameraMovement cameraMovement;
	private levelProgress levelProgress;
	private float wait = 0.7f;
	public GameObject[] allPartyrs;
	public float levelVolume = 0.7f;
	public bool hasMusic = true;
	public GameObject[] musicButtons = new GameObject[2];

	
	void Awake () {
		this.cameraMovement = GameObject.FindWithTag("MainCamera").GetComponent<cameraMovement>();
		levelMusicSource = GameObject.FindWithTag("levelMusicScript").GetComponent<levelMusicScript>();
		this.levelProgress = GameObject.FindWithTag("levelProgress").GetComponent<levelProgress>();
	}
	
	void Start () {
		foreach (GameObject Partyr in allPartyrs){
			doCheckPosition(Partyr);
		}
	}
	
	void OnEnable () {
		checkHappy();
		StartCoroutine(activateMusic());
	}

	// ////////////////////////////////////////////////////////////
	// /// PARTYR FUNCTIONS
	// ///////////////////////////////////////////////////////////
	public void checkPartyrs(){
		Debug.Log("checking unlocks");
		// Covers indices 0 to 30 of both partyrsUnlocked and allPartyrs.
		for (int i = 0; i < 31; i ++){
			if (this.levelProgress.partyrsUnlocked[i] == 1){
				allPartyrs[i].gameObject.SetActive(true);
			} else if (this.levelProgress.partyrsUnlocked[i] == 0 && (i != 24 && i != 25 && i != 4)){
				allPartyrs[i].gameObject.SetActive(false);
			}
		}
		
		// Runs after activation so that newly unlocked partyrs are included, because checkHappy
		// skips inactive objects.
		checkHappy();
	}
	
	public void doCheckPosition(GameObject PartyrObj) {
		PartyrObj.GetComponent<PartyrMovement>().setPosition();
	}
	
	public void minusMove () {
	}
	
	public void checkHappy () {
		foreach (GameObject Partyr in allPartyrs){
			if (Partyr.activeSelf) {
				Partyr.GetComponent<Partyr>().checkHappy();
			}
		}
	}
	
	// ////////////////////////////////////////////////////////////
	// // MUSIC FUNCTIONS
	// ///////////////////////////////////////////////////////////
	
	public IEnumerator activateMusic() {
		// The buttons are copied into the music script's two slots only after a 0.1-second wait,
		// and then the main-menu music starts.
		yield return new WaitForSeconds(0.1f);
		levelMusicSource.musicButtons[0] = musicButtons[0];
		levelMusicSource.musicButtons[1] = musicButtons[1];
		levelMusicSource.levelStartOnMainMenu();
	}
	
	public void activateLevelMusic(float time, float delay) {
		levelMusicSource.gameObject.GetComponent<levelMusicScript>().enableMusic(time, delay);
	}
	
	/// <summary>
	/// disableMusic is a coroutine, so it is started here, while enableMusic above is a plain call.
	/// </summary>
	public void disableLevelMusic (float time, float delay) {
		StartCoroutine (levelMusicSource.gameObject.GetComponent<levelMusicScript>().disableMusic(time, delay));
	}
}
