/*
 * A static counter shared by every instance rises on each Start and activates that instance's coin
 * on every 22nd one, then resets.
 */
using UnityEngine;

public class ActivateCoinAbove : MonoBehaviour {
	
	public GameObject coin;
	private static int coinSpawn;
	
	void Start()
	{
		coinSpawn++;
		if(coinSpawn > 21)
		{
			coin.SetActive(true);
			coinSpawn = 0;
		}
	}
}
