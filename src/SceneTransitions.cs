/*
 * Runs the curtain overlay that opens when a scene starts and closes before the next scene is
 * switched in. On Start the two curtain panels slide apart in 25-unit steps until the left one
 * passes its open x. The canvas is then sent behind the scene, and in some levels it is hidden. A
 * close request runs two coroutines side by side: one slides the curtains shut while fading in a
 * black image, and the other loads the chosen scene asynchronously with activation held back.
 * Activation is released only once the curtains meet, so the new scene appears behind closed
 * curtains.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SceneTransitions : MonoBehaviour {

	public GameObject leftCurtain;
	public GameObject rightCurtain;
	public GameObject fader;

	/// <summary>
	/// Scene code set by StartCloseCurtains and read by Load, where the values 1 through 9 each
	/// pick one scene name.
	/// </summary>
	private int nextScene;
	private bool curtainsClosing = false;

	private RectTransform leftCurtainRect;
	private RectTransform rightCurtainRect;

	private AsyncOperation async;

	/// <summary>
	/// Local x targets for the left curtain only; the right curtain moves by the same step in the
	/// opposite direction, so its end position follows from where it started.
	/// </summary>
	private int leftOpen = -1140;
	private int leftClose = -490;

	public bool curtainsClosed = true;

	// Use this for initialization
	void Start () {

		gameObject.SetActive (true);

		leftCurtainRect = leftCurtain.GetComponent<RectTransform> ();
		rightCurtainRect = rightCurtain.GetComponent<RectTransform> ();

		// Started by name so that StartCloseCurtains can stop it with
		// StopCoroutine("OpenCurtains").
		StartCoroutine ("OpenCurtains");

	}

	IEnumerator OpenCurtains () {

		// Positions are copied once and advanced locally, while the loop test reads the live
		// transform.
		Vector3 newLeftCurtainPos = leftCurtainRect.transform.localPosition;
		Vector3 newRightCurtainPos = rightCurtainRect.transform.localPosition;

		int counter = 0;

		// Each pass moves both curtains 25 units, and frames are only awaited every third step at
		// 20 fps or every second step at 30 fps. For example, going from the closed x of -490 to
		// -1140 takes 26 steps: that is eight frame waits at 20 fps and 26 otherwise.
		while (leftCurtainRect.transform.localPosition.x > leftOpen) {
			counter++;

			newLeftCurtainPos.x -= 25f;
			leftCurtainRect.transform.localPosition = newLeftCurtainPos;

			newRightCurtainPos.x += 25f;
			rightCurtainRect.transform.localPosition = newRightCurtainPos;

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

		string levelName = Application.loadedLevelName;
		if (levelName == "Game" || levelName == "Arcade1" || levelName == "Arcade2")  {
			gameObject.SetActive (false);
		}

		// Sorting order -1 puts this canvas behind the others; CloseCurtains raises it again
		// before closing.
		gameObject.GetComponent<Canvas> ().sortingOrder = -1;

		curtainsClosed = false;

	}

	public void StartCloseCurtains (int newScene) {
		// Guards against a second request starting another load while the first is still running.
		// Opening stops first, so the curtains close from where they are.
		if (!curtainsClosing) {
			curtainsClosing = true;
			nextScene = newScene;

			StopCoroutine ("OpenCurtains");
			StartCoroutine (CloseCurtains ());
			StartCoroutine (Load());
		}
	}

	IEnumerator CloseCurtains () {

		Color fadeColor = Color.black;
		// Alpha starts at 0.04 and rises by 0.04 after each step, so step n sets 0.04·n. Over the
		// 26 steps from -1140 to -490 the fader reaches full black at step 25.
		fadeColor.a = 0.04f;

		int counter = 0;

		// Order 3 draws the curtains over the scene while they close.
		gameObject.GetComponent<Canvas> ().sortingOrder = 3;

		Vector3 newLeftCurtainPos = leftCurtainRect.transform.localPosition;
		Vector3 newRightCurtainPos = rightCurtainRect.transform.localPosition;

		while (leftCurtainRect.transform.localPosition.x < leftClose) {
			counter++;

			newLeftCurtainPos.x += 25f;
			leftCurtainRect.transform.localPosition = newLeftCurtainPos;

			newRightCurtainPos.x -= 25f;
			rightCurtainRect.transform.localPosition = newRightCurtainPos;

			fader.GetComponent<Image> ().color = fadeColor;
			fadeColor.a += 0.04f;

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

		// The new scene is activated only after the curtains have met.
		StartCoroutine (ActivateScene ());

	}

	IEnumerator Load () {
		if (nextScene == 1) {
			async = Application.LoadLevelAsync ("Menu");
		} else if (nextScene == 2) {
			async = Application.LoadLevelAsync ("Game");
		} else if (nextScene == 3) {
			async = Application.LoadLevelAsync ("MyHaberdashery");
		} else if (nextScene == 4) {
			async = Application.LoadLevelAsync ("MyArcade");
		} else if (nextScene == 5) {
			async = Application.LoadLevelAsync ("Options");
		} else if (nextScene == 6) {
			async = Application.LoadLevelAsync ("SlotMachine");
		} else if (nextScene == 7) {
			async = Application.LoadLevelAsync ("Arcade0");
		} else if (nextScene == 8) {
			async = Application.LoadLevelAsync ("Arcade1");
		} else if (nextScene == 9) {
			async = Application.LoadLevelAsync ("Arcade2");
		}
		// The load keeps running in the background, but the new scene is not swapped in until
		// ActivateScene sets this flag to true.
		async.allowSceneActivation = false;

		yield return async;
	}

	IEnumerator ActivateScene () {
		// A short pause before the held scene is released.
		yield return new WaitForSeconds (0.01f);
		async.allowSceneActivation = true;
	}
}
