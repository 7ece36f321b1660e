/*
 * While this hat exists it switches on anarchy mode in the shared Hats component and shows its
 * punchline sprite. On destruction it clears the flag only if the current hat's name differs from
 * this object's name, so a same-named replacement keeps the mode.
 */
using UnityEngine;

public class AnarchyPan : MonoBehaviour {
    private GameObject GameManager;
    private Hats Hats;
    public Sprite punchlineImage;

    void Awake() {
        GameManager = GameObject.FindGameObjectWithTag("GameManager");
        Hats = GameManager.GetComponent<Hats>();
        Hats.SetIsAnarchy(true);
    }

    void Start() {
        GameManager.GetComponent<PunchlineImage>().ChangeImage(punchlineImage);
    }

    void OnDestroy() {
        if (Hats.GetCurrentHat().name != this.name)
            Hats.SetIsAnarchy(false);
    }
}
