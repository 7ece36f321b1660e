/*
 * Turns on the bucket vision blocker while this hat exists. Each frame it leans the blocker left
 * or right from keyboard, horizontal axis or single-touch input. On destruction it turns the
 * blocker off unless a same-named hat has become current.
 */
using UnityEngine;

public class BucketHelmet : MonoBehaviour {
    private GameObject GameManager;
    private VisionBlocker VisionBlocker;
    private Hats Hats;
    public Sprite punchlineImage;

    void Awake() {
        GameManager = GameObject.FindGameObjectWithTag("GameManager");
        Hats = GameManager.GetComponent<Hats>();
        VisionBlocker = GameManager.GetComponent<VisionBlocker>();
        VisionBlocker.SetBucket(true);
    }

    /// <summary>
    /// The axis must read exactly -1 or 1, so partial stick tilt does nothing. Keyboard and touch
    /// are checked separately, so both can lean the blocker in the same frame.
    /// </summary>
    void Update() {
        //controls for sheep
        if (Input.GetKey("left") || Input.GetKey("a") || Input.GetAxis("Horizontal") == -1) {
            VisionBlocker.BucketLeanLeft();
        } else if (Input.GetKey("right") || Input.GetKey("d") || Input.GetAxis("Horizontal") == 1) {
            VisionBlocker.BucketLeanRight();
        }

        //1 finger
        if (Input.touchCount == 1) {
            Touch touch = Input.GetTouch(0);
            // Screen.width / 2 is integer division; a touch exactly on that line leans neither
            // way. Two or more touches are ignored.
            if (touch.position.x < Screen.width / 2) {
                VisionBlocker.BucketLeanLeft();
            }
            else if (touch.position.x > Screen.width / 2) {
                VisionBlocker.BucketLeanRight();
            }
        }
    }

    void Start() {
        GameManager.GetComponent<PunchlineImage>().ChangeImage(punchlineImage);
    }

    void OnDestroy() {
        if (Hats.GetCurrentHat().name != this.name) {
            VisionBlocker.SetBucket(false);
        }
    }
}
