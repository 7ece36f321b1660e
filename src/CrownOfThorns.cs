/*
 * Enables revive in Hats while worn and shows the punchline image. Revive is turned off when no
 * hat is current or a differently named hat is.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrownOfThorns : MonoBehaviour 
{
	GameObject GameManager;
	Hats Hats;
	public Sprite punchlineImage;

	void Awake () 
	{
		GameManager = GameObject.FindGameObjectWithTag("GameManager");
		Hats = GameManager.GetComponent<Hats>();
		Hats.SetRevive(true);
	}

	void Start()
	{
		GameManager.GetComponent<PunchlineImage>().ChangeImage(punchlineImage);
	}

	void OnDestroy()
	{
		// The null check comes first, so the name comparison below never reads from a missing hat.
		if(Hats.GetCurrentHat() == null)
		{
			Hats.SetRevive(false);
		}
		else if(Hats.GetCurrentHat().name!=name)
		{
			Hats.SetRevive(false);
		}
	}
}
