/*
 * Plays its sound at the saved sfx volume and flies toward flyToPoint at 3 units per second. When
 * it touches a collider whose parent is named tree, it plays that parent's animation.
 */
using UnityEngine;

public class Dragon : MonoBehaviour {
	
	public GameObject flyToPoint;
	
	void Start () {
		GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat ("sfxVolume");
		GetComponent<AudioSource>().Play();
	}
	
	void Update()
	{
		transform.position = Vector3.MoveTowards(transform.position, flyToPoint.transform.position, 3f * Time.deltaTime);
	}

    void OnTriggerEnter(Collider check)
    {
		if (check.transform.parent != null){
			GameObject parent = check.transform.parent.gameObject;
			if (parent.name == "tree") 
			{
				parent.GetComponent<Animation>().Play();
			}
		}
    }
}
