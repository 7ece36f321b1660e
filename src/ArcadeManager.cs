/*
 * Unlocks arcade modes from owned hats at scene start. Hats 11, 18 and 20 unlock arcades 0, 1 and
 * 2. Once any mode is unlocked, it enables the arcade button and hides this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArcadeManager : MonoBehaviour {
	
	public Button arcadeButton;
	
	void Start () {
		CheckArcadesUnlocked();
		if(PlayerPrefs.GetInt("arcadeModesUnlocked") > 0){
			arcadeButton.interactable = true;
			gameObject.SetActive(false);
		}
	}
	
	void CheckArcadesUnlocked()
	{
		// Unlocks are granted only with at least 20 coins or when a mode is already unlocked.
		if(PlayerPrefs.GetInt("totalCoins") >= 20 || 
			PlayerPrefs.GetInt("arcadeModesUnlocked") > 0)
		{	
			// The <=0 flag check keeps newArcade and the counter from being raised again for an
			// arcade already unlocked.
			if(PlayerPrefs.GetInt("isHatUnlocked11")>=1 && PlayerPrefs.GetInt("isArcadeUnlocked0")<=0)
			{
				PlayerPrefs.SetInt("isArcadeUnlocked0",1);
				PlayerPrefs.SetInt("newArcade",1);
				PlayerPrefs.SetInt("arcadeModesUnlocked", PlayerPrefs.GetInt("arcadeModesUnlocked")+1);
			}
			if(PlayerPrefs.GetInt("isHatUnlocked18")>=1 && PlayerPrefs.GetInt("isArcadeUnlocked1")<=0)
			{
				PlayerPrefs.SetInt("isArcadeUnlocked1",1);
				PlayerPrefs.SetInt("newArcade",1);
				PlayerPrefs.SetInt("arcadeModesUnlocked",PlayerPrefs.GetInt("arcadeModesUnlocked")+1);
			}
			if(PlayerPrefs.GetInt("isHatUnlocked20")>=1 && PlayerPrefs.GetInt("isArcadeUnlocked2")<=0)
			{
				PlayerPrefs.SetInt("isArcadeUnlocked2",1);
				PlayerPrefs.SetInt("newArcade",1);
				PlayerPrefs.SetInt("arcadeModesUnlocked",PlayerPrefs.GetInt("arcadeModesUnlocked")+1);
			}
		}
	}
}
