/*
 * Switches to the space world with extra rocks, dragon speed 0.65 and the space turn speed. A
 * differently named following hat restores the world, rocks, dragon speed 1 and camera color.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpaceHelmet : MonoBehaviour 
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
		Hats.SpaceWorld();
		Hats.SetMoreRocks(true);
		Hats.SetDragonSpeed(0.65f);
		Rotate.SetTurnSpeedSpace();
	}

	void Start()
	{
		GameManager.GetComponent<PunchlineImage>().ChangeImage(punchlineImage);
	}

	void OnDestroy()
	{
		if(Hats.GetCurrentHat().name!=name)
		{
			Hats.SetMoreRocks(false);
			Hats.NormalWorld();
			Hats.SetDragonSpeed(1f);
			// The raptor mask and chef hat set their own turn speeds, so the reset is skipped when
			// either follows.
			if(Hats.GetCurrentHat().name!="raptorMaskSpawnLoc(Clone)"
				&& Hats.GetCurrentHat().name!="chefHatSpawnLoc(Clone)")
			{
				Rotate.ResetTurnSpeed();
			}
			Hats.ResetCamColor();
		}
	}
}
