/*
 * Runs the slot machine scene. It rolls automatically after 3 s unless it is clicked first. A roll
 * costs 100 coins unless the daily-roll flag is set. The outcome is drawn once at the start of the
 * roll and sent to the Animator as an integer. After the click sounds, the same outcome is applied
 * as a hat unlock, a shower of coins or a loss, and then the result panel drops. Once the panel
 * has landed, a click with more than 100 coins reloads this scene through the curtains for another
 * roll.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SlotMachine : MonoBehaviour {

	public AudioSource[] sounds;
	public GameObject coin;

	public GameObject displayStuff;
	public GameObject displayPanel;
	public GameObject buyCoinsPanel;
	public Button reRollSlots;

	public Text prizeText;

	public GameObject newHatImage;
	public Sprite[] newHatCallouts;

	private bool isPulled = false;
	private bool rollAgain = false;

	private GameObject curtains;

	public GameObject coinSpawn;
	private GameObject coinCanvas;
	private CoinGUI CoinGUI;
	private int bonusCoins;

	void Start () {
		curtains = GameObject.FindGameObjectWithTag ("curtainCanvas");
		coinCanvas = GameObject.FindGameObjectWithTag ("coinCanvas");
		CoinGUI = coinCanvas.GetComponent<CoinGUI> ();

		// The code expects at least four sources: 0 plays at the start, 1 clicks, 2 drops the
		// panel, and 3 marks a new hat.
		sounds = GetComponents<AudioSource> ();
		sounds [0].volume = PlayerPrefs.GetFloat ("sfxVolume");
		sounds [1].volume = PlayerPrefs.GetFloat ("sfxVolume");
		sounds [2].volume = PlayerPrefs.GetFloat ("sfxVolume");
		sounds [3].volume = PlayerPrefs.GetFloat ("sfxVolume");

		StartCoroutine (Pull ());
	}

	IEnumerator Pull () {
		yield return new WaitForSeconds (3f);
		if (!isPulled) {
			Roll ();
		}
	}

	void OnMouseDown () {
		if (!isPulled) {
			Roll ();
		} else if (rollAgain) {
			// More than 100 coins are needed, which covers the 100-coin cost of the next roll.
			if (PlayerPrefs.GetInt ("totalCoins") > 100) {
				RollAgain ();
			}
		}
	}

	public void RollAgain () {
		curtains.SetActive (true);
		// Code 6 is the SlotMachine scene in SceneTransitions.Load, so a re-roll reloads this
		// scene.
		curtains.GetComponent<SceneTransitions> ().StartCloseCurtains (6);
	}

	void Roll () {
		isPulled = true;

		// The free daily roll is used up here; otherwise 100 coins are charged.
		if (PlayerPrefs.GetInt ("isDailyRoll") == 1) {
			PlayerPrefs.SetInt ("isDailyRoll", 0);
		} else {
			CoinGUI.PlusCoins (-100);
		}
			
		StartCoroutine (SlotClicks ());
	}

	IEnumerator SlotClicks () {
		// Random.Range with ints excludes the maximum, so the roll is 1 to 100.
		int roll = Random.Range (1, 101);

		//small chance of hat
		int hatChance = 5;

		int manyCoins = 15;
		int someCoins = 50;

		//big chance of new hat on one of the early rolls
		if (PlayerPrefs.GetInt ("numSlotRolls") == Random.Range (3, 7)) {
			hatChance = 75;
		} 

		//if you've never rolled before or you have none of these yet
		if (PlayerPrefs.GetInt ("numSlotRolls") <= 0 && PlayerPrefs.GetInt ("isHatUnlocked11") <= 0) {
			gameObject.GetComponent<Animator> ().SetInteger ("roll", 5);
		} else if (roll <= hatChance && PlayerPrefs.GetInt ("totalHatsUnlocked") < 19) {
			gameObject.GetComponent<Animator> ().SetInteger ("roll", 5);
		} else if (roll <= manyCoins) {
			gameObject.GetComponent<Animator> ().SetInteger ("roll", 6);
		} else if (roll <= someCoins) {
			gameObject.GetComponent<Animator> ().SetInteger ("roll", 7);
		} else {
			// A losing roll shows one of the faces 1–4.
			gameObject.GetComponent<Animator> ().SetInteger ("roll", Random.Range (1, 5));
		}

		yield return new WaitForSeconds (0.4f);

		sounds [0].Play ();

		yield return new WaitForSeconds (0.12f);
		sounds [1].Play ();

		yield return new WaitForSeconds (0.12f);
		sounds [1].Play ();

		yield return new WaitForSeconds (0.12f);
		sounds [1].Play ();

		yield return new WaitForSeconds (0.12f);

		//if you've never rolled before or you have none of these yet
		if (PlayerPrefs.GetInt ("numSlotRolls") <= 0 && PlayerPrefs.GetInt ("isHatUnlocked11") <= 0) {
			NewHat (11);
			ShowDisplay ();
		} else if (roll <= hatChance && PlayerPrefs.GetInt ("totalHatsUnlocked") < 19) {
			
			// A random hat from 6 to 26. If it is already unlocked, the first locked hat in that
			// range is taken instead; if none is locked, the random pick stands.
			int newHatNum = Random.Range(6, 27);

			if (PlayerPrefs.GetInt ("isHatUnlocked" + newHatNum.ToString ()) >= 1) {
				for (int i = 6; i < 27; i++) {
					if (PlayerPrefs.GetInt ("isHatUnlocked" + i.ToString()) <= 0) {
						newHatNum = i;
						break;
					}
				}
			}

			NewHat (newHatNum);
			ShowDisplay ();
		} else if (roll <= manyCoins) {
			MoreCoins ();
		} else if (roll <= someCoins) {
			SomeCoins ();
		} else {
			Lose ();
			ShowDisplay ();
		}
			
		// The count is raised only after the outcome, so the first-roll checks above see 0.
		PlayerPrefs.SetInt ("numSlotRolls", (PlayerPrefs.GetInt ("numSlotRolls") + 1));
	}

	void Lose () {
		// The message depends on whether another paid roll can be afforded.
		if (PlayerPrefs.GetInt ("totalCoins") > 100) {
			prizeText.text = "Try Again!";
		} else {
			prizeText.text = "Try Later!";
		}
	}

	void SomeCoins () {
		// Gives 90–149 here, and MoreCoins gives 200–349.
		bonusCoins = Random.Range (90, 150);
		StartCoroutine (SpawnCoins (bonusCoins));
		prizeText.text = "+" + bonusCoins + " coins!";
	}

	void MoreCoins () {
		bonusCoins = Random.Range (200, 350);
		StartCoroutine (SpawnCoins (bonusCoins));
		prizeText.text = "+" + bonusCoins + " coins!";
	}

	void NewHat (int hatNum) {

		sounds [3].Play ();

		PlayerPrefs.SetInt ("isHatUnlocked" + hatNum.ToString(), 1);
		PlayerPrefs.SetInt ("totalHatsUnlocked", PlayerPrefs.GetInt ("totalHatsUnlocked") + 1);
		PlayerPrefs.SetInt ("newHat", 1);

		prizeText.text = "New Hat!";

		// The callouts array is indexed by hat number, so it needs an entry for each number that
		// can be unlocked, up to 26.
		newHatImage.GetComponent<Image> ().sprite = newHatCallouts [hatNum];
		newHatImage.SetActive (true);
	}




	public void Share () {
	}

	public void SwapBuyCoinsPanel () {
		// The machine's collider is disabled while the buy panel is open, so clicks on the panel
		// don't reach OnMouseDown.
		if (buyCoinsPanel.activeSelf) {
			buyCoinsPanel.SetActive (false);
			gameObject.GetComponent<Collider> ().enabled = true;
		} else {
			buyCoinsPanel.SetActive (true);
			gameObject.GetComponent<Collider> ().enabled = false;
		}
	}

	public void BuyFewCoins () {
		CoinGUI.PlusCoins (1000);
	}

	public void BuyAverageCoins () {
		CoinGUI.PlusCoins (2500);
	}

	public void BuyLotsCoins () {
		CoinGUI.PlusCoins (4000);
	}

	void ShowDisplay () {
		displayStuff.SetActive (true);
		if (PlayerPrefs.GetInt ("totalCoins") > 100) {
			reRollSlots.interactable = true;
		}
		StartCoroutine (DropPanel ());
	}

	IEnumerator SpawnCoins (int numCoins) {
		Vector3 spawnHolder = coinSpawn.transform.position;

		for (int i = 0; i < numCoins; i++) {
			// Even steps spawn a falling coin and odd steps add one coin directly. For example, 90
			// gives 45 spawned coins and 45 direct ones.
			if(i %2 == 0 ) {
				Instantiate (coin, new Vector3 (Random.Range (spawnHolder.x - 2f, spawnHolder.x + 2f), spawnHolder.y, spawnHolder.z), coin.transform.rotation);
			} else {
				PlayerPrefs.SetInt ("totalCoins", PlayerPrefs.GetInt ("totalCoins") + 1);
			}
			yield return new WaitForSeconds (0.015f);
		}

		// The panel is shown only after every coin step, about 0.015 s each, so 90 coins take
		// roughly 1.35 s.
		ShowDisplay ();
	}

	IEnumerator DropPanel () {

		sounds [2].Play ();

		Vector3 newDisplayPos = displayPanel.GetComponent<RectTransform> ().transform.localPosition;

		int counter = 0;

		// The panel moves down 25 units per step until y reaches 560, paced by the same frame-rate
		// rule as the curtains.
		while (displayPanel.GetComponent<RectTransform> ().transform.localPosition.y > 560f) {

			counter++;

			newDisplayPos.y -= 25f;
			displayPanel.GetComponent<RectTransform> ().transform.localPosition = newDisplayPos;

			if (Application.targetFrameRate == 20) {
				if (counter % 3 == 0) {
					yield return null;
				}
			} else if (Application.targetFrameRate == 30) {
				if (counter % 2 == 0) {
					yield return null;
				}
			} else {
				yield return null;
			}
		}

		// One more frame passes before re-rolls are allowed.
		yield return null;

		rollAgain = true;

	}

	/// <summary>
	/// Adds and configures a new AudioSource on this object and returns it.
	/// </summary>
	public AudioSource AddAudio (AudioClip clip, bool loop, bool playOnAwake, float vol) {
		AudioSource newAudio = gameObject.AddComponent<AudioSource>();
		newAudio.clip = clip;
		newAudio.loop = loop;
		newAudio.volume = vol;
		newAudio.playOnAwake = playOnAwake;
		return newAudio;
	}

}
