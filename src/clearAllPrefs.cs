/*
 * Clicking this object clears or unlocks saved progress, depending on its two flags. It then
 * reloads level and Partyr states from PlayerPrefs and refreshes the menu.
 */
using UnityEngine;

public class clearAllPrefs : MonoBehaviour {
	
	public bool clear = false;
	public bool unlock = false;

	void OnMouseDown () {
		
		
		levelProgress levelP = GameObject.FindWithTag("levelProgress").GetComponent<levelProgress>();
		
		
		// Clear runs before unlock, so with both flags set the end state is all unlocked.
		if (clear) {
			levelP.ClearProgress();
			// reset Goals
			for (int i=0; i<31; i++) {
				PlayerPrefs.SetInt("Partyr"+i, 0);
			}
			
		}
		
		if (unlock) {
			// unlock all levels and partyrs
			for(int i=3; i < levelP.levelUnlocked.Length;i++) {
				PlayerPrefs.SetInt("level"+i, 1);
			}
			
			for(int i=0; i < 31; i++) {
				PlayerPrefs.SetInt("Partyr"+i, 1);
				levelP.partyrsUnlocked[i] = PlayerPrefs.GetInt("Partyr"+i);
			}			
		}
		
		
		// load
		for(int i=3; i < levelP.levelUnlocked.Length;i++) {
			levelP.levelUnlocked[i] = PlayerPrefs.GetInt("level"+i);
			levelP.CheckLevels(i);
		}
		for(int i=0; i < 31; i++) {
			levelP.partyrsUnlocked[i] = PlayerPrefs.GetInt("Partyr"+i);
		}
		
		
		mainMenuConfig configM = GameObject.FindWithTag("levelMenuConfig").GetComponent<mainMenuConfig>();
		configM.checkPartyrs();
	}
}
