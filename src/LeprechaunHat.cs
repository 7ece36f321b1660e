/*
 * Hides clouds, shows clovers, sets coin count 120, turns rainbows on and shrinks the hat through
 * Hats.SetSize. A differently named following hat restores whatever it does not set itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeprechaunHat : MonoBehaviour 
{
	GameObject GameManager;
	Hats Hats;
	public Sprite punchlineImage;
	/// <summary>
	/// Uniform scale passed to SetSize, 0.16 on each axis.
	/// </summary>
	Vector3 leprechaunSize = new Vector3(0.16f,0.16f,0.16f);

	void Awake () 
	{
		GameManager = GameObject.FindGameObjectWithTag("GameManager");
		Hats = GameManager.GetComponent<Hats>();
		Hats.clouds.SetActive(false);
		Hats.clovers.SetActive(true);
		Hats.SetDapperCoinCount(120);
		Hats.SetRainbows(true);
	}

	void Start()
	{
		Hats.SetSize(leprechaunSize);
		GameManager.GetComponent<PunchlineImage>().ChangeImage(punchlineImage);
	}

	void OnDestroy()
	{
		if(Hats.GetCurrentHat().name!=name)
		{
			Hats.NormalSize();
			// Dapper sir keeps the coin count, space helmet keeps clouds hidden, and hippie hat
			// keeps rainbows. The size and clovers are always reset.
			if(Hats.GetCurrentHat().name!="dapperSirSpawnLoc(Clone)")
			{
				Hats.SetDapperCoinCount(0);
			}
			if(Hats.GetCurrentHat().name!="spaceHelmetSpawnLoc(Clone)")
			{
				Hats.clouds.SetActive(true);
			}
			Hats.clovers.SetActive(false);
			if(Hats.GetCurrentHat().name!="hippieHatSpawnLoc(Clone)")
			{
				Hats.SetRainbows(false);
			}
		}
	}
}
