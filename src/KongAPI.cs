using System;
using UnityEngine;

public class KongAPI : MonoBehaviour 
{
	bool isKongregate;
	int userId;
	string username = "Guest";
	string gameAuthToken = string.Empty;

	void Awake()
	{
		if(Application.platform == RuntimePlatform.OSXWebPlayer
			|| Application.platform == RuntimePlatform.WindowsWebPlayer)
		{
			// Only the first instance keeps the tag and survives scene loads; any later copy
			// destroys itself.
			if(GameObject.FindGameObjectsWithTag("KongAPI").Length == 0)
			{
				gameObject.tag = "KongAPI";
				DontDestroyOnLoad(gameObject);
			}
			else
			{
				Destroy(gameObject);
			}
		}

		// Initialize the API for use in Unity Webplayer.
		Application.ExternalEval (
			"if(typeof(kongregateUnitySupport) != 'undefined'){" +
			"kongregateUnitySupport.initAPI('KongAPI', 'OnKongregateAPILoaded');" +
			"};"
		);
	}

	/// <summary>
	/// Expects three '|'-separated fields of id, name and token; a missing field or a non-numeric
	/// id throws.
	/// </summary>
	void OnKongregateAPILoaded (string userInfoString) 
	{
		isKongregate = true;
		//userInfoString will be a string that looks like "12345|GuestXXXX|gameAuthToken"
		string[] userInfoParams = userInfoString.Split("|"[0]);
		userId = int.Parse(userInfoParams[0]);
		username = userInfoParams[1];
		gameAuthToken = userInfoParams[2];
	}

	// Call when a game is over and the score should post
	public void PostScore(string name, int value) 
	{
		Application.ExternalCall ("kongregate.stats.submit", name, value);
	}

	// Call when an achievement should be unlocked
	public void UnlockBadge(string name) 
	{
		// Badges are sent as a stat with the value 1.
		Application.ExternalCall ("kongregate.stats.submit", name, 1);
	}

	//Returns true if we are using the API to access user data
	public bool GetIsKong()
	{
		return isKongregate;
	}

	//Returns the player's Kongregate ID
	public int GetUserID()
	{
		return userId;
	}

	//Returns the player's username
	public string GetUserName()
	{
		return username;
	}

	//Returns the token used when verifying Kongregate users
	public string GetGameAuth()
	{
		return gameAuthToken;
	}
}
