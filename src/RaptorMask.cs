/*
 * Sets the raptor turn speed on the Rotate component of the object tagged "worldCenter", shows the
 * punchline image, and resets the speed on removal.
 */
using UnityEngine;
using UnityEngine.UI;

public class RaptorMask : MonoBehaviour 
{
	GameObject GameManager;
	GameObject SheepCenter;
	Hats Hats;
	Rotate Rotate;
	public Sprite punchlineImage;

	void Awake () 
	{
		GameManager = GameObject.FindGameObjectWithTag("GameManager");
		SheepCenter = GameObject.FindGameObjectWithTag("worldCenter");
		Hats = GameManager.GetComponent<Hats>();
		Rotate = SheepCenter.GetComponent<Rotate>();
		Rotate.SetTurnSpeedRaptor();
	}

	void Start()
	{
		GameManager.GetComponent<PunchlineImage>().ChangeImage(punchlineImage);
	}

	void OnDestroy()
	{
		// The reset is skipped when a same-named hat, the space helmet or the chef hat follows,
		// since each of those sets its own turn speed.
		if(Hats.GetCurrentHat().name!=name
			&& Hats.GetCurrentHat().name!="spaceHelmetSpawnLoc(Clone)"
			&& Hats.GetCurrentHat().name!="chefHatSpawnLoc(Clone)")
		{
			Rotate.ResetTurnSpeed();
		}
	}
}
