/*
 * Keeps the coin label in step with the saved totalCoins value, and PlusCoins both applies a
 * change to that total and shows it as a shrinking "+N" popup with a sound.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CoinGUI : MonoBehaviour 
{
	Text coinText, plusCoin;
	int startingSize;
	Color originalColor;
	AudioSource coinAudio;

	void Start () 
	{
		coinAudio = gameObject.GetComponent<AudioSource>();
		coinAudio.volume = PlayerPrefs.GetFloat("sfxVolume");

		coinText = GameObject.FindGameObjectWithTag("coinText").GetComponent<Text>();
		plusCoin = GameObject.FindGameObjectWithTag("plusCoin").GetComponent<Text>();
		originalColor = plusCoin.color;
		startingSize = plusCoin.fontSize;
	}


	void Update () 
	{
		// Rereads the saved total every frame, so coins that StatTracker adds also appear.
		coinText.text = PlayerPrefs.GetInt("totalCoins").ToString();
	}


	public Text GetCoinText()
	{
		return coinText;
	}



	public void PlusCoins(int coinAmount)
	{
		coinAudio.Play();

		if (coinAmount > 0)
		{
			plusCoin.color = originalColor;
			plusCoin.text = "+" + coinAmount.ToString();
		}
		else
		{
			// Zero and negative amounts land here and show in red with no plus sign.
			plusCoin.color = Color.red;
			plusCoin.text = coinAmount.ToString();
		}


		PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") + coinAmount);
		
		// A size other than the start size means a fade is running; stopping it by name works
		// because it was started by name.
		if (plusCoin.fontSize != startingSize)
			StopCoroutine("FadePlusCoin");
		
		StartCoroutine("FadePlusCoin");
	}



	IEnumerator FadePlusCoin()
	{
		plusCoin.fontSize = startingSize;

		// Shrinks one point per 0.01 s down to 3, so a start size of 30 takes 27 steps before the
		// text is cleared.
		while (plusCoin.fontSize > 3)
		{
			plusCoin.fontSize --;
			yield return new WaitForSeconds(.01f);
		}

		plusCoin.text = string.Empty; 
		plusCoin.fontSize = startingSize;
	}
}
