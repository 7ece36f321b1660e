/*
 * Button handlers that forward hover and select sounds to the SFXManager and activate the curtain
 * canvas so SceneTransitions can close it to leave or start a scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUISounds : MonoBehaviour {

	GameObject SFXManager;
	GameObject curtains;

	// Use this for initialization
	void Start () 
	{
		curtains = GameObject.FindGameObjectWithTag("curtainCanvas");
		SFXManager = GameObject.FindGameObjectWithTag("sfx");
	}

	public void PlayHover()
	{
		SFXManager.GetComponent<SFXManager>().PlayHover();
	}


	public void PlaySelect()
	{
		SFXManager.GetComponent<SFXManager>().PlaySelect();
	}


	public void ReturnToMenu()
	{
		curtains.SetActive(true);

        string sceneName = Application.loadedLevelName;

        // Drops the last character, so a scene such as "Arcade2" matches and passes 4; other
        // scenes pass 1.
        if (sceneName.Substring(0, sceneName.Length - 1) == "Arcade")
        {
            curtains.GetComponent<SceneTransitions>().StartCloseCurtains(4);
        }
        else
        {
            curtains.GetComponent<SceneTransitions>().StartCloseCurtains(1);
        }
	}


	public void PlayGame()
	{
		curtains.SetActive(true);
		curtains.GetComponent<SceneTransitions>().StartCloseCurtains(2);
	}
}
