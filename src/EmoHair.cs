/*
 * Lowers background music pitch to 0.4, turns on the emo vision overlay, dims the light to 0.3 and
 * greys the camera. A differently named following hat restores them.
 */
using UnityEngine;
using UnityEngine.UI;

public class EmoHair : MonoBehaviour 
{
	GameObject GameManager;
	VisionBlocker VisionBlocker;
	Hats Hats;
	GameObject BGMManager;
	public Sprite punchlineImage;

	void Awake () 
	{
		GameManager = GameObject.FindGameObjectWithTag("GameManager");
		// The BGMManager component lives on a separate object tagged "bgm", not on the GameManager
		// object.
		BGMManager = GameObject.FindGameObjectWithTag("bgm");
		BGMManager.GetComponent<BGMManager>().SetPitch(0.4f);
		VisionBlocker = GameManager.GetComponent<VisionBlocker>();
		Hats = GameManager.GetComponent<Hats>();
		VisionBlocker.SetEmo(true);
		Hats.theLight.GetComponent<Light>().intensity = 0.3f;
		Camera.main.backgroundColor = Color.grey;
	}
		
	void Start()
	{
		GameManager.GetComponent<PunchlineImage>().ChangeImage(punchlineImage);
	}

	void OnDestroy()
	{
		if(Hats.GetCurrentHat().name!=name)
		{
			// SetEmo(false) runs only while VisionBlocker.visionEmo is still set.
			if(VisionBlocker.visionEmo != null)
			{
				VisionBlocker.SetEmo(false);
			}
			// Pin head and devil horns also change light and camera, so those resets are skipped
			// when either follows.
			if(Hats.GetCurrentHat().name != "pinHeadSpawnLoc(Clone)"
				&& Hats.GetCurrentHat().name != "devilHornsSpawnLoc(Clone)")
			{
				Hats.ResetLightIntensity();
				Hats.ResetCamColor();
			}
			// Pitch 1 is restored for every differently named following hat.
			BGMManager.GetComponent<BGMManager>().SetPitch(1);
		}
	}
}
