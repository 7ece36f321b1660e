/*
 * Drives a rotating hat shop carousel. Start restores the last viewed index from PlayerPrefs. Next
 * and Back wrap that index, then NextHat hides the old hat and panels and SetHat shows the new
 * one. SetHat picks the purchase, locked or owned panel from the saved unlock flag, and
 * SetPurchase then shows the price while CheckCanPurchase enables the buy button only when the
 * saved coin total covers it. The coin pack buttons add coins and recheck, and BuyHat completes a
 * confirmed purchase. hats, callouts and cost are parallel arrays indexed by the same hat number.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HatDisplay : MonoBehaviour {
    
    public AudioSource[] sounds;
    public Image calloutImage;
    public Text coinCost;
    public Sprite questionMarks;
    public GameObject purchaseHat;
    public GameObject lockedHat;
    public GameObject ownedHat;
    public GameObject buyCoinsPanel;
    public GameObject buyHatWarningPanel;
    public GameObject[] hats;
    public Sprite[] callouts;
    public int[] cost;
    public GameObject coinGUI;
    public Text hatCounter;

    private int currentDisplayHat = 0;
    private int lastHat;
    private Button purchaseHatButton;
    private CoinGUI CoinGUI;
    
    void Start() {
        purchaseHatButton = purchaseHat.GetComponent<Button>();
        CoinGUI = coinGUI.GetComponent<CoinGUI>();

        // Replaces any inspector-assigned sources with this object's own AudioSources. sounds[0]
        // is the purchase sound BuyHat plays.
        sounds = GetComponents<AudioSource>();
        sounds[0].volume = PlayerPrefs.GetFloat("sfxVolume");

        //get current selected hat
        currentDisplayHat = PlayerPrefs.GetInt("currentDisplayHat");

        //makes last hat -1 to work easy with hats array which starts at 0
        lastHat = hats.Length - 1;
        // The denominator is fixed at 30, matching the 27 buyable plus 3 achievement hats that
        // SetHat distinguishes.
        hatCounter.text = PlayerPrefs.GetInt("totalHatsUnlocked").ToString() + "/30";

        SetHat(currentDisplayHat);
    }

    void Update() {
        // Turns 0.75 degrees per frame, so the spin speed depends on frame rate.
        gameObject.transform.Rotate(new Vector3(0, 0.75f, 0));
    }
    
    public void Next() {
        int previousHat = currentDisplayHat;

        // Wraps at both ends: with 30 hats, Next takes index 29 to 0 and Back takes 0 to 29.
        if (currentDisplayHat < lastHat) {
            currentDisplayHat = currentDisplayHat + 1;
        } else {
            currentDisplayHat = 0;
        }

        NextHat(previousHat);
    }

    public void Back() {
        int previousHat = currentDisplayHat;
        
        if (0 < currentDisplayHat) {
            currentDisplayHat = currentDisplayHat - 1;
        } else {
            currentDisplayHat = lastHat;
        }

        NextHat(previousHat);
    }

    private void SetHat(int hatNum) {
        hats[hatNum].SetActive(true);

        //first 27 hats can be bought
        if (hatNum < 27) {

            //hat locked
            if (PlayerPrefs.GetInt("isHatUnlocked" + hatNum.ToString()) <= 0) {
                // A locked buyable hat shows the purchase button and hides its callout behind
                // question marks until bought.
                purchaseHat.SetActive(true);
                calloutImage.sprite = questionMarks;
            }
            //hat unlocked
            else {
                ownedHat.SetActive(true);
                calloutImage.sprite = callouts[hatNum];
            }

        //last 3 is achievement hats
        } else {

            // Achievement hats can't be bought, so a locked one shows the locked panel rather than
            // the purchase button.
            if (PlayerPrefs.GetInt("isHatUnlocked" + hatNum.ToString()) <= 0) {
                lockedHat.SetActive(true);
                calloutImage.sprite = questionMarks;
            } else {
                ownedHat.SetActive(true);
                calloutImage.sprite = callouts[hatNum];
            }
        }

        SetPurchase();
    }

    //swaps to next hat, saving the last hat
    private void NextHat(int previousHat) {
        // All three panels are hidden first because SetHat only turns one on and never clears the
        // others.
        purchaseHat.SetActive(false);
        ownedHat.SetActive(false);
        lockedHat.SetActive(false);

        // Saved on every step so the next Start reopens the shop on this hat.
        PlayerPrefs.SetInt("currentDisplayHat", currentDisplayHat);

        hats[previousHat].SetActive(false);

        SetHat(currentDisplayHat);
    }

    private void SetPurchase() {
        coinCost.text = cost[currentDisplayHat].ToString();
        CheckCanPurchase();
    }

    private void CheckCanPurchase() {
        // An equal balance is enough: 500 coins buys a hat costing 500.
        if (PlayerPrefs.GetInt("totalCoins") >= cost[currentDisplayHat]) {
            purchaseHatButton.interactable = true;
        } else {
            purchaseHatButton.interactable = false;
        }
    }

    public void SwapBuyCoinsPanel() {
        if (buyCoinsPanel.activeSelf) {
            buyCoinsPanel.SetActive(false);
        } else {
            buyCoinsPanel.SetActive(true);
        }
    }

    public void BuyFewCoins() {
        // Rechecks after adding so the buy button unlocks at once if the pack now covers the shown
        // price.
        CoinGUI.PlusCoins(1000);

        CheckCanPurchase();
    }

    public void BuyAverageCoins() {
        CoinGUI.PlusCoins(2500);

        CheckCanPurchase();
    }

    public void BuyLotsCoins() {
        CoinGUI.PlusCoins(4000);

        CheckCanPurchase();
    }

    public void BuyHatWarning() {
        buyHatWarningPanel.SetActive(true);
    }
    
    /// <summary>
    /// Receives the confirmation answer. true charges the shown hat's cost through a negative
    /// PlusCoins, stores its unlock flag, bumps the counter, plays the sound and reveals the
    /// callout. Either answer closes the warning panel. The balance isn't checked here; the
    /// purchase button's interactable state from CheckCanPurchase gates the purchase.
    /// </summary>
    public void BuyHat(bool didBuy) {
        if (didBuy) {
            purchaseHat.SetActive(false);
            ownedHat.SetActive(true);

            CoinGUI.PlusCoins(cost[currentDisplayHat] * -1);
            
            PlayerPrefs.SetInt("isHatUnlocked" + currentDisplayHat.ToString(), 1);
            PlayerPrefs.SetInt("totalHatsUnlocked", PlayerPrefs.GetInt("totalHatsUnlocked") + 1);
            hatCounter.text = PlayerPrefs.GetInt("totalHatsUnlocked").ToString() + "/30";
            sounds[0].Play();
            calloutImage.sprite = callouts[currentDisplayHat];
        }

        buyHatWarningPanel.SetActive(false);
    }
}
