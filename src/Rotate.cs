/*
 * Rolls the attached object forward at a speed that a coroutine raises once a second, and lets the
 * player steer it left or right and make the sheep jump by keys, axes or touch. When the tutorial
 * is on, each control only works from its MenuManager.tutorialStep, and its first use at that step
 * moves the tutorial to the next step. Other scripts change the speeds through the setters; the
 * preset turn speeds are derived from the starting one in Start.
 */
using UnityEngine;
using System.Collections;

public class Rotate : MonoBehaviour {
	//GameManager and stuffs
	private GameObject GameManager;
	private MenuManager MenuManager;
	private Hats Hats;
	public GameObject sheep;
	//============================================
	private float rotateSpeed = 40.0f;
	private float turnSpeed = 110.0f;
	private float startTurnSpeed;
	private float raptorTurnSpeed;
	private float spaceTurnSpeed;
	private float chefTurnSpeed;
	/// <summary>
	/// Axis dead zone for steering and for the tutorial jump.
	/// </summary>
	private float sensitivity = 0.08f;

	private Vector2 startPos;
	private Vector2 direction;
	//for Mobile
	private bool directionChosen;


	void Start () {
		// With turnSpeed 110 this gives raptor 185.9, space 80 and chef 85, all fixed once Start
		// has run.
		startTurnSpeed = turnSpeed;
		raptorTurnSpeed = startTurnSpeed * 1.69f;
		spaceTurnSpeed = startTurnSpeed - 30.0f;
		chefTurnSpeed = startTurnSpeed - 25.0f;
		StartCoroutine (IncreaseRotateSpeed ());
		
		GameManager = GameObject.FindGameObjectWithTag ("GameManager");
		MenuManager = GameManager.GetComponent<MenuManager> ();
		Hats = GameManager.GetComponent<Hats> ();
		sheep = GameObject.FindGameObjectWithTag("sheep");
	}
	
	
	void Update () {
		// At zero speed all input is ignored, though the roll below still runs.
		if(rotateSpeed > 0.0f){
			//DESKTOP CONTROLS
			if(PlayerPrefs.GetInt("Tutorial") == 0){
				// Left turns work from step 0, and the first one at step 0 calls StepTwo.
				if((Input.GetKey("left") || Input.GetKey("a") || Input.GetAxis ("Horizontal") <= -sensitivity) && MenuManager.tutorialStep >= 0){
					transform.Rotate (Vector3.forward, turnSpeed*Time.deltaTime);
					if(MenuManager.tutorialStep == 0){
						MenuManager.StepTwo();
					}
				} else if(Input.GetKey("right") || Input.GetKey("d") || Input.GetAxis ("Horizontal") >= sensitivity){
					// Right turns need step 1 or later, and the first one at step 1 calls
					// StepThree.
					if(MenuManager.tutorialStep >= 1){
						transform.Rotate (Vector3.back, turnSpeed*Time.deltaTime);
						if(MenuManager.tutorialStep == 1){
							MenuManager.StepThree();
						}
					}
				}
				// Keys only count on the frame they go down, but the axis test holds on every
				// frame it is pushed, so a held stick calls StartJump again and again.
				if(Input.GetKeyDown("space") || Input.GetKeyDown("w") || Input.GetKeyDown("up") || Input.GetAxis ("Vertical") >= sensitivity){
					if(MenuManager.tutorialStep >= 2){
						sheep.GetComponent<Sheep>().StartJump();
						if(MenuManager.tutorialStep == 2){
							MenuManager.StepFour();
						}
					}
				}
			//TOUCH CONTROLS
				if(Input.touchCount == 1){
					Touch touch = Input.GetTouch(0);

					// A single touch steers by screen half; a touch exactly on the midline does
					// nothing.
					if(touch.position.x < Screen.width/2){
						if(MenuManager.tutorialStep >= 0){
							transform.Rotate (Vector3.forward, turnSpeed*Time.deltaTime);
							if(MenuManager.tutorialStep == 0){
								MenuManager.StepTwo();
							}
						}
					} else if(touch.position.x > Screen.width/2){
						if(MenuManager.tutorialStep >= 1){
							transform.Rotate (Vector3.back, turnSpeed*Time.deltaTime);
							if(MenuManager.tutorialStep == 1){
								MenuManager.StepThree();
							}
						}
					}
				} else if (Input.touchCount == 2){
					// Two touches call StartJump on every frame they stay down.
					if(MenuManager.tutorialStep >= 2){
						sheep.GetComponent<Sheep>().StartJump();
						if(MenuManager.tutorialStep == 2){
							MenuManager.StepFour();
						}
					}
				}
				//no tutorial-stuffs
			} else {
				//Desktop Controls
				if(Input.GetKey("left") || Input.GetKey("a") || Input.GetAxis ("Horizontal") <= -sensitivity){
					transform.Rotate (Vector3.forward, turnSpeed*Time.deltaTime);
				} else if(Input.GetKey("right") || Input.GetKey("d") || Input.GetAxis ("Horizontal") >= sensitivity){
					// While Hats.GetLeftOnly is true, right turns are blocked for keys and touch
					// alike.
					if(!Hats.GetLeftOnly()){
						transform.Rotate (Vector3.back, turnSpeed*Time.deltaTime);
					}
				}
				// Outside the tutorial the vertical axis must pass 0.5 in either direction to
				// jump.
				if(Input.GetKeyDown("space") || Input.GetKeyDown("up") || Input.GetKeyDown("w") || Input.GetAxis ("Vertical") <= -0.5f || Input.GetAxis ("Vertical") >= 0.5f){
					sheep.GetComponent<Sheep>().StartJump();
				}
				//Swipe Controls
				if(Input.touchCount == 1){
					Touch touch = Input.GetTouch(0);

					if(touch.position.x < Screen.width/2){
						transform.Rotate (Vector3.forward, turnSpeed*Time.deltaTime);
					//right
					} else if(touch.position.x > Screen.width/2){
						if(!Hats.GetLeftOnly()){
							transform.Rotate (Vector3.back, turnSpeed*Time.deltaTime);
						}
					}
				} else if (Input.touchCount == 2){
					sheep.GetComponent<Sheep>().StartJump();
				}
			}
		}

		// Applied every frame whatever the input.
		transform.Rotate(Vector3.right, rotateSpeed*Time.deltaTime);
	}


	IEnumerator IncreaseRotateSpeed () {
		while (true) {
			if (rotateSpeed > 0) {
				// Growth slows as speed rises: at 16.7807 the step is 1, and at 40 it is
				// 0.933033^23.2193 ≈ 0.2 per second.
				rotateSpeed += Mathf.Pow (0.933033f, (rotateSpeed - 16.7807f));
			}
			yield return new WaitForSeconds(1.0f);
		}
	}


	/// <summary>
	/// A value of 0 or below freezes the ramp and the steering; a positive value resumes both.
	/// </summary>
	public void SetSpeed(float newFloat){
		rotateSpeed = newFloat;
	}

	public float GetSpeed(){
		return rotateSpeed;
	}

	public void SetTurnSpeed(float newFloat){
		turnSpeed = newFloat;
	}
	public void SetTurnSpeedSpace(){
		turnSpeed = spaceTurnSpeed;
	}
	public void SetTurnSpeedRaptor(){
		turnSpeed = raptorTurnSpeed;
	}
	public void SetTurnSpeedChef(){
		turnSpeed = chefTurnSpeed;
	}
	public void ResetTurnSpeed(){
		turnSpeed = startTurnSpeed;
	}
	public float GetTurnSpeed(){
		return turnSpeed;
	}
	public float GetStartTurnSpeed(){
		return startTurnSpeed;
	}
	public float GetRaptorTurnSpeed(){
		return raptorTurnSpeed;
	}
	public float GetSpaceTurnSpeed(){
		return spaceTurnSpeed;
	}
	public float GetChefTurnSpeed(){
		return chefTurnSpeed;
	}
}
