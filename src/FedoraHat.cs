/*
 * Lowers the Hats chance for a new hat to 40 while worn and shows the punchline image. It sets the
 * chance back to 100 when a differently named hat replaces it.
 */
using UnityEngine;
using UnityEngine.UI;

public class FedoraHat : MonoBehaviour 
{
	GameObject GameManager;
	Hats Hats;
	public Sprite punchlineImage;

	void Awake () 
	{
		GameManager = GameObject.FindGameObjectWithTag("GameManager");
		Hats = GameManager.GetComponent<Hats>();
		Hats.SetChanceForNewHat(40);
	}
		
	void Start()
	{
		GameManager.GetComponent<PunchlineImage>().ChangeImage(punchlineImage);
	}

	void OnDestroy()
	{
		if(Hats.GetCurrentHat().name!=name)
		{
			Hats.SetChanceForNewHat(100);
		}
	}
}
