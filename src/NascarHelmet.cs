/*
 * While worn, limits Hats to left-only and makes VisionBlocker block the right side. Both are
 * switched off together when a differently named hat replaces it.
 */
using UnityEngine;
using UnityEngine.UI;

public class NascarHelmet : MonoBehaviour 
{
	GameObject GameManager;
	Hats Hats;
	VisionBlocker VisionBlocker;
	public Sprite punchlineImage;

	void Awake () 
	{
		GameManager = GameObject.FindGameObjectWithTag("GameManager");
		Hats = GameManager.GetComponent<Hats>();
		VisionBlocker = GameManager.GetComponent<VisionBlocker>();
		Hats.SetLeftOnly(true);
		VisionBlocker.SetNoRight(true);
	}

	void Start()
	{
		GameManager.GetComponent<PunchlineImage>().ChangeImage(punchlineImage);
	}

	void OnDestroy()
	{
		if(Hats.GetCurrentHat().name!=name)
		{
			Hats.SetLeftOnly(false);
			VisionBlocker.SetNoRight(false);
		}
	}
}
