/*
 * Turns on mini-sheep spawning in Hats while worn and shows the punchline image. When a
 * differently named hat follows, it stops spawning and clears objects under "miniSheep".
 */
using UnityEngine;
using UnityEngine.UI;

public class CannibalMask : MonoBehaviour 
{
	GameObject GameManager;
	Hats Hats;
	public Sprite punchlineImage;

	void Awake () 
	{
		GameManager = GameObject.FindGameObjectWithTag("GameManager");
		Hats = GameManager.GetComponent<Hats>();
		Hats.SetSpawnMiniSheep(true);
	}

	void Start()
	{
		GameManager.GetComponent<PunchlineImage>().ChangeImage(punchlineImage);
	}

	void OnDestroy()
	{
		// Effects persist when the newly current hat has this object's name.
		if(Hats.GetCurrentHat().name != name)
		{
			Hats.SetSpawnMiniSheep(false);
			Hats.RemoveAllGameObjects("miniSheep");
		}
	}
}
