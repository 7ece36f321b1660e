/*
 * Sets the mad hatter flag for one second after spawning and shows the punchline image. It also
 * clears the flag if a differently named hat replaces it first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Madhatter : MonoBehaviour 
{
	GameObject GameManager;
	Hats Hats;
	public Sprite punchlineImage;

	void Awake () 
	{
		GameManager = GameObject.FindGameObjectWithTag("GameManager");
		Hats = GameManager.GetComponent<Hats>();
		Hats.SetIsMadhatter(true);
		StartCoroutine(StopMadhatter());
	}

	void Start()
	{
		GameManager.GetComponent<PunchlineImage>().ChangeImage(punchlineImage);
	}

	/// <summary>
	/// Started from Awake. It stops if this object is destroyed before the second passes, which is
	/// why OnDestroy clears the flag too.
	/// </summary>
	IEnumerator StopMadhatter () 
	{
		yield return new WaitForSeconds(1f);
		Hats.SetIsMadhatter(false);
	}

	void OnDestroy()
	{
		if(Hats.GetCurrentHat().name!=name)
		{
			Hats.SetIsMadhatter(false);
		}
	}
}
