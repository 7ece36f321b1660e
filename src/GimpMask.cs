/*
 * Sets the Hats gimp flag while worn and shows the punchline image in Start. The flag is cleared
 * in OnDestroy only if the newly current hat has a different name.
 */
using UnityEngine;
using UnityEngine.UI;

public class GimpMask : MonoBehaviour 
{
	GameObject GameManager;
	Hats Hats;
	public Sprite punchlineImage;

	void Awake () 
	{
		GameManager = GameObject.FindGameObjectWithTag("GameManager");
		Hats = GameManager.GetComponent<Hats>();
		Hats.SetIsGimp(true);
	}

	void Start()
	{
		GameManager.GetComponent<PunchlineImage>().ChangeImage(punchlineImage);
	}

	void OnDestroy()
	{
		if(Hats.GetCurrentHat().name!=name)
		{
			Hats.SetIsGimp(false);
		}
	}
}
