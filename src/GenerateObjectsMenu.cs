/*
 * Spawns decorative objects at random spawn points every 0.18 s, each turned to face away from
 * SheepCenter. Index 0 comes on a fixed cycle, and the rest are picked at random from index 1
 * upward.
 */
using UnityEngine;
using System.Collections;

public class GenerateObjectsMenu : MonoBehaviour {

	private GameObject SheepCenter;
	public GameObject[] spawnedObjects;
	
	private GameObject[] spawns;
	
	private float spawnRate = 0.18f;
	
	void Start () {
		SheepCenter = GameObject.Find("SheepCenter");
		spawns = GameObject.FindGameObjectsWithTag("spawnLocation");
		StartCoroutine (SpawnObjects());
	}

	
	IEnumerator SpawnObjects()
	{
		// Starting at 4 puts the first index-0 object on the fourth spawn, and then one on every
		// seventh spawn.
		int spawnHat = 4;
		while (true) {
			
			GameObject spawnType;
			
			if(spawnHat >= 7)
			{	
				spawnType = spawnedObjects[0];
				spawnHat = 0;
			}
			else
			{
				spawnType = spawnedObjects[Random.Range(1, spawnedObjects.Length)];
			}
			spawnHat++;
			Vector3 spawnLoc = spawns[Random.Range(0,spawns.Length)].transform.position;
			
			GameObject newObject = Instantiate(spawnType, spawnLoc, spawnType.transform.rotation);

			newObject.transform.rotation = Quaternion.LookRotation(newObject.transform.position - SheepCenter.transform.position);
			
			yield return new WaitForSeconds (spawnRate);
		}
	}
}
