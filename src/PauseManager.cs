/*
 * Pauses play by setting Time.timeScale to 0 and resumes it after a three-second countdown.
 * PauseGame freezes time, shows the panel and tells Hats that jumping is on; UnPauseGame starts a
 * single countdown coroutine that undoes each of these. A system pause of the application calls
 * PauseGame too.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PauseManager : MonoBehaviour
{
	public GameObject pausePanel;
    public Text unpauseCountDown;
	GameObject GameManager;
    public GameObject pauseImage;

    Button pauseButton;

    Hats Hats;
	/// <summary>
	/// Keeps a second press of UnPauseGame during the count from starting another countdown.
	/// </summary>
	bool unpausing = false;

	AudioSource audioCountDown;

	void Start ()
	{
		GameManager = GameObject.FindGameObjectWithTag ("GameManager");
		Hats = GameManager.GetComponent<Hats> ();
		pauseButton = gameObject.GetComponent<Button> ();
		audioCountDown = gameObject.GetComponent<AudioSource>();
		audioCountDown.volume = PlayerPrefs.GetFloat ("sfxVolume");
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus) {
			PauseGame ();
		}
	}
	public void PauseGame()
	{
		Hats.SetIsJumping (true);
		pauseButton.interactable = false;
		pausePanel.SetActive (true);
		Time.timeScale = 0f;
	}

	public void UnPauseGame()
	{
		if (!unpausing) {
			unpausing = true;
			StartCoroutine (UnpauseCountDown());
		}
	}

	/// <summary>
	/// Time.timeScale is 0 here, so timing uses realtimeSinceStartup and yields per frame instead
	/// of using WaitForSeconds. The text shows 3, then 2 after 1 s and 1 after 2 s, with a beep on
	/// each change; play resumes at 3 s.
	/// </summary>
	IEnumerator UnpauseCountDown()
    {
		float countDown = 3f;
		float startTime = Time.realtimeSinceStartup;
        pauseImage.SetActive(false);
        unpauseCountDown.text = "3";
		audioCountDown.Play();
		while(Time.realtimeSinceStartup < startTime + countDown)
        {
			if(Time.realtimeSinceStartup > startTime + 2f)
            {
                if (unpauseCountDown.text != "1")
                {
                    unpauseCountDown.text = "1";
                    audioCountDown.Play();
                }
            }
            else if(Time.realtimeSinceStartup > startTime + 1f && unpauseCountDown.text != "2")
            {
                unpauseCountDown.text = "2";
                audioCountDown.Play();
            }
			yield return null;
		}
		GameManager.GetComponent<GUISounds> ().PlaySelect ();
		Time.timeScale = 1f;
		Hats.SetIsJumping (false);
		pausePanel.SetActive (false);
		pauseButton.interactable = true;
		pauseImage.SetActive(true);
		unpauseCountDown.text = string.Empty;
		unpausing = false;
	}
}
