/*
 * Enables rock breaking in Hats while worn. While the saved "rocksBusted" count is under 3, it
 * also shows a tip bubble for ten seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VikingHelmet : MonoBehaviour 
{
	GameObject GameManager;
	Hats Hats;
	public Sprite punchlineImage;
	public GameObject bustRockBubble;

	void Awake () 
	{
		GameManager = GameObject.FindGameObjectWithTag("GameManager");
		Hats = GameManager.GetComponent<Hats>();
		Hats.SetBreakRock(true);
		// GetInt returns 0 for a missing key, so a player with no saved count sees the tip.
		if(PlayerPrefs.GetInt("rocksBusted") < 3)
		{
			bustRockBubble.SetActive(true);
			StartCoroutine(HideTip());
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
			Hats.SetBreakRock(false);
		}
	}

	/// <summary>
	/// Stops along with the object if it is destroyed before ten seconds pass, leaving the bubble
	/// as it is.
	/// </summary>
	IEnumerator HideTip () 
	{
		yield return new WaitForSeconds(10f);
		bustRockBubble.SetActive(false);
	}
}
