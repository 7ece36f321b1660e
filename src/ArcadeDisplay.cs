/*
 * Runs the arcade-mode picker, showing one entry of arcades at a time. The current index is stored
 * in PlayerPrefs as currentDisplayArcade, so the choice survives scene loads. SetArcade uses the
 * unlock flag and totalCoins to decide what the entry shows, and it turns this object's collider
 * on only when the mode can be paid for. Clicking the collider charges the cost and closes the
 * curtains into the arcade scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ArcadeDisplay : MonoBehaviour {
	
	public GameObject coinGUI;
	private GameObject curtains;
	private SceneTransitions SceneTransitions;
	public Text coinCost;
	public GameObject playButton;
	private Button playButtonActual;
	public GameObject lockImage;
	public GameObject buyCoinsPanel;
	public GameObject hsPanel;
	public GameObject[] arcades;
	/// <summary>
	/// Costs are kept as negative numbers. SetArcade treats a mode as affordable when totalCoins is
	/// at least the negated cost, and PlayArcade passes the value unchanged to PlusCoins. For
	/// example, -500 needs 500 coins.
	/// </summary>
	public int[] cost;
	public Text arcadeCounter;
	public Text arcadeHighScore;
	
	private int currentDisplayArcade;
	private int lastArcade;
	private CoinGUI CoinGUI;
	
	void Start () 
	{
		curtains = GameObject.FindGameObjectWithTag("curtainCanvas");
		CoinGUI = coinGUI.GetComponent <CoinGUI>();
		playButtonActual = playButton.GetComponent<Button>();
		SceneTransitions =  curtains.GetComponent <SceneTransitions>();
		
		currentDisplayArcade = PlayerPrefs.GetInt("currentDisplayArcade");
		SetArcade(currentDisplayArcade);
		// Only Next and Back read this, so it is safe to set it after the first SetArcade call.
		lastArcade = arcades.Length-1;
		
		arcadeCounter.text = PlayerPrefs.GetInt("arcadeModesUnlocked").ToString() + "/3";
		
		StartCoroutine (ArcadePlayDelay());
	}
	
	IEnumerator ArcadePlayDelay()
	{
		// SetArcade leaves the collider off while the curtains are closed, even for a playable
		// arcade. This polls until they open, then matches the collider to the play button.
		while(SceneTransitions.curtainsClosed == true)
		{
			yield return new WaitForSeconds(0.05f);
		}
		GetComponent <Collider>().enabled = playButtonActual.interactable;
	}
	
	public void Next()
	{
		int previousArcade = currentDisplayArcade;
		// The index wraps around. With three arcades, Next from 2 goes to 0, and Back from 0 goes
		// to 2.
		if(currentDisplayArcade < lastArcade)
		{
			currentDisplayArcade++;
		}
		else
		{
			currentDisplayArcade = 0;
		}
		
		NextArcade(previousArcade);
	}
	
	public void Back()
	{
		int previousArcade = currentDisplayArcade;
		if(0 < currentDisplayArcade)
		{
			currentDisplayArcade--;
		}
		else
		{
			currentDisplayArcade = lastArcade;
		}
		
		NextArcade(previousArcade);
	}
	
	void SetArcade(int arcadeNum)
	{
		arcades[arcadeNum].SetActive(true);
		if(PlayerPrefs.GetInt("isArcadeUnlocked" + arcadeNum.ToString()) >= 1)
		{
			lockImage.SetActive(false);
			hsPanel.SetActive(true);
			playButton.SetActive(true);
			
			if(PlayerPrefs.GetInt("totalCoins") >= cost[arcadeNum] * -1)
			{
				playButtonActual.interactable = true;
				if(SceneTransitions.curtainsClosed == false){
					GetComponent <Collider>().enabled = true;
				}
			}
			else
			{
				playButtonActual.interactable = false;
				GetComponent <Collider>().enabled = false;
			}
		}
		else
		{
			lockImage.SetActive(true);
			hsPanel.SetActive(false);
			playButton.SetActive(false);
			playButtonActual.interactable = false;
			GetComponent <Collider>().enabled = false;
		}
		coinCost.text = (cost[arcadeNum]).ToString();
		arcadeHighScore.text = "High Score\n" + PlayerPrefs.GetInt("hsArcade"+currentDisplayArcade.ToString());
	}
	
	void NextArcade(int previousArcade)
	{
		// Saves the index before redrawing so a reloaded picker opens on the same arcade. It also
		// hides the old entry so only one is active.
		PlayerPrefs.SetInt("currentDisplayArcade", currentDisplayArcade);
		arcades[previousArcade].SetActive(false);
		SetArcade(currentDisplayArcade);
	}
	
	public void SwapBuyCoinsPanel()
	{
		if(buyCoinsPanel.activeSelf)
		{
			buyCoinsPanel.SetActive(false);
			// The collider stays off while the buy panel is open, so clicks there cannot start a
			// game.
			GetComponent <Collider>().enabled = playButtonActual.interactable;
		}
		else
		{
			buyCoinsPanel.SetActive(true);
			GetComponent <Collider>().enabled = false;
		}
	}
	
	public void PlayArcade()
	{
		CoinGUI.PlusCoins(cost[currentDisplayArcade]);
		// The scene index is 7 plus the arcade index, so arcade 2 loads scene 9.
		SceneTransitions.StartCloseCurtains(7+currentDisplayArcade);
	}
	
	public void BuyFewCoins()
	{
		CoinGUI.PlusCoins(1000);
		// Redraws so the play button and collider reflect the new balance.
		SetArcade(currentDisplayArcade);
	}
	
	public void BuyAverageCoins()
	{
		CoinGUI.PlusCoins(2500);
		SetArcade(currentDisplayArcade);
	}
	
	public void BuyLotsCoins()
	{
		CoinGUI.PlusCoins(4000);
		SetArcade(currentDisplayArcade);
	}
	
	void OnMouseDown()
	{
		// The collider is disabled first so more clicks during the curtain close cannot charge the
		// cost again.
		GetComponent <Collider>().enabled = false;
		PlayArcade();
	}
}
