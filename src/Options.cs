/*
 * Drives the options screen. Start finds the coin, music and sound objects by tag and rebuilds the
 * frame-rate, tutorial, mute-mark and ad-free button state from PlayerPrefs. The public handlers
 * write each change back under the same keys Start reads, so the screen matches the saved state on
 * the next load. Promo codes pay out coins through a coroutine. The social-link methods choose a
 * browser-window, app-scheme or plain-URL path by platform, and share the started and isPaused
 * flags with OnApplicationPause.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Options : MonoBehaviour {
	//=========================================================================
	private GameObject coinCanvas;
	/// <summary>
	/// Found in Start through the object tagged coinCanvas; RemoveAds uses it to deduct coins.
	/// </summary>
	private CoinGUI CoinGUI;
	/// <summary>
	/// ChangeFPS decides the next rate by which of the three markers is active, so if none is
	/// active it does nothing.
	/// </summary>
	public GameObject fps60;
	public GameObject fps30;
	public GameObject fps20;
	//=========================================================================
	//Sound//
	public GameObject xSound;
	public GameObject xMusic;
	//Tutorial//
	public Text tutorialTxt;
	public Slider sfxSlider;
	public Slider bgmSlider;
	/// <summary>
	/// These stay null if no object carries the matching tag, and the slider handlers then ignore
	/// every change.
	/// </summary>
	private GameObject BGMManager;
	private GameObject SFXManager;
	//Promo Codes//
	public string[] promoCodes;
	/// <summary>
	/// Prefab that SpawnCoins instantiates for half of a promo payout.
	/// </summary>
	public GameObject coin;								//Spooky Coin
	public GameObject coinSpawn;
	//Credits//
	public GameObject creditsPanel;
	//ad-free//
	public GameObject adFreePanel;
	public Button adButton;
	public Image adFreeX;
	public Text adFreeCost;
	//IN APP STORE-LIES
	private bool isPaused = false;
	/// <summary>
	/// started blocks a second app-link coroutine for one second; isPaused mirrors the last
	/// OnApplicationPause call.
	/// </summary>
	private bool started = false;


	/// <summary>
	/// Starts as opaque white and only gets its alpha zeroed in Start, so it hides the mute marks
	/// only after Start has run.
	/// </summary>
	Color transparent = Color.white;
	/// <summary>
	/// Grey, half-alpha tint for the ad-free mark when the purchase is unavailable.
	/// </summary>
	Color disabled = new Color(0.78f, 0.78f, 0.78f, .5f);
	//=========================================================================

	void Start () {
		//Coins//
		coinCanvas = GameObject.FindGameObjectWithTag("coinCanvas");
		CoinGUI = coinCanvas.GetComponent<CoinGUI>();
		//sfx & bgm//
		BGMManager = GameObject.FindGameObjectWithTag("bgm");
		SFXManager = GameObject.FindGameObjectWithTag("sfx");
		//Frame Rate//
		SetFPS();
		//Tutorial//
		SetTutorialText();
		//Options//
		transparent.a = 0;
		// A missing key reads as 0, so each mute mark stays visible until a positive volume has
		// been saved.
		if(PlayerPrefs.GetFloat("sfxVolume") > 0.0f){
			xSound.GetComponent<Image>().color = transparent;
		}
		if(PlayerPrefs.GetFloat("bgmVolume") > 0.0f){
			xMusic.GetComponent<Image>().color = transparent;
		}
		//Ad-free//
		if(PlayerPrefs.GetInt("adFree") >= 1){
			// A saved purchase takes priority; otherwise 1000 saved coins unlock the button, and
			// fewer show the price instead.
			DisableAdButton("Purchased");
		} else if(PlayerPrefs.GetInt("totalCoins") >= 1000){
			adButton.interactable = true;
		} else {
			DisableAdButton("1000 Coins");
		}
	}

//==================================================================================================

	void DisableAdButton(string text){
		adFreeCost.text = text;
		adFreeX.color = disabled;
		adButton.interactable = false;
	}

	/// <summary>
	/// Saves the slider value, passes it to the music manager and shows the mute mark only at
	/// exactly zero.
	/// </summary>
	public void MusicSliderChanged(){
		if(BGMManager != null){
			PlayerPrefs.SetFloat("bgmVolume", bgmSlider.value);
			BGMManager.GetComponent<BGMManager>().ChangeVolume(bgmSlider.value);
			if(PlayerPrefs.GetFloat("bgmVolume") > 0.0f){
				xMusic.GetComponent<Image>().color = transparent;
			} else {
				xMusic.GetComponent<Image>().color = Color.white;
			}
		}
	}

	/// <summary>
	/// Same flow as the music slider, but for sound effects and the sound mute mark.
	/// </summary>
	public void SfxSliderChanged(){
		if(SFXManager != null){
			PlayerPrefs.SetFloat("sfxVolume", sfxSlider.value);
			SFXManager.GetComponent<SFXManager>().ChangeVolume(sfxSlider.value);
			if(PlayerPrefs.GetFloat("sfxVolume") > 0.0f){
				xSound.GetComponent<Image>().color = transparent;
			} else {
				xSound.GetComponent<Image>().color = Color.white;
			}
		}
	}

	/// <summary>
	/// A Tutorial value of 0, which is also what an unset key reads as, means the tutorial is on.
	/// </summary>
	void SetTutorialText(){	
		if(PlayerPrefs.GetInt("Tutorial") == 0){
			tutorialTxt.text = "Tutorial: On";
		} else {
			tutorialTxt.text = "Tutorial: Off";
		}
	}

	public void SwapTutorial(){
		if(PlayerPrefs.GetInt("Tutorial") == 0){
			PlayerPrefs.SetInt("Tutorial", 1);
			SetTutorialText();
		} else {
			PlayerPrefs.SetInt("Tutorial", 0);
			SetTutorialText();
		}
	}

	/// <summary>
	/// Cycles 60 → 30 → 20 → 60, applying the rate at once, saving it and moving the active marker
	/// to match.
	/// </summary>
	public void ChangeFPS(){
		if(fps60.activeSelf){
			Application.targetFrameRate = 30;
			PlayerPrefs.SetInt("FrameRate", 30);
			fps30.SetActive(true);
			fps60.SetActive(false);
		} else if(fps30.activeSelf){
			Application.targetFrameRate = 20;
			PlayerPrefs.SetInt("FrameRate", 20);
			fps20.SetActive(true);
			fps30.SetActive(false);
		} else if(fps20.activeSelf){
			Application.targetFrameRate = 60;
			PlayerPrefs.SetInt("FrameRate", 60);
			fps60.SetActive(true);
			fps20.SetActive(false);
		} 
	}

	/// <summary>
	/// Only moves the markers and does not set Application.targetFrameRate; a saved value other
	/// than 20 or 30, unset included, leaves the markers as they are.
	/// </summary>
	public void SetFPS(){
		if(PlayerPrefs.GetInt("FrameRate") == 20){
			fps60.SetActive(false);
			fps20.SetActive(true);
		} else if(PlayerPrefs.GetInt("FrameRate") == 30){
			fps60.SetActive(false);
			fps30.SetActive(true);
		}
	}

	/// <summary>
	/// Toggles between 0 and 0.5 and stores the value itself; MuteMusic toggles between 0 and 0.25
	/// but only sets the slider.
	/// </summary>
	public void MuteSound(){
		if(PlayerPrefs.GetFloat("sfxVolume") > 0.0f){
			xSound.GetComponent<Image>().color = Color.white;
			PlayerPrefs.SetFloat("sfxVolume", 0.0f);
			sfxSlider.value = 0.0f;
		} else {
			xSound.GetComponent<Image>().color = transparent;
			PlayerPrefs.SetFloat("sfxVolume", 0.5f);
			sfxSlider.value = 0.5f;
		}
	}

	public void MuteMusic(){
		if(PlayerPrefs.GetFloat("bgmVolume") > 0.0f){
			xMusic.GetComponent<Image>().color = Color.white;
			bgmSlider.value = 0.0f;
		} else {
			xMusic.GetComponent<Image>().color = transparent;
			bgmSlider.value = 0.25f;
		}
	}

	/// <summary>
	/// Ignored while the field is disabled, which it is during a payout. The text is lowercased
	/// before matching promoCodes, and each code is redeemed once through its own key, "promoCodes"
	/// plus the code. Three named codes pay 666, 777 or 1000 and any other listed code pays 150;
	/// text not in the list does nothing.
	/// </summary>
	public void PromoCode(InputField input){
			if(input.enabled){
			string code = input.text.ToLower();
			for(int i=0; i<promoCodes.Length; i++){
				if(promoCodes[i] == code){
					if(PlayerPrefs.GetInt("promoCodes" + code) == 0){
						PlayerPrefs.SetInt("promoCodes" + code, 1);
						input.enabled = false;
						if(code == "playerlovessatan"){
							StartCoroutine(SpawnCoins(666, input));
						} else if(code == "sheepisqueen"){
							StartCoroutine(SpawnCoins(777, input));
						} else if(code == "hailpopesatan"){
							StartCoroutine(SpawnCoins(1000, input));
						} else {
							StartCoroutine(SpawnCoins(150, input));
						}
						break;
					} else {
						// A reused code replaces the field text, and the caret is moved to its
						// end.
						input.text = "Already Used!!!";
						input.MoveTextEnd(false);
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Even iterations spawn a coin up to 2 units either side of coinSpawn on x; odd ones add one
	/// to totalCoins directly. For 666, 333 coins spawn and 333 are banked, with waits of 666 ×
	/// 0.015 ≈ 10 s at least before the field is enabled again.
	/// </summary>
	IEnumerator SpawnCoins(int numCoins, InputField input){
		Vector3 spawnHolder = coinSpawn.transform.position;
		for(int i=0; i<numCoins; i++){
			if(i%2 == 0){
				Instantiate(coin, new Vector3(Random.Range(spawnHolder.x - 2, spawnHolder.x + 2), spawnHolder.y, spawnHolder.z), coin.transform.rotation);
			} else {
				PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") + 1);
			}
			yield return new WaitForSeconds(0.015f);
		}
		input.enabled = true;
	}


	public void ShowCredits(){
		if(creditsPanel.activeSelf){
			creditsPanel.SetActive(false);
		} else {
			creditsPanel.SetActive(true);
		}
	}


	//AD-FREE//
	public void SwapAdFreePanel(){
		if(adFreePanel.activeSelf){
			adFreePanel.SetActive(false);
		} else {
			adFreePanel.SetActive(true);
		}
	}

	/// <summary>
	/// Sets the flag, subtracts 1000 coins through CoinGUI, locks the button and closes the panel
	/// by toggling it.
	/// </summary>
	public void RemoveAds(){
		PlayerPrefs.SetInt("adFree", 1);
		CoinGUI.PlusCoins(-1000);
		DisableAdButton("Purchased");
		SwapAdFreePanel();
	}

	//IN APP STORE-LIES//
	public void LORLEDORFaceBook(){
		// Web-player builds open the page in a named browser window through JavaScript, iPhone
		// tries the native app first, and all other platforms open the web address.
		if(Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer){
			Application.ExternalEval("window.open('https://FaceBook.com/ExampleStudio','LORLEDOR')");
		} else if(Application.platform == RuntimePlatform.IPhonePlayer){
			StartCoroutine(OpenFaceBookApp(true));
		} else {
			Application.OpenURL("https://FaceBook.com/ExampleStudio");
		}
	}
	public void LORLEDORTwitter(){
		if(Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer){
			Application.ExternalEval("window.open('https://twitter.com/ExampleStudio','LORLEDOR')");
		} else if(Application.platform == RuntimePlatform.IPhonePlayer){
			StartCoroutine(OpenTwitterApp(true));
		} else {
			Application.OpenURL("https://twitter.com/ExampleStudio");
		}
	}
	public void QUARORIOFaceBook(){
		if(Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer){
			Application.ExternalEval("window.open('https://FaceBook.com/ExamplePartner','QUARORIO')");
		} else if(Application.platform == RuntimePlatform.IPhonePlayer){
			StartCoroutine(OpenFaceBookApp(false));
		} else {
			Application.OpenURL("https://FaceBook.com/ExamplePartner");
		}
	}
	public void QUARORIOTwitter(){
		if(Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer){
			Application.ExternalEval("window.open('https://twitter.com/ExamplePartnerDev','QUARORIO')");
		} else if(Application.platform == RuntimePlatform.IPhonePlayer){
			StartCoroutine(OpenTwitterApp(false));
		} else {
			Application.OpenURL("https://twitter.com/ExamplePartnerDev");
		}
	}
	/// <summary>
	/// While started is set, repeat calls within one second do nothing. After the app link is
	/// opened, the web page is opened as well unless isPaused is already true, in which case only
	/// the flag is cleared.
	/// </summary>
	IEnumerator OpenFaceBookApp(bool isLORLEDOR){
		if(!started){
			started = true;

			if(isLORLEDOR){
				Application.OpenURL("fb://profile/100000000000001");
			} else {
				Application.OpenURL("fb://profile/100000000000002");
			}
			
			if(isPaused){
				isPaused = false;
			} else {
				if(isLORLEDOR){
					Application.OpenURL("https://FaceBook.com/ExampleStudio");
				} else {
					Application.OpenURL("https://FaceBook.com/ExamplePartner");
				}
			}
			yield return new WaitForSeconds(1.0f);

			started = false;
		}
	}
	/// <summary>
	/// Same flow as OpenFaceBookApp, with the app scheme and web page chosen by the flag.
	/// </summary>
	IEnumerator OpenTwitterApp(bool isLORLEDOR){
		if(!started){
			started = true;

			if(isLORLEDOR){
				Application.OpenURL("twitter:///user?screen_name=examplestudio");
			} else {
				Application.OpenURL("twitter:///user?screen_name=examplepartnerdev");
			}
			
			if(isPaused){
				isPaused = false;
			} else {
				if(isLORLEDOR){
					Application.OpenURL("https://twitter.com/ExampleStudio");
				} else {
					Application.OpenURL("https://twitter.com/ExamplePartnerDev");
				}
			}
			yield return new WaitForSeconds(1.0f);

			started = false;
		}
	}

	/// <summary>
	/// Keeps isPaused current for the two app-link coroutines.
	/// </summary>
	void OnApplicationPause(bool pauseStatus){
		isPaused = pauseStatus;
	}
	//=========================================================================
}
