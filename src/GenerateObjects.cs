/*
 * Drives gameplay spawning. Start picks the rotation speed, spawn interval and hat and coin
 * thresholds from the loaded scene, then SpawnObjectsAndFire starts two endless loops after a
 * delay. SpawnObjects places one object per tick based on counters and Hats modes, and shortens
 * its interval as it goes. SpawnFire emits fire at a rate tied to Rotate's speed. Neither loop
 * spawns while the speed is not positive, and without the tutorial flag, spawning waits for
 * EndTutorial.
 */
using UnityEngine;
using System.Collections;

public class GenerateObjects : MonoBehaviour {

	private GameObject SheepCenter;
	private Hats Hats;
	private Rotate Rotate;
	public GameObject[] spawnedObjects;
	public GameObject wizardHatBox;
	
	private GameObject[] spawns;
	
	public GameObject fire;
	
	private GameObject fireSpawn;
	
	private float spawnRate = 0.21f;
	private float minSpawnTime = 0.038f;
	
	private int coinSpawnMin = 32;
	private int coinSpawnMax = 38;
	
	private int hatSpawnMin = 11;
	private int hatSpawnMax = 15;
	
	void Start () {
		SheepCenter = GameObject.Find("SheepCenter");
		Hats = gameObject.GetComponent<Hats>();
		Rotate = SheepCenter.GetComponent<Rotate>();
		spawns = GameObject.FindGameObjectsWithTag("spawnLocation");
		fireSpawn = GameObject.FindGameObjectWithTag("fireSpawn");
		
		if(Application.loadedLevelName == "Game"){
			if(PlayerPrefs.GetInt("Tutorial") == 1){
				// While plays is below 6, the game uses a slower speed and a longer interval.
				if(PlayerPrefs.GetInt("plays")<6){
					Rotate.SetSpeed(38f);
					spawnRate = 0.27f;
					StartCoroutine (SpawnObjectsAndFire(0.4f));
				}
				else{
					StartCoroutine (SpawnObjectsAndFire(0.15f));
				}
			}
			else{
				gameObject.GetComponent<MenuManager>().PlayTutorial();	
			}
		}else{//arcade levels	
			if(Application.loadedLevelName == "Arcade0")
			{
				Rotate.SetSpeed(50f);
				spawnRate = 0.15f;
				hatSpawnMin = 16;
				hatSpawnMax = 20;
				coinSpawnMin = 24;
				coinSpawnMax = 32;
				Hats.StartCoroutine("StartingHat", 11);
			}
			else if(Application.loadedLevelName == "Arcade1")
			{
				Rotate.SetSpeed(50f);
				spawnRate = 0.15f;
				coinSpawnMin = 3;
				coinSpawnMax = 4;
				hatSpawnMin = 13;
				hatSpawnMax = 15;
				Hats.StartCoroutine("StartingHat", 18);
			}
			else if(Application.loadedLevelName == "Arcade2")
			{
				Rotate.SetSpeed(50f);
				spawnRate = 0.15f;
				coinSpawnMin = 28;
				coinSpawnMax = 29;
				Hats.StartCoroutine("StartingHat", 20);
			}
			StartCoroutine (SpawnObjectsAndFire(0.03f));
		}
	}
	
	public void CoinSpawnMinus()
    {
        // Lowers both coin bounds by 3, for example from 32/38 to 29/35, and stops once the
        // minimum is 3 or less.
        if (coinSpawnMin > 3)
        {
			coinSpawnMin -= 3;
            coinSpawnMax -= 3;
        }
    }
	public void EndTutorial(){
		Rotate.SetSpeed(38f);
		spawnRate = 0.27f;
		StartCoroutine (SpawnObjectsAndFire(2.5f));
	}
	
	IEnumerator SpawnObjectsAndFire(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		StartCoroutine(SpawnObjects());
		StartCoroutine (SpawnFire());
	}

	
	IEnumerator SpawnFire()
	{
		while (true) {
			if(Rotate.GetSpeed() > 0){
				Instantiate(fire,fireSpawn.transform.position, fireSpawn.transform.rotation); 
			}
			if(Rotate.GetSpeed() <= 0f)
			{
				yield return new WaitForSeconds(0.03f);
			}
			else
			{
				// The fire interval is 9 divided by speed, so about 0.24 s at speed 38 and 0.18 s
				// at speed 50.
				yield return new WaitForSeconds (9f/Rotate.GetSpeed ());
			}
			
			if(Hats.GetMoreFire()){//moreFire
				Hats.IncrementFireCount();
			}
		}
	}
	
	
	IEnumerator SpawnObjects()
	{
		// With no mode bonuses and the default 11 to 14 draw, a start of 9 brings the first hat
		// between the fourth and seventh tick.
		int spawnHat = 9;
		int spawnCoin = 3;
		int spawnHookerSheep = 6;
		int spawnMiniSheep = 6;
		while (true) {
			if(Hats.GetIsHippie())
			{
				// Hippie mode zeroes the coin counter each tick, and every coin minimum is at
				// least 1, so no coins spawn.
				spawnCoin = 0;
			}
			if(Rotate.GetSpeed() > 0){
				Vector3 spawnLoc;
				GameObject newObject;
				
				GameObject spawnType;
				
				// Branches are checked in priority order, and Random.Range with ints excludes the
				// max.
				if(spawnHat > Random.Range(hatSpawnMin, hatSpawnMax))
				{
					if(Hats.GetIsWizard())
					{
						spawnType = wizardHatBox;
					}else{
						spawnType = spawnedObjects[0];
					}
					spawnHat = 0;
				}
				else if(spawnCoin > Random.Range(coinSpawnMin, coinSpawnMax))
				{
					// Each dapper coin uses up 10 of the count. The counter is then set to what
					// remains instead of 0, so a large count beats the drawn threshold and coins
					// follow on the next ticks.
					if(Hats.GetDapperCoinCount() > 0){
						Hats.DecrementDapperCoinCount(10);
						if(Hats.GetDapperCoinCount() > 50){
							spawnHat += 2;
						}
					}
					
					spawnType = spawnedObjects[5];
					spawnCoin = Hats.GetDapperCoinCount();
				}
				else if(Hats.GetMoreMines())
				{
					spawnType = spawnedObjects[4];
				}
				else if(Hats.GetMoreTrees())
				{
					spawnType = spawnedObjects[3];
				}
				else if(Hats.GetMoreSpikes())
				{
					spawnType = spawnedObjects[2];
				}
				else if(Hats.GetMoreRocks())//moreRock
				{
					spawnType = spawnedObjects[1];
				}
				else if(Hats.GetMorePillars())
				{
					spawnType = spawnedObjects[6];
				}
				else if(spawnMiniSheep > 7)
				{
					spawnMiniSheep = 0;
					spawnType = spawnedObjects[7];
				}
				else if(spawnHookerSheep > 12)
				{
					spawnHookerSheep = 0;
					spawnType = spawnedObjects[8];
				}
				else
				{
					// Picks a plain obstacle from index 1 up to Length-5. With nine prefabs, that
					// means indices 1 to 4.
					spawnType = spawnedObjects[Random.Range(1, spawnedObjects.Length-4)];
				}
				
				spawnHat++;
				if(Hats.GetDapperCoinCount() >= 50)
				{
					spawnCoin = Hats.GetDapperCoinCount();
				}else{
					spawnCoin++;
				}
				if(Hats.GetSpawnMiniSheep()){
					spawnMiniSheep++;	
				}else if(Hats.GetSpawnHookers()){
					spawnHookerSheep++;
				}
				// The mad hatter pins the counter at 16, above the default 11 to 14 draw, so a hat
				// spawns every tick. The other three modes add two extra steps per tick, which
				// makes hats roughly three times as frequent.
				if(Hats.GetIsMadhatter()){
					spawnHat = 16;
				}else if(Hats.GetFallOut() || Hats.GetMoreFire() || Hats.GetIsAnarchy()){
					spawnHat+=2;
				}
				spawnLoc = spawns[Random.Range(0,spawns.Length)].transform.position;
				
				newObject = Instantiate(spawnType, spawnLoc, spawnType.transform.rotation);
				newObject.transform.rotation = Quaternion.LookRotation(newObject.transform.position - SheepCenter.transform.position);
				if(spawnRate > minSpawnTime){
					// Each spawn shortens the interval by 100000^(rate − 0.960206). At 0.21 that
					// is about 0.00018 s. The step shrinks as the rate falls, and shortening stops
					// once the rate reaches minSpawnTime.
					spawnRate-=Mathf.Pow(100000,spawnRate-0.960206f);
				}
			}
			yield return new WaitForSeconds (spawnRate);
		}
	}
}
