/*
 * Keeps one sound-effects object alive across scenes and routes each effect to a fixed
 * AudioSource. Source 0 plays general effects, 1 interface sounds, 2 deaths and 3 hat pickups, and
 * coins use a source added in Awake. A new clip on a busy source cuts off the one playing.
 * ChangeVolume sets all five sources to the saved sfxVolume. Hat sounds play on the hat's own
 * source instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class SFXManager : MonoBehaviour {

	public Slider sfxSlider;
	
	public AudioClip hatPickUp;
	public AudioClip[] rockBreak;
	public AudioClip[] spikePain;
	public AudioClip treeCut;
	public AudioClip mineDeath;
	public AudioClip spikeDeath;
	public AudioClip falloutDeath;  
	public AudioClip rockDeath;
	public AudioClip fireDeath;
	public AudioClip sheepRevive;
	public AudioClip jump;
	public AudioClip mlady;
	public AudioClip hover;
	public AudioClip select;
	public AudioClip eagleCry;
	public AudioClip mineExplode;
	public AudioClip nukeCountDown;
	public AudioClip[] coinPickUp;
	public AudioClip[] nom;
	
	public AudioSource coinPickUpSource;
	
	private AudioSource sheepAudio;
	private AudioSource[] mainAudioSources;
	private AudioSource mainAudio;
	private AudioSource guiAudio;
	private AudioSource deathAudio;
	private AudioSource hatBoxPickUp;
	
	void OnLevelWasLoaded(int level)
	{
		// Only the persisting instance tagged sfx reacts. It stops any death sound left from the
		// previous scene, and in scene 5 it rebinds the slider found by tag.
		if(this.gameObject.tag == "sfx")
			{
					deathAudio.Stop();
					if(level == 5)
					{
						sfxSlider = GameObject.FindGameObjectWithTag("sfxSlider").GetComponent<Slider>();
						sfxSlider.value = PlayerPrefs.GetFloat("sfxVolume");
						ChangeVolume(PlayerPrefs.GetFloat("sfxVolume"));
					}
			}
	}
	
	void Awake () {
		// The object needs at least four AudioSources, in this order, or indexing throws here.
		mainAudioSources = GetComponents<AudioSource>();
		mainAudio = mainAudioSources[0];
		guiAudio = mainAudioSources[1];
		deathAudio = mainAudioSources[2];
		hatBoxPickUp = mainAudioSources[3];
		
		// The first instance persists. Later copies destroy themselves at the end of the frame, so
		// the rest of Awake still runs for them.
		if(GameObject.FindGameObjectsWithTag("sfx").Length == 0){
			this.gameObject.tag = "sfx";
			DontDestroyOnLoad (gameObject);
		}
		else{
			Destroy (gameObject);
		}
		
		if(Application.loadedLevelName == "Options")
		{
			sfxSlider = GameObject.FindGameObjectWithTag("sfxSlider").GetComponent<Slider>();
		}
		if(!PlayerPrefs.HasKey("sfxVolume"))
		{
			// Writes a default of 0.5 on first run.
			PlayerPrefs.SetFloat("sfxVolume" ,0.5f);
		}
		
		// This source is added after GetComponents ran, so it is not among the four fetched above.
		coinPickUpSource = AddAudio(coinPickUp[0], false, false, PlayerPrefs.GetFloat("sfxVolume"));
	}   
    void Start () {
		if(Application.loadedLevelName == "Game")
		{
			// The sheep source is cached only in the Game scene. PlayJump looks it up on first use
			// elsewhere.
			sheepAudio = GameObject.FindGameObjectWithTag("sheep").GetComponent<AudioSource>();
		}
		if(Application.loadedLevelName == "Menu" || Application.loadedLevelName == "Options")
		{
			if(sfxSlider != null)
			{
				sfxSlider.value = PlayerPrefs.GetFloat("sfxVolume");
			}
		}
		
		ChangeVolume(PlayerPrefs.GetFloat("sfxVolume"));
	}
	
	public void ChangeVolume(float value)
	{
		mainAudio.volume = value;
		guiAudio.volume = value;
		deathAudio.volume = value;
		hatBoxPickUp.volume = value;
		coinPickUpSource.volume = value;
	}
	
	public void PlayHatPickUp(){
		hatBoxPickUp.clip = hatPickUp;
		hatBoxPickUp.Play();
	}
	public void PlayRockBreak(){
		// Random.Range with ints excludes the length, so any clip in the array can be picked.
		mainAudio.clip = rockBreak[Random.Range(0, rockBreak.Length)];
		mainAudio.Play();
	}
	public void PlaySpikePain(){
		mainAudio.clip = spikePain[Random.Range(0, spikePain.Length)];
		mainAudio.Play();
	}
	public void PlayTreeCut(){
		mainAudio.clip = treeCut;
		mainAudio.Play();
	}
	public void PlayMineDeath(){
		deathAudio.clip = mineDeath;
		deathAudio.Play();
	}
	public void PlaySpikeDeath(){
		deathAudio.clip = spikeDeath;
		deathAudio.Play();
	}
	public void PlayFalloutDeath(){
		deathAudio.clip = falloutDeath;
		deathAudio.Play();
	}
	public void PlayRockDeath(){
		deathAudio.clip = rockDeath;
		deathAudio.Play();
	}
	public void PlayFireDeath(){
		deathAudio.clip = fireDeath;
		deathAudio.Play();
	}
	public void PlaySheepRevive(){
		mainAudio.clip = sheepRevive;
		mainAudio.Play();
	}
	public void PlayMLady(){
		mainAudio.clip = mlady;
		mainAudio.Play();
	}
	public void PlayJump(){
		
		if(sheepAudio == null)
		{
			sheepAudio = GameObject.FindGameObjectWithTag("sheep").GetComponent<AudioSource>();
		}
		sheepAudio.clip = jump;
		sheepAudio.Play();
	}
	public void PlayHover(){
		guiAudio.clip = hover;
		guiAudio.Play();
	}
	public void PlaySelect(){
		guiAudio.clip = select;
		guiAudio.Play();
	}
	public void PlayMineExplode(){
		mainAudio.clip = mineExplode;
		mainAudio.Play();
	}
	public void PlayEagleCry(GameObject hat){
		AudioSource hatAudioSource = hat.GetComponent<AudioSource>();
		// ChangeVolume does not cover hat sources, so the saved volume is applied on each call.
		hatAudioSource.volume = PlayerPrefs.GetFloat("sfxVolume");
		hatAudioSource.clip = eagleCry;
		hatAudioSource.Play();
	}
	public void PlayNukeCountDown(GameObject hat){
		AudioSource hatAudioSource = hat.GetComponent<AudioSource>();
		hatAudioSource.volume = PlayerPrefs.GetFloat("sfxVolume");
		hatAudioSource.clip = nukeCountDown;
		hatAudioSource.Play();
	}
	public void PlayCoinPickUp(){
		coinPickUpSource.clip = coinPickUp[Random.Range(0, coinPickUp.Length)];
		coinPickUpSource.Play();
	}
	public void PlayNom(){
		mainAudio.clip = nom[Random.Range(0, nom.Length)];
		mainAudio.Play();
	}
	
	/// <summary>
	/// Each call adds another AudioSource component to this object and returns it configured.
	/// </summary>
	public AudioSource AddAudio(AudioClip clip, bool loop, bool playOnAwake, float vol) 
	{
		AudioSource newAudio = gameObject.AddComponent<AudioSource>();
		newAudio.clip = clip; 
		newAudio.loop = loop; 
		newAudio.volume = vol; 
		newAudio.playOnAwake = playOnAwake; 
		return newAudio; 
	}
}
