/*
 * Turns on the pirate vision overlay through VisionBlocker while worn and shows the punchline
 * image. The overlay is turned off only when the newly current hat has a different name.
 */
using UnityEngine;
using UnityEngine.UI;

public class PirateHat : MonoBehaviour 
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
		VisionBlocker.SetPirate(true);
	}
		
	void Start()
	{
		GameManager.GetComponent<PunchlineImage>().ChangeImage(punchlineImage);
	}

	void OnDestroy()
	{
		if(Hats.GetCurrentHat().name!=name)
		{
			VisionBlocker.SetPirate(false);
		}
	}
}
