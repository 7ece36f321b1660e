/*
 * Sets the dapper coin count to 120, advances the hat streak while it is under 3, and shows
 * curtains and the punchline image. A differently named hat hides the curtains and zeroes the
 * coins.
 */
using UnityEngine;
using UnityEngine.UI;

public class DapperSir : MonoBehaviour 
{
	GameObject GameManager;
	Hats Hats;
	StatTracker StatTracker;
	public Sprite punchlineImage;

	void Awake () 
	{
		GameManager = GameObject.FindGameObjectWithTag("GameManager");
		Hats = GameManager.GetComponent<Hats>();
		StatTracker = GameManager.GetComponent<StatTracker>();
		Hats.SetDapperCoinCount(120);
		// For example, a streak of 2 is set to 1 before IncreaseHatStreak is called; a streak of 3
		// or more is left unchanged.
		if(StatTracker.GetHatStreakNum() < 3)
		{
			StatTracker.SetHatStreakNum(1);
			Hats.IncreaseHatStreak();
		}
	}

	void Start()
	{
		Hats.curtains.SetActive(true);
		GameManager.GetComponent<PunchlineImage>().ChangeImage(punchlineImage);
	}

	void OnDestroy()
	{
		if(Hats.GetCurrentHat().name!=name)
		{
			Hats.curtains.SetActive(false);
			// The leprechaun hat also sets a coin count of 120, so the count is kept when it
			// follows.
			if(Hats.GetCurrentHat().name!="leprechaunHatSpawnLoc(Clone)")
			{
				Hats.SetDapperCoinCount(0);
			}
		}
	}
}
