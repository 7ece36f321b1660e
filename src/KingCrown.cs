/*
 * Has a one-in-three chance to spawn a grail copy when the crown appears, and destroys that copy
 * along with the crown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class KingCrown : MonoBehaviour
{
	GameObject GameManager;
	public Sprite punchlineImage;
	public GameObject grail;
	GameObject spawnedGrail;

	void Awake () 
	{
		GameManager = GameObject.FindGameObjectWithTag("GameManager");
		// The integer Range excludes its maximum, so randNum is 0, 1 or 2, and only 0 spawns a
		// grail.
		int randNum = UnityEngine.Random.Range(0,3);
		if(randNum == 0)
		{
			// The copy takes the prefab's own position and rotation.
			spawnedGrail = Instantiate(grail,grail.transform.position,grail.transform.rotation);
		}
	}

	void Start()
	{
		GameManager.GetComponent<PunchlineImage>().ChangeImage(punchlineImage);
	}

	void OnDestroy()
	{
		// spawnedGrail stays null when no grail was spawned.
		if(spawnedGrail != null)
		{
			Destroy(spawnedGrail);
		}
	}
}
