/*
 * Rolls the object forward at a fixed 50 degrees per second.
 */
using UnityEngine;

public class RotateMenu : MonoBehaviour {
	//============================================
	private float rotateSpeed = 50.0f;


	void Update () {
		transform.Rotate(Vector3.right, rotateSpeed*Time.deltaTime);
	}
}
