/*
 * Enables extra fire, dims the light to 0.5, tints the world red and makes the camera background
 * dark red. Removal undoes only what the next hat does not also change.
 */
using UnityEngine;
using UnityEngine.UI;

public class DevilHorns : MonoBehaviour 
{
	GameObject GameManager;
	Hats Hats;
	public Sprite punchlineImage;

    void Awake()
    {
        GameManager = GameObject.FindGameObjectWithTag("GameManager");
        Hats = GameManager.GetComponent<Hats>();
		Hats.SetMoreFire(true);
		Hats.theLight.GetComponent<Light>().intensity = 0.5f;
		Hats.world.GetComponent<Renderer>().material.color = Color.red;
		Camera.main.backgroundColor = new Color(0.45f,0f,0f);
    }

	void Start()
	{
		GameManager.GetComponent<PunchlineImage>().ChangeImage(punchlineImage);
	}

	void OnDestroy()
	{
		if(Hats.GetCurrentHat().name!=name)
		{
			Hats.SetMoreFire(false);
			// After pin head, world color, light and camera all stay. After emo hair, only light
			// and camera stay.
			if(Hats.GetCurrentHat().name!="pinHeadSpawnLoc(Clone)")
			{
				Hats.ResetWorldColor();
				if(Hats.GetCurrentHat().name!="emoHairSpawnLoc(Clone)")
				{
					Hats.ResetLightIntensity();
					Hats.ResetCamColor();
				}
			}
		}
		// Runs on every destroy, even when a same-named hat follows.
		Hats.ResetFireCount();
	}
}
