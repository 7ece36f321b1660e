/*
 * Switches the scene to a dim, red, extra-spiked look on waking, shows its punchline image on
 * start, and undoes that look on destruction unless the current hat is this object.
 */
using UnityEngine;

public class PinHead : MonoBehaviour {

	private GameObject GameManager;

	private Hats Hats;

    public Sprite punchlineImage;

	// Use this for initialization
	void Awake () {
		GameManager = GameObject.FindGameObjectWithTag("GameManager");
		Hats = GameManager.GetComponent<Hats>();

		Hats.SetMoreSpikes (true);

        Hats.theLight.GetComponent<Light>().intensity = 0.5f;

		Hats.world.GetComponent<Renderer> ().material.color = Color.red;

		Camera.main.backgroundColor = new Color(0.45f, 0.0f, 0.0f);
    }

    void Start () {
        GameManager.GetComponent<PunchlineImage>().ChangeImage(punchlineImage);
    }
	
	void OnDestroy(){		
		if (Hats.GetCurrentHat ().name != this.name) {
			Hats.SetMoreSpikes (false);
            
            // If the current hat is the devil horns one, the world, light and camera all stay as
            // they are; if it is the emo hair one, only the light and camera stay.
            if (Hats.GetCurrentHat().name != "devilHornsSpawnLoc(Clone)") {
				Hats.ResetWorldColor();

				if (Hats.GetCurrentHat ().name != "emoHairSpawnLoc(Clone)") {
	                Hats.ResetLightIntensity();
	                Hats.ResetCamColor();
				}
			}
		}
	}
}
