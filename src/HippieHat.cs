/*
 * Enables extra trees, rainbows and the hippie flag on Hats. A differently named following hat
 * clears them.
 */
using UnityEngine;
using UnityEngine.UI;

public class HippieHat : MonoBehaviour 
{
	GameObject GameManager;
	Hats Hats;
	public Sprite punchlineImage;

	void Awake () 
	{
		GameManager = GameObject.FindGameObjectWithTag("GameManager");
		Hats = GameManager.GetComponent<Hats>();
		Hats.SetMoreTrees(true);
		Hats.SetRainbows(true);
		Hats.SetIsHippie(true);
	}

	void Start()
	{
		GameManager.GetComponent<PunchlineImage>().ChangeImage(punchlineImage);
	}

	void OnDestroy()
	{
		if(Hats.GetCurrentHat().name!=name)
		{
			Hats.SetIsHippie(false);
			Hats.SetMoreTrees(false);
			// The leprechaun hat also turns rainbows on, so they stay on when it follows.
			if(Hats.GetCurrentHat().name!="leprechaunHatSpawnLoc(Clone)")
			{
				Hats.SetRainbows(false);
			}
		}
	}
}
