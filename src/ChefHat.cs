/*
 * Starts the Hats growth effect and the chef turn speed on the Rotate component of the
 * "worldCenter" object. On removal, it picks how to undo each one from the next hat's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChefHat : MonoBehaviour 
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
		// StartGrowing is skipped when GetGrowing already reports true.
		if(!Hats.GetGrowing())
		{
			Hats.StartGrowing();
		}
		Rotate.SetTurnSpeedChef();
	}

	void Start()
	{
		GameManager.GetComponent<PunchlineImage>().ChangeImage(punchlineImage);
	}

	void OnDestroy()
	{
		if(Hats.GetCurrentHat().name != name)
		{
			// The leprechaun hat sets its own size, so FixHatSize is used instead of NormalSize
			// when it follows.
			if(Hats.GetCurrentHat().name != "leprechaunHatSpawnLoc(Clone)")
			{
				Hats.NormalSize();
			}
			else
			{
				Hats.FixHatSize();
			}
			Hats.SetIsGrowing(false);
			// The raptor mask and space helmet set their own turn speeds, so the reset is skipped
			// for them.
			if(Hats.GetCurrentHat().name!="raptorMaskSpawnLoc(Clone)" 
				&& Hats.GetCurrentHat().name!="spaceHelmetSpawnLoc(Clone)")
			{
				Rotate.ResetTurnSpeed();
			}
		}
	}
}
