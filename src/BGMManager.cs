/*
 * Keeps one background-music object alive across scenes. It applies the saved bgmVolume to its
 * AudioSource and syncs the music slider when one is present.
 */
using UnityEngine;
using UnityEngine.UI;

public class BGMManager : MonoBehaviour {
	
	public Slider musicSlider;
	
	void OnLevelWasLoaded(int level)
	{
		if(level == 5)
		{
			musicSlider = GameObject.FindGameObjectWithTag("musicSlider").GetComponent<Slider>();
			musicSlider.value = PlayerPrefs.GetFloat("bgmVolume");
			ChangeVolume(PlayerPrefs.GetFloat("bgmVolume"));
		}
		// Resets pitch on every scene load so a changed pitch does not carry into the next scene.
		SetPitch(1.0f);
	}
	
	void Awake () {
		// The first instance tags itself bgm and persists. Copies created by later scene loads
		// destroy themselves.
		if(GameObject.FindGameObjectsWithTag("bgm").Length == 0){
			this.gameObject.tag = "bgm";
			DontDestroyOnLoad (gameObject);
		}
		else{
			Destroy (gameObject);
		}
		
		if(Application.loadedLevelName == "Options")
		{
			musicSlider = GameObject.FindGameObjectWithTag("musicSlider").GetComponent<Slider>();
		}
		// Writes a 0.25 default on first run so the later GetFloat reads have a value.
		if(!PlayerPrefs.HasKey("bgmVolume"))
		{
			PlayerPrefs.SetFloat("bgmVolume" ,0.25f);
		}
	}   
    void Start () {
		
		if(Application.loadedLevelName == "Menu" || Application.loadedLevelName == "Options")
		{
			if(musicSlider != null)
			{
				musicSlider.value = PlayerPrefs.GetFloat("bgmVolume");
			}
		}
		
		ChangeVolume(PlayerPrefs.GetFloat("bgmVolume"));
	}
	
	public void ChangeVolume(float value)
	{
		gameObject.GetComponent<AudioSource>().volume = value;
	}
	
	public void SetPitch(float value)
	{
		gameObject.GetComponent<AudioSource>().pitch = value;
	}
}
