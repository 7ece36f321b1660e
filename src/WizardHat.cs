/*
 * Sets the wizard flag and, shortly after Start, replaces every object tagged "parentHatBox" with
 * a hatBoxWizard copy. A differently named following hat clears the flag and restores objects
 * tagged "wizardHatBox".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WizardHat : MonoBehaviour 
{
	GameObject GameManager;
	Hats Hats;
	public Sprite punchlineImage;
	public GameObject hatBoxWizard;

	void Awake () 
	{
		GameManager = GameObject.FindGameObjectWithTag("GameManager");
		Hats = GameManager.GetComponent<Hats>();
		Hats.SetIsWizard(true);
	}

	void Start()
	{
		GameManager.GetComponent<PunchlineImage>().ChangeImage(punchlineImage);
		StartCoroutine(ReplaceHatBoxes());
	}

	IEnumerator ReplaceHatBoxes () 
	{
		// Waits 0.05 seconds before searching for hat boxes.
		yield return new WaitForSeconds(0.05f);
		GameObject[] hatBoxes = GameObject.FindGameObjectsWithTag("parentHatBox");
		for(int i=0; i<hatBoxes.Length; i++)
		{
			// Each copy takes the original's position and rotation before the original is
			// destroyed.
			Instantiate(hatBoxWizard, hatBoxes[i].transform.position, hatBoxes[i].transform.rotation);
			Destroy(hatBoxes[i]);
		}
	}

	void OnDestroy()
	{
		if(Hats.GetCurrentHat().name!=name)
		{
			Hats.SetIsWizard(false);
			// For each "wizardHatBox" object, its renderer is turned back on and its child named
			// "hatHolder" is destroyed.
			GameObject[] ParentHatBoxes = GameObject.FindGameObjectsWithTag("wizardHatBox");
			for(int i=0; i<ParentHatBoxes.Length; i++)
			{
				ParentHatBoxes[i].GetComponent<Renderer>().enabled = true;
				Destroy(ParentHatBoxes[i].transform.Find("hatHolder").gameObject);
			}
		}
	}
}
