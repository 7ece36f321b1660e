/*
 * Activates one random child hat from those whose unlock flag is set in PlayerPrefs and exposes
 * the chosen index through GetHatNum.
 */
using UnityEngine;

public class HatBoxWizard : MonoBehaviour {
    public GameObject[] hatTypes;

    private int hatNum;
    
    void Start() {
        hatNum = Random.Range(0, hatTypes.Length);

        int count = 0;
        // Rerolls while the picked hat is locked. After 31 rerolls it falls back to index 4, one
        // of the hats Hats.Start unlocks on a first run.
        while (PlayerPrefs.GetInt("isHatUnlocked" + hatNum.ToString()) <= 0) {
            if (count > 30) {
                hatNum = 4;
                break;
            }
            hatNum = Random.Range(0, hatTypes.Length);
            count++;
        }

        hatTypes[hatNum].SetActive(true);

    }

    public int GetHatNum() { return hatNum; }
}
