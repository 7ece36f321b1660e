/*
 * Removes its game object 0.4 seconds after it starts.
 */
using UnityEngine;
using System.Collections;

public class DestroyObject : MonoBehaviour {

	void Start () {
		StartCoroutine (Destroy());
	}
	
	IEnumerator Destroy()
	{
		yield return new WaitForSeconds(0.4f);
		Destroy(gameObject);
	}
}
