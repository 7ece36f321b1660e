/*
 * Controls the player sheep. At Start it looks up shared managers by tag, and from then on it
 * accumulates distance, runs jumps, reacts to triggers, revives and dies. Triggers are ignored
 * while the world's rotation speed is near zero. An enemy hit is resolved, in order, by a hat
 * ability, then by a revive, and otherwise by a death that is tallied in PlayerPrefs and passed to
 * CaptureScreen. Jump and Revive share the reviving flag, which cuts a jump short. Kill resets the
 * sheep, stops the world, saves stats, and then either clears the world or hands the sheep to the
 * dragon.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Sheep : MonoBehaviour {

	private GameObject GameManager;
	private GameObject SheepCenter;
	private GameObject SheepStart;
	private GameObject dragon;
	private GameObject SFXManager;
	private SFXManager sfxScript;
	private GameObject BGMManager;

	private Hats Hats;
	private StatTracker StatTracker;
	private Rotate Rotate;
	private GenerateObjects GenerateObjects;
	private MenuManager MenuManager;
	private BonusMessenger BonusMessenger;
	private PunchlineImage PunchlineImage;
	private CaptureScreen CaptureScreen;

	private GameObject up;
	private GameObject down;

	/// <summary>
	/// True for the duration of Revive; Jump checks it on every step and stops early.
	/// </summary>
	private bool reviving;
	/// <summary>
	/// Summed in Update, passed to StatTracker.SaveStats in Kill, and replaceable through
	/// SetDistanceTraveled.
	/// </summary>
	private float distanceTraveled = 0;
	private Vector3 lastPosition;
	private Vector3 startPos;

	private Button pauseButton;

	void Start () {

		startPos = transform.position;
		lastPosition = transform.position;

		//sounds
		SFXManager = GameObject.FindGameObjectWithTag ("sfx");
		sfxScript = SFXManager.GetComponent<SFXManager> ();
		BGMManager = GameObject.FindGameObjectWithTag ("bgm");
		BGMManager.GetComponent<BGMManager>().SetPitch(1f);
		// PlayerPrefs.GetFloat returns 0 for a missing key, so the sheep stays silent until a
		// volume has been saved.
		gameObject.GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("sfxVolume");

		// With the camera parented to the sheep it follows every move; Revive and Kill move it
		// under the world center.
		Camera.main.gameObject.transform.parent = gameObject.transform;

		GameManager = GameObject.FindGameObjectWithTag ("GameManager");
		SheepCenter = GameObject.FindGameObjectWithTag ("worldCenter");
		SheepStart = GameObject.FindGameObjectWithTag ("sheepStart");
		// The world center's own dragon child, shown and used as the sheep's new parent in Kill.
		dragon = SheepCenter.transform.FindChild ("Dragon").gameObject;

		Hats = GameManager.GetComponent<Hats> ();
		MenuManager = GameManager.GetComponent<MenuManager> ();
		BonusMessenger = GameManager.GetComponent<BonusMessenger> ();
		StatTracker = GameManager.GetComponent<StatTracker> ();
		PunchlineImage = GameManager.GetComponent<PunchlineImage> ();
		CaptureScreen = GameManager.GetComponent<CaptureScreen> ();
		GenerateObjects = GameManager.GetComponent<GenerateObjects> ();
		Rotate = SheepCenter.GetComponent<Rotate> ();

		pauseButton = MenuManager.pauseButton.GetComponent<Button> ();

		// Child markers of the sheep, which Jump moves to one step at a time.
		up = transform.FindChild ("JumpHeightRise").gameObject;
		down = transform.FindChild ("JumpHeightFall").gameObject;
	}

	void Update () {

		// Frame-to-frame distance is summed, so jumps and teleports also add to the total.
		distanceTraveled += Vector3.Distance (transform.position, lastPosition);
		lastPosition = transform.position;
	}

	public void StartJump () {
		// A jump starts only when none is in progress and the world is moving.
		if (!Hats.GetIsJumping () && Rotate.GetSpeed() > 0.01f) {

			sfxScript.PlayJump ();

			Hats.SetIsJumping (true);
			// Pause is disabled mid-jump and re-enabled when the jump ends.
			pauseButton.interactable = false;

			StartCoroutine (Jump ());
		}
	}

	void OnTriggerEnter (Collider check) {

		// Kill sets the speed to 0 and may destroy the world center, and Unity's == treats a
		// destroyed Rotate as null, so any contact after death is ignored.
		if (Rotate != null && Rotate.GetSpeed() > 0.01f) {
			string otherTag = check.gameObject.tag;

			if (otherTag == "enemy") {

				string otherName = check.gameObject.name;

				// The collider's parent, used for tree checks and removed whole by a revive.
				GameObject checkObj = check.gameObject.transform.parent.gameObject;

					// Hat abilities are tested first. Any other enemy then consumes a revive if
					// one is available, and only otherwise kills the sheep.
					if (otherName == "rock" && Hats.GetBreakRock()) {
						//break rock
						Instantiate (Hats.rockHit, transform.position, transform.rotation);
						sfxScript.PlayRockBreak ();
						StatTracker.IncrementRocksDestroyed ();
						BonusMessenger.PointBonus (50);
						Destroy (check.gameObject);

					} else if (checkObj.name == "tree" && Hats.GetBreakTree()) {
						//cut tree
						checkObj.transform.FindChild ("Leaves").GetComponent<Collider> ().enabled = false;
						checkObj.transform.FindChild ("Trunk").GetComponent<Collider> ().enabled = false;
						sfxScript.PlayTreeCut ();
						StatTracker.IncrementTreesDestroyed ();
						BonusMessenger.PointBonus (50);
						StartCoroutine (CutTree (check.gameObject.transform.parent.gameObject));

					} else if (otherName == "spikepitV2" && Hats.GetIsGimp ()) {
						//run through spikes
						sfxScript.PlaySpikePain ();
						Instantiate (Hats.efefText, transform.position, transform.rotation);
						StatTracker.IncrementSpikesRunOver ();
						BonusMessenger.PointBonus (50);

					} else if (otherName == "mine" && Hats.GetIsArmy ()) {
						//step on mine
						Instantiate (Hats.mineHit, transform.position, transform.rotation);
						sfxScript.PlayMineExplode ();
						StatTracker.IncrementMinesDefused ();
						BonusMessenger.PointBonus (50);
						Destroy (check.gameObject);

					} else if (Hats.GetRevive ()) {
						//REVIVE
						Destroy (checkObj);
						// Clearing the hat makes the revive single-use.
						Hats.SetHatNull ();
						StartCoroutine (Revive ());

					} else {

						//deaths!  you know the drill
						if (otherName == "rock") {
							// Death counters start from 0 for keys that are missing.
							PlayerPrefs.SetInt ("deathsByRocks", PlayerPrefs.GetInt ("deathsByRocks") + 1);
							sfxScript.PlayRockDeath ();
						} else if (checkObj.name == "tree") {
							PlayerPrefs.SetInt ("deathsByTrees", PlayerPrefs.GetInt ("deathsByTrees") + 1);
							sfxScript.PlayRockDeath ();
						} else if (otherName == "spikepitV2") {
							PlayerPrefs.SetInt ("deathsBySpikes", PlayerPrefs.GetInt ("deathsBySpikes") + 1);
							sfxScript.PlaySpikeDeath ();
						} else if (otherName == "fire") {
							PlayerPrefs.SetInt ("deathsByFire", PlayerPrefs.GetInt ("deathsByFire") + 1);
							sfxScript.PlayFireDeath ();
						} else if (otherName == "mine") {
							Instantiate (Hats.mineHit, transform.position, transform.rotation);
							PlayerPrefs.SetInt ("deathsByMines", PlayerPrefs.GetInt ("deathsByMines") + 1);
							sfxScript.PlayMineDeath ();
							Destroy (check.gameObject);
						} else if (otherName == "pillar") {
							PlayerPrefs.SetInt ("deathByPillars", PlayerPrefs.GetInt ("deathByPillars") + 1);
							sfxScript.PlayRockDeath ();
						}

						// Death is only recorded here; CaptureScreen calls Kill once the snapshot is
						// taken.
						CaptureScreen.TakeSnapShot (false);
					}

			} else if (otherTag == "hatBox") {
					//hatbox, more hats!
					if (StatTracker.GetNumHatsCollected () < 7) {
						// Each hat box adds 0.85 to the world speed while fewer than 7 hats have
						// been collected; after that boxes still give hats but no more speed.
						Rotate.SetSpeed (Rotate.GetSpeed () + 0.85f);
					}
					Hats.NewHat (check.gameObject);
			} else if (otherTag == "wizardHatBox") {

				//more hats
				GameObject parentWizardHatBox = check.gameObject.transform.parent.gameObject;
				// The hat number comes from the HatBoxWizard on the box's parent.
				Hats.CreateNewHat (check.gameObject, parentWizardHatBox.GetComponent<HatBoxWizard> ().GetHatNum ());

			} else if (otherTag == "coin") {
								
					//more coins
					IncreaseCoins ();
					Destroy (check.gameObject);
					
			} else if (otherTag == "miniSheep") {
					//you ate something super tasty!
					string otherName = check.gameObject.name;

					if (otherName == "miniSheep") {
						sfxScript.PlayNom ();
						Instantiate (Hats.nomNomText, transform.position, transform.rotation);

						BonusMessenger.PointBonus (75);

						StatTracker.IncrementSheepEaten ();
						//only in arcade 2 will there be fewer coins every time this number goes up
						if (Application.loadedLevelName == "Arcade2") {
							// Applied only when the loaded level is Arcade2.
							GenerateObjects.CoinSpawnMinus ();
						}

						Destroy (check.gameObject);


					} else if (otherName == "miniHookerSheep") {
						Instantiate (Hats.chaChingText, transform.position, transform.rotation);
						IncreaseCoins ();
						BonusMessenger.PointBonus (75);
						StatTracker.IncrementWhoresCollected ();
						Destroy (check.gameObject);
					}
			} else if (otherTag == "grail") {
					//epic coins and extra hat
					GrailFound ();
					Destroy (check.gameObject);
			}
		}
	}

	void GrailFound () {
		BonusMessenger.PointBonus (200);
		StatTracker.IncrementGrailsFound ();
		StartCoinWobble ();
	}

	void IncreaseCoins () {
		StatTracker.IncrementCoinsEarned ();
		StartCoinWobble ();	
	}

	void StartCoinWobble () {
		// Stopping by name first restarts the wobble from its beginning instead of running two
		// wobbles at once.
		if (PunchlineImage.GetCoinWobbling ()) {
			PunchlineImage.StopCoroutine ("WobbleCoin");
		}

		PunchlineImage.StartCoroutine ("WobbleCoin");
		sfxScript.PlayCoinPickUp ();
	}

	IEnumerator CutTree (GameObject tree) {
		// The tree's colliders are already disabled by the caller, so it can't be hit again during
		// its 1.1 s animation.
		tree.GetComponent<Animation>().Play ();

		//delay destroy
		yield return new WaitForSeconds (1.1f);
		Destroy (tree, 0);
	}

	IEnumerator Jump () {

		int jumpHeight = Hats.GetJumpHeight ();

		if (Hats.GetIsSpace ()) {
			//2, 4, 6, 8, 10
			PlayerPrefs.SetInt ("spaceJumps", PlayerPrefs.GetInt ("spaceJumps") + 1);
			// For example, a base height of 3 becomes 8.
			jumpHeight = (jumpHeight * 2) + 2;
		}

		// Each step at 20 fps yields when i % 3 == 0, which includes i = 0. A height of 4
		// therefore rises over two frames.
		for (int i = 0; i < jumpHeight; i++) {

			if (reviving) {
				break;
			}

			// The up marker is a child of the sheep, so moving to it also moves the marker, and
			// the sheep climbs by the marker's offset on every step.
			transform.position = up.transform.position;

			if (Application.targetFrameRate == 20) {
				if (i % 3 == 0) {
					yield return null;
				}
			} else if (Application.targetFrameRate == 30) {
				if (i % 2 == 0) {
					yield return null;
				}
			} else {
				yield return null;
			}
		}

		for (int i = 0; i < jumpHeight; i++) {

			if (reviving) {
				break;
			}

			transform.position = down.transform.position;

			if (Application.targetFrameRate == 20) {
				if (i % 3 == 0) {
					yield return null;
				}
			} else if (Application.targetFrameRate == 30) {
				if (i % 2 == 0) {
					yield return null;
				}
			} else {
				yield return null;
			}
		}

		// Local position is restored even when a revive broke the loops early.
		transform.localPosition = startPos;

		Hats.SetIsJumping (false);
		// Re-enabled here, at the end of the jump.
		pauseButton.interactable = true;
	}

	IEnumerator Revive () {

		PunchlineImage.HeHasRisen ();
		sfxScript.PlaySheepRevive ();

		reviving = true;

		// The speed is held here so the world pauses for the 1.69 s revive and then resumes at the
		// same speed.
		float holdSpeed = Rotate.GetSpeed();
		Rotate.SetSpeed (0);

		transform.position = SheepStart.transform.position;
		// Detaching the camera keeps it from tipping and jumping with the sheep.
		UnParentCamera ();

		// A 90° roll here plus the 270° roll later makes a full turn, back to the original
		// orientation.
		gameObject.transform.Rotate (0, 0, 90);

		yield return new WaitForSeconds (1.69f);

		PunchlineImage.StopRising ();

		gameObject.transform.Rotate (0, 0, 270);

		ParentCamera ();
		PlayerPrefs.SetInt ("jesusRevives", PlayerPrefs.GetInt ("jesusRevives") + 1);

		Rotate.SetSpeed (holdSpeed);
		reviving = false;
	}

	public void Kill (bool isFallout) {

		transform.localPosition = startPos;

		// The per-hat death count is recorded only while a hat is worn.
		if (Hats.GetCurrentHat () != null) {
			// Per-hat death key made from the spawned hat name, e.g. "beerHelmetSpawnLoc(Clone)"
			// becomes "beerHelmetDeaths".
			string deathName = Hats.GetCurrentHat().name.Replace("SpawnLoc(Clone)", "Deaths");
			PlayerPrefs.SetInt (deathName, PlayerPrefs.GetInt (deathName) + 1);
		}

		// Pitch is lowered on death, and Start sets it back to 1 for the next run.
		BGMManager.GetComponent<BGMManager>().SetPitch(0.69f);
		UnParentCamera ();
		Rotate.SetSpeed (0);

		Hats.StopFallOut ();

		StatTracker.SaveStats (distanceTraveled);

		if (isFallout) {
			// UnParentCamera has just placed the camera under SheepCenter, which is destroyed
			// next. Detaching it here keeps the camera from being destroyed along with its parent.
			Camera.main.transform.parent = null;
			Destroy (SheepCenter);
			GameObject[] goodbyeEnemies = GameObject.FindGameObjectsWithTag ("enemy");
			for(var i = 0 ; i < goodbyeEnemies.Length ; i ++) {
				Destroy(goodbyeEnemies[i]);
			}

			GameObject[] goodbyeHats = GameObject.FindGameObjectsWithTag ("parentHatBox");
			for(var i = 0 ; i < goodbyeHats.Length ; i ++) {
				Destroy(goodbyeHats[i]);
			}

			GameObject[] goodbyeCoins = GameObject.FindGameObjectsWithTag ("coin");
			for(var i = 0 ; i < goodbyeCoins.Length ; i ++) {
				Destroy(goodbyeCoins[i]);
			}
		} else {
			// Otherwise the sheep is tipped over, the hat's dragon is removed, the scene dragon is
			// shown, and after 0.75 s the sheep is parented to it.
			gameObject.transform.Rotate (0, 0, 90);
			Destroy (Hats.GetDragon ());
			dragon.SetActive (true);
			StartCoroutine (ParentSheep ());
		}
			
		// Removed in both death cases when one exists.
		GameObject rainbowTrail = GameObject.FindGameObjectWithTag ("rainbowtrail");
		if (rainbowTrail != null) {
			Destroy (rainbowTrail);
		}
	}

	IEnumerator ParentSheep () {
		yield return new WaitForSeconds (0.75f);
		gameObject.transform.parent = dragon.transform;
	}

	void ParentCamera () {
		Camera.main.transform.parent = gameObject.transform;
	}

	void UnParentCamera () {
		Camera.main.transform.parent = SheepCenter.transform;
	}

	/// <summary>
	/// Overwrites the distance total that Kill passes to SaveStats.
	/// </summary>
	public void SetDistanceTraveled (float newFloat) {
		distanceTraveled = newFloat;
	}

}
