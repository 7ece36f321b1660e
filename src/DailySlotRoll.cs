/*
 * Shows the daily slot roll popup when the saved last-bonus date is behind the current one, and on
 * accepting stores the current date, sets isDailyRoll and loads the SlotMachine scene.
 */
using UnityEngine;
using System.Collections;

public class DailySlotRoll : MonoBehaviour {

	public GameObject dailySlotRoll;

	// Use this for initialization
	void Start () 
	{
		// The check is skipped until the first run has set "firstRun" to 1.
		if (PlayerPrefs.GetInt("firstRun") == 1)
			StartCoroutine(CheckDailySlot());
	}


	IEnumerator CheckDailySlot()
	{
		yield return new WaitForSeconds(.03f);

		// Year, month and day are compared separately, and any saved part lower than the current
		// part shows the popup.
		if (PlayerPrefs.GetInt("lastDailyBonusYear") < PlayerPrefs.GetInt("currentYear") 
		    || PlayerPrefs.GetInt("lastDailyBonusMonth") < PlayerPrefs.GetInt("currentMonth")
		    || PlayerPrefs.GetInt("lastDailyBonusDay") < PlayerPrefs.GetInt("currentDay"))
		{
			dailySlotRoll.SetActive(true);
		}
	}


	public void RollSlots()
	{
		// Saving the current date before loading keeps the popup hidden until a current part again
		// exceeds the saved one.
		PlayerPrefs.SetInt("lastDailyBonusYear", PlayerPrefs.GetInt("currentYear"));
		PlayerPrefs.SetInt("lastDailyBonusMonth", PlayerPrefs.GetInt("currentMonth"));
		PlayerPrefs.SetInt("lastDailyBonusDay", PlayerPrefs.GetInt("currentDay"));
		PlayerPrefs.SetInt("isDailyRoll", 1);

		Application.LoadLevel("SlotMachine");
	}


	public void Close()
	{
		Destroy(gameObject);
	}
}
