using UnityEngine;

public class SlotMachineCoin : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// Each falling coin adds one coin to the total when it appears.
		PlayerPrefs.SetInt ("totalCoins", PlayerPrefs.GetInt ("totalCoins") + 1);

		gameObject.GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("sfxVolume");

	}
	
	// Update is called once per frame
	void Update () {

		gameObject.transform.localPosition += Vector3.down * Time.deltaTime * 2;
		gameObject.transform.Rotate(new Vector3(0, 1, 0));

	}

	/// <summary>
	/// Removed once it falls off screen.
	/// </summary>
	void OnBecameInvisible () {
		Destroy(gameObject);
	}
}
