/*
 * Turns on the paper-bag vision overlay through VisionBlocker and shows the punchline image. The
 * Hats reference is only used to read the current hat on destroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class PaperBag : MonoBehaviour 
{
	GameObject GameManager;
	VisionBlocker VisionBlocker;
	Hats Hats;
	public Sprite punchlineImage;

	void Awake () 
	{
		GameManager = GameObject.FindGameObjectWithTag("GameManager");
		Hats = GameManager.GetComponent<Hats>();
		VisionBlocker = GameManager.GetComponent<VisionBlocker>();
		VisionBlocker.SetPaperBag(true);
	}
		
	void Start()
	{
		GameManager.GetComponent<PunchlineImage>().ChangeImage(punchlineImage);
	}

	void OnDestroy()
	{
		if(Hats.GetCurrentHat().name!=name)
		{
			// SetPaperBag(false) runs only while visionPaperBag is still set and the next hat has
			// a different name.
			if(VisionBlocker.visionPaperBag != null)
			{
				VisionBlocker.SetPaperBag(false);
			}
		}
	}
}
