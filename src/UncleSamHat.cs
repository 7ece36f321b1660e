/*
 * Enables extra mines and activates every object in Hats.mericaTrail. When a differently named hat
 * follows, mines are turned off and every trail object is deactivated.
 */
using UnityEngine;
using UnityEngine.UI;

public class UncleSamHat : MonoBehaviour 
{
	GameObject GameManager;
	Hats Hats;
	public Sprite punchlineImage;

	void Awake () 
	{
		GameManager = GameObject.FindGameObjectWithTag("GameManager");
		Hats = GameManager.GetComponent<Hats>();
		Hats.SetMoreMines(true);
		// The loop runs once per trail entry, so an empty array changes nothing.
		for(int i=0; i<Hats.mericaTrail.Length; i++)
		{
			Hats.mericaTrail[i].SetActive(true);
		}
	}

	void Start()
	{
		GameManager.GetComponent<PunchlineImage>().ChangeImage(punchlineImage);
	}

	void OnDestroy()
	{
		if(Hats.GetCurrentHat().name!=name)
		{
			Hats.SetMoreMines(false);
			for(int i=0; i<Hats.mericaTrail.Length; i++)
			{
				Hats.mericaTrail[i].SetActive(false);
			}
		}
	}
}
