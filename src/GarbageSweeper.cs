/*
 * Destroys anything entering its trigger, with two exceptions. Fire is spared while the more-fire
 * hat is on, and under anarchy objects are spared half the time.
 */
using UnityEngine;

public class GarbageSweeper : MonoBehaviour {

	private GameObject GameManager;
	private Hats Hats;
	
	void Start()
	{
		GameManager = GameObject.FindGameObjectWithTag("GameManager");
		Hats = GameManager.GetComponent<Hats>();
	}
	
    void OnTriggerEnter(Collider garbage)
    {  
		if(Hats!= null)
		{
			if(Hats.GetMoreFire())
			{
				if(garbage.name == "fire" || 
					garbage.name == "fireSpawn(Clone)")
				{
					return;
				}
			}
			if(Hats.GetIsAnarchy())
			{
				// Random.Range with ints excludes the max, so the roll is 1 or 2.
				int roll = Random.Range(1, 3);
				if(roll%2 == 0)
				{
					return;
				}
			}
		}
		Destroy(garbage.gameObject);
    }
}
