/*
 * Switches the shared Hats controller to the Rome world with extra pillars as soon as the hat
 * spawns, shows its punchline image in Start, and undoes both when a different hat replaces it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CaesarHat : MonoBehaviour 
{
	GameObject GameManager;
	Hats Hats;
	public Sprite punchlineImage;

	void Awake () 
	{
		GameManager = GameObject.FindGameObjectWithTag("GameManager");
		Hats = GameManager.GetComponent<Hats>();
		Hats.RomeWorld();
		Hats.SetMorePillars(true);
	}

	void Start()
	{
		GameManager.GetComponent<PunchlineImage>().ChangeImage(punchlineImage);
	}

	void OnDestroy()
	{
		// Effects stay when the new current hat has this object's name. The space helmet sets its
		// own world, so NormalWorld is skipped when it follows.
		if(Hats.GetCurrentHat().name != name)
		{
			Hats.SetMorePillars(false);
			if(Hats.GetCurrentHat().name != "spaceHelmetSpawnLoc(Clone)")
			{
				Hats.NormalWorld();
			}
		}
	}
}
