/*
 * Drives the menu and game-over screens. It starts scene changes through the SceneTransitions
 * component on the curtain canvas, charges arcade entry against the coin total via CoinGUI, and
 * fills the replay panel with scores and buttons. ShowReplayMenu is the game-over entry point: it
 * starts LowerMenu, which sets menuLowered when the panel stops, and together with gameOver that
 * lets Update start a replay from the keyboard or stick. The tutorial runs PlayTutorial, StepTwo,
 * StepThree, StepFour and EndTutorial in that order, and StepFour destroys objects the earlier
 * steps use. Coins, high scores, frame rate and one-time flags persist through PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class MenuManager : MonoBehaviour
{
	GameObject GameManager;
	GameObject sheep;
	public GameObject menuDisplay,bonusPanel;
	public Text yourScore,bestScore,coinsEarned;
	public GameObject scorePanel;
	public Button rollSlots,rollAd;
	public GameObject shortCutTxt,superiority,hats,tutorial,tutorialImage,dottedLine,goodBadPanel,closeGoodBadPanel,tutorialTextPanel,leftArrow,rightArrow,arcadeCost,pauseButton;
	public Text tutorialText;
	/// <summary>
	/// Counts tutorial progress: StepTwo, StepThree and StepFour each add one, and EndTutorial sets
	/// it to -1 once the tutorial is over.
	/// </summary>
	public int tutorialStep = 0;
	GameObject curtains;
	/// <summary>
	/// ShowReplayMenu sets gameOver and LowerMenu sets menuLowered when the panel stops moving;
	/// Update needs both before a key replays, and it clears menuLowered so a held key replays only
	/// once.
	/// </summary>
	bool gameOver = false,menuLowered = false;
    GameObject coinCanvas;
    CoinGUI CoinGUI;
	bool isPaused = false;
	/// <summary>
	/// started blocks a second app-opening coroutine for one second; isPaused mirrors the last
	/// OnApplicationPause call and is read by those coroutines.
	/// </summary>
	bool started = false;
	
	/// <summary>
	/// Finds shared objects by tag, so they must be tagged in the scene before any other method
	/// here uses them. Every start writes the current year, month, day and hour to PlayerPrefs. A
	/// saved frame rate from FindTargetFrameRate takes precedence over the default of 60.
	/// </summary>
	void Start ()
    {
		curtains = GameObject.FindGameObjectWithTag ("curtainCanvas");
		GameManager = GameObject.FindGameObjectWithTag ("GameManager");
		sheep = GameObject.FindGameObjectWithTag ("sheep");
		PlayerPrefs.SetInt ("currentYear", DateTime.Now.Year);
		PlayerPrefs.SetInt ("currentMonth", DateTime.Now.Month);
		PlayerPrefs.SetInt ("currentDay", DateTime.Now.Day);
		PlayerPrefs.SetInt ("currentHour", DateTime.Now.Hour);
		if (PlayerPrefs.HasKey ("FrameRate"))
        {
			SetFrameRate ();
		}
        else
        {
			Application.targetFrameRate = 60;
		}
        coinCanvas = GameObject.FindGameObjectWithTag("coinCanvas");
        CoinGUI = coinCanvas.GetComponent<CoinGUI>();
	}

	void Update ()
    {
		// Replay by keyboard or stick works only once the replay menu has finished lowering, and
		// only once, or at any time in the Menu scene. Pushing the stick down to -0.25 or further
		// counts as a press.
		if ((gameOver && menuLowered) || Application.loadedLevelName == "Menu")
        {
			if (Input.GetKeyDown ("down") || Input.GetKeyDown ("space") || Input.GetKeyDown ("s") || Input.GetAxis ("Vertical") <= -0.25)
            {
				menuLowered = false;
				PlayGame ();
			}
		}
	}

	/// <summary>
	/// Averages 1/deltaTime over 20 frames and buckets the result: 50 or more saves 60, below 28
	/// saves 20, and anything else saves 30. For example, an average of 45 fps saves 30. The value
	/// is stored before it is applied, so later runs reuse it through Start.
	/// </summary>
	IEnumerator FindTargetFrameRate()
    {
		int frameCount = 0;
		float totalFrameRate = 0;
		while (frameCount < 20) {
			yield return new WaitForEndOfFrame ();
			totalFrameRate += 1f/Time.deltaTime;
			frameCount++;
		}
		float currentFrameRate = totalFrameRate/frameCount;
		if (currentFrameRate >= 50f) {
			PlayerPrefs.SetInt ("FrameRate", 60);
		} else if (currentFrameRate < 28f) {
			PlayerPrefs.SetInt ("FrameRate", 20);
		} else {
			PlayerPrefs.SetInt ("FrameRate", 30);
		}
		SetFrameRate ();
	}

	void SetFrameRate()
    {
		Application.targetFrameRate = PlayerPrefs.GetInt ("FrameRate");
	}

	/// <summary>
	/// Arcade0 and Arcade2 charge 20 coins and Arcade1 charges 10. Every other scene passes 2 to
	/// the curtains without charge, but only once the total has reached 20.
	/// </summary>
	public void PlayGame()
    {
		curtains.SetActive(true);
        // With fewer than 20 coins, Arcade1 can still be entered at its lower price of 10.
        if (PlayerPrefs.GetInt("totalCoins") >= 20)
        {
            if (Application.loadedLevelName == "Arcade0")
            {
                CoinGUI.PlusCoins(-20);
                curtains.GetComponent<SceneTransitions>().StartCloseCurtains(7);
            }
            else if (Application.loadedLevelName == "Arcade1")
            {
                CoinGUI.PlusCoins(-10);
                curtains.GetComponent<SceneTransitions>().StartCloseCurtains(8);
            }
            else if (Application.loadedLevelName == "Arcade2")
            {
                CoinGUI.PlusCoins(-20);
                curtains.GetComponent<SceneTransitions>().StartCloseCurtains(9);
            }
            else
            {
                curtains.GetComponent<SceneTransitions>().StartCloseCurtains(2);
            }
        }
        else
        {
            if(PlayerPrefs.GetInt("totalCoins") >= 10 && Application.loadedLevelName == "Arcade1")
            {
                CoinGUI.PlusCoins(-10);
                curtains.GetComponent<SceneTransitions>().StartCloseCurtains(8);
            }
            curtains.GetComponent<SceneTransitions>().StartCloseCurtains(2);
        }
	}

	public void ViewStats()
    {
		Application.LoadLevel ("Stats");
	}

	public void OptionsMenu()
    {
		curtains.SetActive(true);
		curtains.GetComponent<SceneTransitions> ().StartCloseCurtains (5);
	}
    
	public void ExitGame(){
		Application.Quit ();
	}

	public void GotoMyHaberdashery()
    {
		PlayerPrefs.SetInt ("newHat", 0);
		curtains.SetActive (true);
		curtains.GetComponent<SceneTransitions> ().StartCloseCurtains (3);
	}

	public void GotoMyArcade()
    {
		PlayerPrefs.SetInt ("newArcade", 0);
		curtains.SetActive (true);
		curtains.GetComponent<SceneTransitions> ().StartCloseCurtains (4);
	}

	public void RollSlot()
    {
		// Disabled and straightened before the transition so it can't be pressed twice while the
		// curtains close. Rotation goes back to 0 because Wobble may have left the button tilted.
		rollSlots.interactable = false;
		rollSlots.GetComponent<Wobble> ().enabled = false;
		rollSlots.transform.eulerAngles = new Vector3 (0, 0, 0);
		curtains.SetActive(true);
		curtains.GetComponent<SceneTransitions> ().StartCloseCurtains (6);
	}
	/// <summary>
	/// The button is disabled first, so the 50-coin reward can be claimed only once per replay
	/// screen. Afterwards, slots unlock when the total is 100 or more, as on the replay screen.
	/// </summary>
	public void RollAd()
    {
		rollAd.interactable = false;
		rollAd.GetComponent<Wobble> ().enabled = false;
		rollAd.transform.eulerAngles = new Vector3 (0, 0, 0);
        CoinGUI.PlusCoins(50);
        if (Application.loadedLevelName != "Game")
        {
            ShowArcadeCost();
        }
        // Covers the case where the 50-coin reward just lifted the total past 100, e.g. 60 before
        // the reward becomes 110.
        if (PlayerPrefs.GetInt("totalCoins") >= 100 && !rollSlots.IsInteractable())
        {
            rollSlots.interactable = true;
            rollSlots.transform.eulerAngles = new Vector3(0, 0, 3);
            rollSlots.GetComponent<Wobble>().enabled = true;
        }
	}

	/// <summary>
	/// Game-over entry point, given the round's score and coins earned. The score panel is filled
	/// at once while the menu starts lowering after a delay. The pause button is hidden so the game
	/// can't be paused over the results.
	/// </summary>
	public void ShowReplayMenu(int score, int numCoinsEarned)
    {
		pauseButton.SetActive (false);
		StartCoroutine(LowerMenu());
		scorePanel.SetActive (true);
		string holdHighScoreName;
		// The Game scene keeps its record under highScore; any other scene uses hs plus its name,
		// e.g. hsArcade1, so each arcade has its own best.
		if (Application.loadedLevelName == "Game")
        {
			holdHighScoreName = "highScore";
		} 
        else
        {
			holdHighScoreName = "hs" + Application.loadedLevelName;
		}
		// A missing key reads as 0, so any positive first score counts as a new high score. In
		// that case the score line shows only the number.
		if (score > PlayerPrefs.GetInt (holdHighScoreName)) {
			PlayerPrefs.SetInt (holdHighScoreName, score);
			bestScore.text = "New High Score!";
			yourScore.text = PlayerPrefs.GetInt (holdHighScoreName).ToString();
		} else {
			bestScore.text = "Best: " + PlayerPrefs.GetInt (holdHighScoreName);
			yourScore.text = "Score: " + score.ToString();
		}
		coinsEarned.text = "Coins +" + numCoinsEarned.ToString();
		gameOver = true;
		
		// Slots unlock at 100 coins; below that, the button keeps whatever state it already had.
		if (PlayerPrefs.GetInt ("totalCoins") >= 100)
        {
			rollSlots.interactable = true;
			rollSlots.transform.eulerAngles = new Vector3 (0, 0, 3);
			rollSlots.GetComponent<Wobble> ().enabled = true;
		}
        if (Application.loadedLevelName != "Game")
        {
            ShowArcadeCost();
        }
			// The reward button is re-armed on every game over, so RollAd can pay once per replay
			// screen.
			rollAd.interactable = true;
			rollAd.transform.eulerAngles = new Vector3 (0, 0, 3);
			rollAd.GetComponent<Wobble> ().enabled = true;
		
		// The shortcut hint appears only off mobile, where the keyboard replay in Update applies.
		if (!Application.isMobilePlatform) {
			shortCutTxt.SetActive (true);
		}
	}

	/// <summary>
	/// Waits 0.75 s, plays the drop sound at the saved effects volume, then slides the panel down
	/// 25 units per step until its y is 25 or below. Steps per frame scale with the target rate so
	/// the speed stays near 1500 units per second: 3 steps (75 units) per frame at 20 fps, 2 steps
	/// (50) at 30, and 1 step (25) at 60.
	/// </summary>
	IEnumerator LowerMenu()
    {
		yield return new WaitForSeconds (0.75f);
		curtains.SetActive(true);
		menuDisplay.SetActive (true);
		menuDisplay.GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("sfxVolume");
		menuDisplay.GetComponent<AudioSource> ().Play ();
		Vector3 newDisplayPos = menuDisplay.GetComponent<RectTransform>().transform.localPosition;
		int counter = 0;
		while (menuDisplay.GetComponent<RectTransform>().transform.localPosition.y > 25f)
        {
			counter++;
			newDisplayPos.y = newDisplayPos.y - 25f;
			menuDisplay.GetComponent<RectTransform>().transform.localPosition = newDisplayPos;
			if(Application.targetFrameRate == 20)
            {
				if (counter % 3 == 0) {
					yield return null;
				}
			}
			else if(Application.targetFrameRate == 30)
            {
				if (counter % 2 == 0)
                {
					yield return null;
				}
			}
            else
            {
				yield return null;
			}
		}
		// Only from here can Update accept a replay key.
		menuLowered = true;
	}
	/// <summary>
	/// Pays 50 coins only while haberdasheryFB is 0 or less, then increments it so later presses
	/// pay nothing. The page opens by platform: browser script in the web players, the app
	/// coroutine on iPhone, and OpenURL elsewhere.
	/// </summary>
	public void LikeUsOnFaceBook()
    {
		if (PlayerPrefs.GetInt ("haberdasheryFB") <= 0)
        {
            CoinGUI.PlusCoins(50);
			PlayerPrefs.SetInt ("haberdasheryFB", PlayerPrefs.GetInt ("haberdasheryFB") + 1);
		}
		if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer) {
			Application.ExternalEval("window.open('https://FaceBook.com/ExampleGamePage','Haberdashery')");
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				StartCoroutine (OpenFaceBookApp ());
		} else {
			Application.OpenURL ("https://FaceBook.com/ExampleGamePage");
		}
	}

	/// <summary>
	/// Same reward and opening rules as LikeUsOnFaceBook, keyed on haberdasheryTwitter.
	/// </summary>
	public void FollowUsOnTwitter()
    {
		if (PlayerPrefs.GetInt ("haberdasheryTwitter") <= 0)
        {
            CoinGUI.PlusCoins(50);
			PlayerPrefs.SetInt ("haberdasheryTwitter", PlayerPrefs.GetInt ("haberdasheryTwitter") + 1);
		}
		if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer) {
			Application.ExternalEval("window.open('https://twitter.com/ExampleGameAccount','Haberdashery')");
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			StartCoroutine (OpenTwitterApp ());
		} else {
			Application.OpenURL ("https://twitter.com/ExampleGameAccount");
		}
	}

	/// <summary>
	/// Tries the app link first. If OnApplicationPause has already reported a pause, the flag is
	/// cleared and the web page is not opened; otherwise the web address opens as well. started
	/// ignores repeat taps for one second.
	/// </summary>
	IEnumerator OpenFaceBookApp()
    {
		if (!started) {
			started = true;
			Application.OpenURL("fb://profile/000000000000000");
			if(isPaused)
            {
				isPaused = false;
			}
            else
            {
				Application.OpenURL("https://FaceBook.com/ExampleGamePage");
			}
			yield return new WaitForSeconds(1f);
			started = false;
		}
	}
	/// <summary>
	/// Mirrors OpenFaceBookApp for the other app and its web address, sharing the same started and
	/// isPaused flags.
	/// </summary>
	IEnumerator OpenTwitterApp()
    {
		if (!started)
        {
			started = true;
			Application.OpenURL("twitter:///user?screen_name=examplegameaccount");
			if(isPaused)
            {
				isPaused = false;
			}
            else
            {
				Application.OpenURL("https://twitter.com/ExampleGameAccount");
			}
			yield return new WaitForSeconds(1f);
			started = false;
		}
	}
	void OnApplicationPause(bool pauseStatus)
    {
		isPaused = pauseStatus;
	}

	/// <summary>
	/// First tutorial step: hides the score and hat displays, then shows the touch images on mobile
	/// or the arrow-key text elsewhere.
	/// </summary>
	public void PlayTutorial()
    {
		superiority.SetActive (false);
		hats.SetActive (false);
        if (Application.isMobilePlatform)
        {
            tutorialImage.SetActive(true);
            dottedLine.SetActive(true);
        }
        else
        {
            tutorial.SetActive(true);
            tutorialText.text = "Left Arrow to Turn Left!";
        }
		leftArrow.SetActive (true);
        tutorialTextPanel.SetActive(true);
	}

	public void StepTwo()
    {
		leftArrow.SetActive (false);
        if(Application.isMobilePlatform)
        {
            tutorialText.text = "Touch Right Side to Turn Right!";
        }
        else
        {
            tutorialText.text = "Right Arrow to Turn Right!";
        }
		rightArrow.SetActive (true);
		tutorialStep++;
	}

	/// <summary>
	/// Both arrows get the same 93-degree angle and the same starting swing side, so they wobble in
	/// step. The first time this step runs, tracked by firstRun, the frame rate is measured and
	/// saved.
	/// </summary>
	public void StepThree()
    {
		leftArrow.SetActive (true);
		Vector3 holdAngle = new Vector3 (0, 0, 93);
		leftArrow.GetComponent<Wobble>().SetIsLeft(false);
		rightArrow.GetComponent<Wobble>().SetIsLeft(false);
		leftArrow.transform.eulerAngles = holdAngle;
		rightArrow.transform.eulerAngles = holdAngle;
        if(Application.isMobilePlatform)
        {
            tutorialText.text = "Touch Both Sides to Jump!";
        }
        else
        {
            tutorialText.text = "Up Arrow to Jump!";
        }
		if (PlayerPrefs.GetInt("firstRun") <= 0)
        {
            StartCoroutine(FindTargetFrameRate());
            PlayerPrefs.SetInt("firstRun", 1);
		}
		tutorialStep++;
	}

	/// <summary>
	/// Destroys the arrow and image objects, so the earlier steps can't be run again after this
	/// one.
	/// </summary>
	public void StepFour()
    {
		Destroy (leftArrow);
		Destroy (rightArrow);
		Destroy (tutorial);
		Destroy (tutorialImage);
		Destroy (dottedLine);
		goodBadPanel.SetActive (true);		
		tutorialStep++;
		tutorialText.text = "Collect & Avoid!!!";
		StartCoroutine (CloseTutorial ());
	}

	/// <summary>
	/// Sets the sheep's distance back to 0, restores the hidden displays and tells GenerateObjects
	/// the tutorial is over. Saving Tutorial as 1 keeps CloseTutorial from ending it a second time.
	/// </summary>
	public void EndTutorial()
    {
		sheep.GetComponent<Sheep> ().SetDistanceTraveled (0f);
		superiority.SetActive (true);
		hats.SetActive (true);
		Destroy (goodBadPanel);
		Destroy (closeGoodBadPanel);
		Destroy (tutorialTextPanel);
		tutorialStep = -1;
		GameManager.GetComponent<GenerateObjects> ().EndTutorial ();
		PlayerPrefs.SetInt ("Tutorial", 1);
	}

	/// <summary>
	/// Shows the close button after 2 s. If EndTutorial hasn't saved Tutorial as 1 within the next
	/// 15 s, it ends the tutorial itself.
	/// </summary>
	IEnumerator CloseTutorial()
    {
		yield return new WaitForSeconds (2f);
		closeGoodBadPanel.SetActive (true);
		yield return new WaitForSeconds (15f);
		if (PlayerPrefs.GetInt ("Tutorial") == 0) {
			EndTutorial ();
		}
	}

    /// <summary>
    /// Uses the same thresholds as PlayGame: 20 coins in any scene, or 10 in Arcade1.
    /// </summary>
    void ShowArcadeCost()
    {
        if (PlayerPrefs.GetInt("totalCoins") >= 20)
        {
            arcadeCost.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("totalCoins") >= 10 && Application.loadedLevelName == "Arcade1")
        {
            arcadeCost.SetActive(true);
        }
    }
}
