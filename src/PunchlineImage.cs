/*
 * Animates the on-screen messages. The punchline image and fallout message rock back and forth for
 * as long as the object lives, and the risen image floats up and fades while active. ChangeImage
 * swaps the sprite and hides it after three seconds unless the hat changed in between, while
 * ChangeImageAndStay leaves it up. Show reads the current hat from a Hats component on the same
 * object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PunchlineImage : MonoBehaviour
{
	public GameObject punchline,falloutMessage,heHasRisen,coins,score,hats;
	/// <summary>
	/// Saved in Start so StopRising can put the risen image back where it began, with its original
	/// color.
	/// </summary>
	Vector3 risenStartingPos;
	bool firstRun = true;
	bool left = true;
	bool risen = false;
	Color risenColor;
	bool coinWobbling = false,hatWobbling = false;
    Vector3 beginGUI = new Vector3(0, 0, 4);
    Vector3 resetGUI = new Vector3(0, 0, 0);
	void Start ()
	{
		StartCoroutine (Wobble());
		risenStartingPos = heHasRisen.transform.position;
		risenColor = heHasRisen.GetComponent<Image> ().color;
	}
	void Update ()
	{
		// Rises 50 units per second while alpha drops 0.0085 per frame, so from full alpha it
		// fades out after about 118 frames, roughly 2 s at 60 fps.
		if (risen)
        {
			heHasRisen.transform.Translate(Vector2.up * Time.deltaTime * 50f);
			Color fadedColor = heHasRisen.GetComponent<Image> ().color;
			fadedColor.a = fadedColor.a - 0.0085F;
			heHasRisen.GetComponent<Image> ().color = fadedColor;
		}
	}

	/// <summary>
	/// Alternates +6 and -6 degrees every 0.2 s, so both images swing between their starting angle
	/// and 6 degrees past it.
	/// </summary>
	IEnumerator Wobble ()
	{
		while (true) {
			if (firstRun) {
				left = true;
				firstRun = false;
			}

			if (left)
            {
				punchline.transform.Rotate (0, 0, 6);
				falloutMessage.transform.Rotate (0, 0, 6);
				left = false;
			} 
            else
            {
				punchline.transform.Rotate (0, 0, -6);
				falloutMessage.transform.Rotate (0, 0, -6);
				left = true;
			}
			yield return new WaitForSeconds (0.2f);
		}
	}

	public void Hide()
    {

        punchline.SetActive(false);
	}
	
	IEnumerator Show()
    {
		GameObject thisHat = gameObject.GetComponent<Hats>().GetCurrentHat();
		punchline.SetActive(true);
		yield return new WaitForSeconds(3f);
		// Hides only if the hat is the same object as when the image appeared; if the hat changed
		// within the 3 s, the image stays.
		if (gameObject.GetComponent<Hats> ().GetCurrentHat () == thisHat) {
			Hide();				
		}
	}

	public void HeHasRisen()
    {
		heHasRisen.SetActive (true);
		risen = true;
	}

	public void StopRising()
    {
		heHasRisen.SetActive (false);
		risen = false;
		heHasRisen.transform.position = risenStartingPos;
		heHasRisen.GetComponent<Image> ().color = risenColor;
	}

	public void ChangeImage(Sprite image)
    {
        punchline.GetComponent<Image>().sprite = image;
        StartCoroutine(Show());
        
    }

    public void ChangeImageAndStay(Sprite image)
    {
       punchline.GetComponent<Image>().sprite = image;
        
        punchline.SetActive(true);
        
    }
	/// <summary>
	/// Tilts to 4 degrees, swings -8 and back five times at 0.2 s each, about 2.2 s in all, then
	/// resets to 0. coinWobbling stays true throughout and is read through GetCoinWobbling.
	/// </summary>
	IEnumerator WobbleCoin()
    {
        coinWobbling = true;
		coins.transform.eulerAngles = beginGUI;
		yield return new WaitForSeconds(0.2f);
		for (int i = 0; i < 5; i++)
        {
			coins.transform.Rotate (0, 0, -8);
            yield return new WaitForSeconds(0.2f);
			coins.transform.Rotate (0, 0, 8);
			yield return new WaitForSeconds(0.2f);
		}
		coins.transform.eulerAngles = resetGUI;
        coinWobbling = false;
	}

	/// <summary>
	/// Same motion for the hat display, tracked by hatWobbling.
	/// </summary>
	IEnumerator WobbleHat()
    {
        hatWobbling = true;
		hats.transform.eulerAngles = beginGUI;
		yield return new WaitForSeconds(0.2f);
		for (int i = 0; i < 5; i++)
        {
			hats.transform.Rotate (0, 0, -8);
            yield return new WaitForSeconds(0.2f);
			hats.transform.Rotate (0, 0, 8);
			yield return new WaitForSeconds(0.2f);
		}
		hats.transform.eulerAngles = resetGUI;
        hatWobbling = false;
	}
    public bool GetCoinWobbling()
    {
        return coinWobbling;
    }
    public bool GetHatWobbling()
    {
        return hatWobbling;
    }
}
