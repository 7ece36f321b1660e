/*
 * Turns the object so its forward axis follows fireLookAt's down and its up axis follows
 * fireLookAt's back. Awake aligns it once, and Update repeats this only while a camera can see it.
 */
using UnityEngine;

public class Fire : MonoBehaviour {

	private GameObject fireLookAt;
	private bool visible = true;
	
	void Awake () {
		fireLookAt = GameObject.FindGameObjectWithTag("fireLookAt");
		gameObject.transform.LookAt(transform.position + fireLookAt.transform.rotation * Vector3.down, fireLookAt.transform.rotation * Vector3.back);
	}
	
	void Update () {
		if(visible){
			gameObject.transform.LookAt(transform.position + fireLookAt.transform.rotation * Vector3.down, fireLookAt.transform.rotation * Vector3.back);
		}
	}
	
	void OnBecameVisible(){
		visible = true;
	}
	
	void OnBecameInvisible(){
		visible = false;
	}
}
