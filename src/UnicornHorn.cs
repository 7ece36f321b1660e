/*
 * Sets the main camera background to Hats.pinkCamera while worn and shows the punchline image.
 * ResetCamColor is called when a differently named hat replaces it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnicornHorn : MonoBehaviour 
{
	GameObject GameManager;
	Hats Hats;
	public Sprite punchlineImage;

	void Awake () 
	{
		GameManager = GameObject.FindGameObjectWithTag("GameManager");
		Hats = GameManager.GetComponent<Hats>();
		Camera.main.backgroundColor = Hats.pinkCamera;
	}

	void Start()
	{
		GameManager.GetComponent<PunchlineImage>().ChangeImage(punchlineImage);
	}

	void OnDestroy()
	{
		if(Hats.GetCurrentHat().name!=name)
		{
			Hats.ResetCamColor();
		}
	}
}
