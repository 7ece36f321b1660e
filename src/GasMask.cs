/*
 * Turns on fall-out mode and shows the punchline image through ChangeImageAndStay. When a
 * different hat follows, it clears the fall-out text and turns the mode off.
 */
using UnityEngine;
using UnityEngine.UI;

public class GasMask : MonoBehaviour 
{
	GameObject GameManager;
	Hats Hats;
	public Sprite punchlineImage;

	void Awake () 
	{
		GameManager = GameObject.FindGameObjectWithTag("GameManager");
		Hats = GameManager.GetComponent<Hats>();
		Hats.SetFallOut(true);
	}

	void Start()
	{
		GameManager.GetComponent<PunchlineImage>().ChangeImageAndStay(punchlineImage);
	}

	void OnDestroy()
	{
		// Nothing is reset while Hats.fallOutGUI is null.
		if(Hats.fallOutGUI != null)
		{
			if(Hats.GetCurrentHat().name != name)
			{
				Hats.fallOutGUI.text = string.Empty;
				Hats.SetFallOut(false);
			}
		}
	}
}
