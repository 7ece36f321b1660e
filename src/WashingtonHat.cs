/*
 * Enables tree cutting in Hats while worn. While the saved "treesCut" count is under 3, it also
 * shows a tip bubble for ten seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WashingtonHat : MonoBehaviour 
{
	GameObject GameManager;
	Hats Hats;
	public Sprite punchlineImage;
	public GameObject cutTreeBubble;

	void Awake () 
	{
		GameManager = GameObject.FindGameObjectWithTag("GameManager");
		Hats = GameManager.GetComponent<Hats>();
		Hats.SetBreakTree(true);
		// GetInt returns 0 for a missing key, so a player with no saved count sees the tip.
		if(PlayerPrefs.GetInt("treesCut") < 3)
		{
			cutTreeBubble.SetActive(true);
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
			Hats.SetBreakTree(false);
		}
	}

	/// <summary>
	/// Stops along with the object if it is destroyed before ten seconds pass, leaving the bubble
	/// as it is.
	/// </summary>
	IEnumerator HideTip () 
	{
		yield return new WaitForSeconds(10f);
		cutTreeBubble.SetActive(false);
	}
}
