/*
 * Rolls the main camera back and forth about its z axis while this hat is worn and the world
 * centre's Rotate reports a speed above 0.01. It restores the camera's captured x and y angles
 * when a differently named hat replaces it. The sway position and direction are static, so they
 * carry over between instances until Hats.Start resets them to 0 and rightward.
 */
using UnityEngine;

public class BeerHelmet : MonoBehaviour {
    private GameObject SheepCenter;
    private Rotate Rotate;
    private GameObject GameManager;
    private Hats Hats;

    public Sprite punchlineImage;

    private float cameraX;
    private float cameraY;
    private float cameraZ; 
    public static float zPos;
    public static bool swayRight;
    /// <summary>
    /// Sway amplitude in degrees. Each tick moves zPos by changeDir/40, so at 20 the step is 0.5
    /// and reaching +20 from 0 takes 40 ticks.
    /// </summary>
    private int changeDir = 20;
    
    void Awake() {
        GameManager = GameObject.FindGameObjectWithTag("GameManager");
        Hats = GameManager.GetComponent<Hats>();
    }

    void Start() {
        SheepCenter = GameObject.FindGameObjectWithTag("worldCenter");
        Rotate = SheepCenter.GetComponent<Rotate>();
        GameManager.GetComponent<PunchlineImage>().ChangeImage(punchlineImage);

        cameraX = Camera.main.transform.localEulerAngles.x;
        cameraY = Camera.main.transform.localEulerAngles.y;
        InvokeRepeating("SwayCamera", 0, .01f);
    }

    private void SwayCamera() {
        if (Rotate.GetSpeed() > .01f) {
            if (swayRight) {
                zPos += changeDir / 40f;
            } else {
                zPos -= changeDir / 40f;
            }

            // Each time the right edge is reached the amplitude grows by one, up to 50, so later
            // swings are wider and take larger steps.
            if (zPos >= changeDir)
            {
                swayRight = false;
                if (changeDir < 50)
                {
                    changeDir++;
                }
            }
            else if (zPos <= changeDir * -1) { swayRight = true; }

            Camera.main.transform.localEulerAngles = new Vector3(cameraX, cameraY, zPos);
        }
    }

    void OnDestroy() {
        // Camera.main can already be gone while the scene is torn down, hence the null check.
        // cameraZ is left at its default, so the roll returns to 0.
        if (Hats.GetCurrentHat().name != this.name && Camera.main != null) {
            Camera.main.transform.localEulerAngles = new Vector3(cameraX, cameraY, cameraZ);
        }
    }
}
