/*
 * Enables hooker spawning in Hats while worn and shows the punchline image. When a differently
 * named hat follows, it turns spawning off and calls RemoveAllGameObjects with "miniSheep".
 */
using UnityEngine;
using UnityEngine.UI;

public class PimpHat : MonoBehaviour 
{
	GameObject GameManager;
	Hats Hats;
	public Sprite punchlineImage;

	void Awake () 
	{
		GameManager = GameObject.FindGameObjectWithTag("GameManager");
		Hats = GameManager.GetComponent<Hats>();
		Hats.SetSpawnHookers(true);
	}

	void Start()
	{
		GameManager.GetComponent<PunchlineImage>().ChangeImage(punchlineImage);
	}

	void OnDestroy()
	{
		if(Hats.GetCurrentHat().name!=name)
		{
			Hats.SetSpawnHookers(false);
			Hats.RemoveAllGameObjects("miniSheep");
		}
	}
}
