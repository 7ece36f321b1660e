/*
 * Creates one sheep at (0, 0, -5) on Awake and parents it under the assigned world center.
 */
using UnityEngine;

public class SpawnSheep : MonoBehaviour {

	public GameObject sheepCenter;
	public GameObject sheep;
	private GameObject currentSheep;

	void Awake () {
		currentSheep = Instantiate (sheep, new Vector3 (0, 0, -5), sheep.transform.rotation);
		currentSheep.transform.parent = sheepCenter.transform;
	}
}
