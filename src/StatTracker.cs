/*
 * Counts one run's score and event stats, then at run end folds them into saved PlayerPrefs
 * totals, unlocks hats and posts to the Newgrounds and KongAPI leaderboards. Game objects report
 * events through the Increment methods; most add points scaled by numHatsCollected, so with no
 * hats they score nothing. IncreaseScore adds time-based points every 0.1 s while the world
 * rotates. SaveStats adds the totals, runs CheckHatUnlocks on the updated values, opens the replay
 * menu, and on web player builds posts to whichever service object is active.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StatTracker : MonoBehaviour
{
    GameObject SheepCenter;
    public GameObject best;
    GameObject GameManager;
    public GameObject NewgroundsManager;
    public GameObject KongManager;
    public GameObject newHatUnlockedText;
    public Image hatUnlockedImage;
    /// <summary>
    /// CheckHatUnlocks indexes this with 0 to 6, so it needs at least seven sprites.
    /// </summary>
    public Sprite[] hatUnlockImages;
    public Text superiority, hats;

    /// <summary>
    /// Per-run counters; they start at zero with each new StatTracker, and only SaveStats copies
    /// them into saved totals.
    /// </summary>
    int score, numHatsCollected, numRocksDestroyed, numTreesDestroyed,
		numSpikesRunOver, numMinesDefused, numFalloutsSurvived,
		numHatsDenied, numGrailsFound, numSheepEaten, numWhoresCollected,
		hatStreakNum, bestHatStreak, numHatStreaks, distance, numCoinsEarned, numInfernos;

    Rotate Rotate;

    /// <summary>
    /// Lets only the first hat unlocked by this instance show the popup and play its sound.
    /// </summary>
    bool showVisual = true;

    // Use this for initialization
    void Start()
    {
        SheepCenter = GameObject.FindGameObjectWithTag("worldCenter");
        Rotate = SheepCenter.GetComponent<Rotate>();

        // Rotate must already be set here, because the coroutine's first pass runs immediately and
        // reads it.
        StartCoroutine("IncreaseScore");

        GameManager = GameObject.FindGameObjectWithTag("GameManager");
        // Tag lookups replace the Inspector values; a missing tag leaves null, which SaveStats
        // checks before posting.
        NewgroundsManager = GameObject.FindGameObjectWithTag("NewgroundsManager");
        KongManager = GameObject.FindGameObjectWithTag("KongAPI");
    }


    // Update is called once per frame
    void Update()
    {
        // Labels are refreshed every frame from the counters, so no event method touches the UI.
        superiority.text = score.ToString();
        hats.text = "x" + numHatsCollected;
    }


    /// <summary>
    /// distanceTraveled is this run's distance in world units; each call adds every counter to the
    /// saved totals again, so a second call for the same run counts it twice.
    /// </summary>
    public void SaveStats(float distanceTraveled)
    {
        // Only the Game scene adds to saved totals and checks hat unlocks; other scenes just show
        // the replay menu and post.
        if (Application.loadedLevelName == "Game")
        {
            distance = (int)distanceTraveled;

            // Distance is saved in thousandths, e.g. 2500 units adds 2.5.
            PlayerPrefs.SetFloat("distanceTraveled", PlayerPrefs.GetFloat("distanceTraveled") + (distanceTraveled / 1000));
            PlayerPrefs.SetInt("plays", PlayerPrefs.GetInt("plays") + 1);
            PlayerPrefs.SetInt("totalScore", PlayerPrefs.GetInt("totalScore") + score);
            // Integer division runs after plays was incremented, so 10 total over 3 plays stores
            // 3, not 3.33.
            PlayerPrefs.SetFloat("averageScore", PlayerPrefs.GetInt("totalScore") / PlayerPrefs.GetInt("plays"));
            PlayerPrefs.SetInt("hatStreaks", PlayerPrefs.GetInt("hatStreaks") + numHatStreaks);
            PlayerPrefs.SetInt("hatsCollected", PlayerPrefs.GetInt("hatsCollected") + numHatsCollected);
            PlayerPrefs.SetInt("hatsDenied", PlayerPrefs.GetInt("hatsDenied") + numHatsDenied);
            PlayerPrefs.SetInt("rocksBusted", PlayerPrefs.GetInt("rocksBusted") + numRocksDestroyed);
            PlayerPrefs.SetInt("treesCut", PlayerPrefs.GetInt("treesCut") + numTreesDestroyed);
            PlayerPrefs.SetInt("spikesRunOver", PlayerPrefs.GetInt("spikesRunOver") + numSpikesRunOver);
            PlayerPrefs.SetInt("minesDefused", PlayerPrefs.GetInt("minesDefused") + numMinesDefused);
            PlayerPrefs.SetInt("falloutsSurvived", PlayerPrefs.GetInt("falloutsSurvived") + numFalloutsSurvived);
            PlayerPrefs.SetInt("infernosSurvived", PlayerPrefs.GetInt("infernosSurvived") + numInfernos);
            PlayerPrefs.SetInt("whoresCollected", PlayerPrefs.GetInt("whoresCollected") + numWhoresCollected);
            PlayerPrefs.SetInt("sheepEaten", PlayerPrefs.GetInt("sheepEaten") + numSheepEaten);
            PlayerPrefs.SetInt("grailsFound", PlayerPrefs.GetInt("grailsFound") + numGrailsFound);

            // Only this run's longest streak is compared, so the saved record never decreases
            // here.
            if (bestHatStreak > PlayerPrefs.GetInt("longestHatStreak"))
                PlayerPrefs.SetInt("longestHatStreak", bestHatStreak);

            // Runs after the totals above are written, so unlock checks on saved keys include this
            // run.
            CheckHatUnlocks();
        }
        // Shown in every scene, with this run's score and coins.
        GameManager.GetComponent<MenuManager>().ShowReplayMenu(GetScore(), GetNumCoinsEarned());

        if (Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer)
        {
            // Posting needs a web player build and a manager object that was found and is active.
            if (NewgroundsManager != null && NewgroundsManager.activeSelf)
                PostToNewgrounds();

            if (KongManager != null && KongManager.activeSelf)
                PostToKong();
        }
    }



    private void CheckHatUnlocks()
    {
        // Each hat is guarded by its isHatUnlocked flag, so it unlocks at most once and adds one
        // to totalHatsUnlocked.
        if (PlayerPrefs.GetInt("isHatUnlocked7") <= 0 && PlayerPrefs.GetInt("deathsByFire") >= 6)
        {
            PlayerPrefs.SetInt("totalHatsUnlocked", PlayerPrefs.GetInt("totalHatsUnlocked") + 1);
            PlayerPrefs.SetInt("isHatUnlocked7", 1);
            NewHatVisualAndSound(0);
        }

        // Checks run in order and read the updated totalHatsUnlocked, so an earlier unlock in this
        // call can bring it to 12; numHatsCollected must exceed 12, so exactly 12 hats is not
        // enough.
        if (PlayerPrefs.GetInt("isHatUnlocked8") <= 0 && PlayerPrefs.GetInt("totalHatsUnlocked") >= 12 && numHatsCollected > 12)
        {
            PlayerPrefs.SetInt("totalHatsUnlocked", PlayerPrefs.GetInt("totalHatsUnlocked") + 1);
            PlayerPrefs.SetInt("isHatUnlocked8", 1);
            NewHatVisualAndSound(1);
        }

        // Met either by 50 saved rocks or by more than 12 in this run alone.
        if (PlayerPrefs.GetInt("isHatUnlocked15") <= 0 && (PlayerPrefs.GetInt("rocksBusted") >= 50 || numRocksDestroyed > 12))
        {
            PlayerPrefs.SetInt("totalHatsUnlocked", PlayerPrefs.GetInt("totalHatsUnlocked") + 1);
            PlayerPrefs.SetInt("isHatUnlocked15", 1);
            NewHatVisualAndSound(2);
        }

        // Sprite index 6 goes with this hat; indices do not follow the key order.
        if (PlayerPrefs.GetInt("isHatUnlocked17") <= 0 && numHatsCollected >= 13 && numCoinsEarned >= 13)
        {
            PlayerPrefs.SetInt("totalHatsUnlocked", PlayerPrefs.GetInt("totalHatsUnlocked") + 1);
            PlayerPrefs.SetInt("isHatUnlocked17", 1);
            NewHatVisualAndSound(6);
        }

        if (PlayerPrefs.GetInt("isHatUnlocked27") <= 0 && PlayerPrefs.GetInt("spikesRunOver") >= 69)
        {
            PlayerPrefs.SetInt("totalHatsUnlocked", PlayerPrefs.GetInt("totalHatsUnlocked") + 1);
            PlayerPrefs.SetInt("isHatUnlocked27", 1);
            NewHatVisualAndSound(3);
        }

        if (PlayerPrefs.GetInt("isHatUnlocked28") <= 0 && PlayerPrefs.GetInt("totalHatsUnlocked") >= 20 && numHatsCollected > 20)
        {
            PlayerPrefs.SetInt("totalHatsUnlocked", PlayerPrefs.GetInt("totalHatsUnlocked") + 1);
            PlayerPrefs.SetInt("isHatUnlocked28", 1);
            NewHatVisualAndSound(4);
        }

        // One grail in any run is enough, since the saved total already includes this one.
        if (PlayerPrefs.GetInt("isHatUnlocked29") <= 0 && PlayerPrefs.GetInt("grailsFound") >= 1)
        {
            PlayerPrefs.SetInt("totalHatsUnlocked", PlayerPrefs.GetInt("totalHatsUnlocked") + 1);
            PlayerPrefs.SetInt("isHatUnlocked29", 1);
            NewHatVisualAndSound(5);
        }
    }



    private void NewHatVisualAndSound(int imageNum)
    {
        // The first unlock sets the newHat flag and shows the popup at the saved SFX volume.
        if (showVisual)
        {
            PlayerPrefs.SetInt("newHat", 1);
            newHatUnlockedText.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("sfxVolume");
            newHatUnlockedText.SetActive(true);
            showVisual = false;
        }

        // Updated on every unlock, so when several hats unlock in one call the last one's sprite
        // stays, e.g. hats 15 and 29 leave index 5.
        hatUnlockedImage.sprite = hatUnlockImages[imageNum];
    }



    private void PostToKong()
    {
        // Posts values read back from PlayerPrefs rather than this run's counters.
        KongManager.GetComponent<KongAPI>().PostScore("Superiority", PlayerPrefs.GetInt("superiority"));
        KongManager.GetComponent<KongAPI>().PostScore("High Score", PlayerPrefs.GetInt("highScore"));
        KongManager.GetComponent<KongAPI>().PostScore("Longest Hat Streak", PlayerPrefs.GetInt("longestHatStreak"));
        KongManager.GetComponent<KongAPI>().PostScore("Total Hats Collected", PlayerPrefs.GetInt("hatsCollected"));
        KongManager.GetComponent<KongAPI>().PostScore("Total Hats Denied", PlayerPrefs.GetInt("hatsDenied"));
        KongManager.GetComponent<KongAPI>().PostScore("Total Hat Streaks", PlayerPrefs.GetInt("hatStreaks"));


        // Each threshold is tested on its own, so a high score of 80000 sends both the Decent and
        // Talented badges on every save.
        if (PlayerPrefs.GetInt("highScore") >= 25000)
            KongManager.GetComponent<KongAPI>().UnlockBadge("Decent Dash");

        if (PlayerPrefs.GetInt("highScore") >= 75000)
            KongManager.GetComponent<KongAPI>().UnlockBadge("Talented Dash");

        if (PlayerPrefs.GetInt("highScore") >= 150000)
            KongManager.GetComponent<KongAPI>().UnlockBadge("Heroic Dash");

        if (PlayerPrefs.GetInt("highScore") >= 300000)
            KongManager.GetComponent<KongAPI>().UnlockBadge("Gosu Sheep");

        if (PlayerPrefs.GetInt("superiority") >= 10000)
            KongManager.GetComponent<KongAPI>().UnlockBadge("Experienced Dasher");

        if (PlayerPrefs.GetInt("superiority") >= 50000)
            KongManager.GetComponent<KongAPI>().UnlockBadge("Legendary Dasher");

        if (PlayerPrefs.GetInt("plays") >= 3)
            KongManager.GetComponent<KongAPI>().UnlockBadge("New Dasher");

        if (PlayerPrefs.GetInt("plays") >= 50)
            KongManager.GetComponent<KongAPI>().UnlockBadge("First Degree Bahhomicide");

        if (PlayerPrefs.GetInt("plays") >= 500)
            KongManager.GetComponent<KongAPI>().UnlockBadge("Endangered Species");

        // Unlike the others this uses this run's hat count, so the 30 hats must come in a single
        // run.
        if (numHatsCollected >= 30)
            KongManager.GetComponent<KongAPI>().UnlockBadge("Hat Connoisseur");

        if (PlayerPrefs.GetInt("hatsCollected") >= 1000)
            KongManager.GetComponent<KongAPI>().UnlockBadge("Haberdasher");

        // Compared in the thousandths saved by SaveStats, so 100 means 100000 distance units in
        // total.
        if (PlayerPrefs.GetFloat("distanceTraveled") >= 100)
            KongManager.GetComponent<KongAPI>().UnlockBadge("Forrest Gump Award");

        if (PlayerPrefs.GetInt("beerHelmetDeaths") >= 13)
            KongManager.GetComponent<KongAPI>().UnlockBadge("Habertrashery");

        if (PlayerPrefs.GetInt("treesCut") >= 250)
            KongManager.GetComponent<KongAPI>().UnlockBadge("Deforestor");

        if (PlayerPrefs.GetInt("hatsDenied") >= 250)
            KongManager.GetComponent<KongAPI>().UnlockBadge("I Am Neckbeard");
    }



    private void PostToNewgrounds()
    {
        // Same scores and thresholds as PostToKong, sent as Newgrounds medals; the two lists must
        // be changed together to stay alike.
        NewgroundsManager.GetComponent<Newgrounds.Main>().PostScore("Superiority", PlayerPrefs.GetInt("superiority"));
        NewgroundsManager.GetComponent<Newgrounds.Main>().PostScore("High Score", PlayerPrefs.GetInt("highScore"));
        NewgroundsManager.GetComponent<Newgrounds.Main>().PostScore("Longest Hat Streak", PlayerPrefs.GetInt("longestHatStreak"));
        NewgroundsManager.GetComponent<Newgrounds.Main>().PostScore("Total Hats Collected", PlayerPrefs.GetInt("hatsCollected"));
        NewgroundsManager.GetComponent<Newgrounds.Main>().PostScore("Total Hats Denied", PlayerPrefs.GetInt("hatsDenied"));
        NewgroundsManager.GetComponent<Newgrounds.Main>().PostScore("Total Hat Streaks", PlayerPrefs.GetInt("hatStreaks"));

        if (PlayerPrefs.GetInt("highScore") >= 25000)
            NewgroundsManager.GetComponent<Newgrounds.Main>().UnlockMedal("Decent Dash");

        if (PlayerPrefs.GetInt("highScore") >= 75000)
            NewgroundsManager.GetComponent<Newgrounds.Main>().UnlockMedal("Talented Dash");

        if (PlayerPrefs.GetInt("highScore") >= 150000)
            NewgroundsManager.GetComponent<Newgrounds.Main>().UnlockMedal("Heroic Dash");

        if (PlayerPrefs.GetInt("highScore") >= 300000)
            NewgroundsManager.GetComponent<Newgrounds.Main>().UnlockMedal("Gosu Sheep");

        if (PlayerPrefs.GetInt("superiority") >= 10000)
            NewgroundsManager.GetComponent<Newgrounds.Main>().UnlockMedal("Experienced Dasher");

        if (PlayerPrefs.GetInt("superiority") >= 50000)
            NewgroundsManager.GetComponent<Newgrounds.Main>().UnlockMedal("Legendary Dasher");

        if (PlayerPrefs.GetInt("plays") >= 3)
            NewgroundsManager.GetComponent<Newgrounds.Main>().UnlockMedal("New Dasher");

        if (PlayerPrefs.GetInt("plays") >= 50)
            NewgroundsManager.GetComponent<Newgrounds.Main>().UnlockMedal("First Degree Bahhomicide");

        if (PlayerPrefs.GetInt("plays") >= 500)
            NewgroundsManager.GetComponent<Newgrounds.Main>().UnlockMedal("Endangered Species");

        if (numHatsCollected >= 30)
            NewgroundsManager.GetComponent<Newgrounds.Main>().UnlockMedal("Hat Connoisseur");

        if (PlayerPrefs.GetInt("hatsCollected") >= 1000)
            NewgroundsManager.GetComponent<Newgrounds.Main>().UnlockMedal("Haberdasher");

        if (PlayerPrefs.GetFloat("distanceTraveled") >= 100)
            NewgroundsManager.GetComponent<Newgrounds.Main>().UnlockMedal("Forrest Gump Award");

        if (PlayerPrefs.GetInt("beerHelmetDeaths") >= 13)
            NewgroundsManager.GetComponent<Newgrounds.Main>().UnlockMedal("Habertrashery");

        if (PlayerPrefs.GetInt("treesCut") >= 250)
            NewgroundsManager.GetComponent<Newgrounds.Main>().UnlockMedal("Deforestor");

        if (PlayerPrefs.GetInt("hatsDenied") >= 250)
            NewgroundsManager.GetComponent<Newgrounds.Main>().UnlockMedal("I Am Neckbeard");
    }


    public void FalloutCanceledMedal()
    {
        // Only web player builds unlock this medal, and only through Newgrounds.
        if (Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer)
            NewgroundsManager.GetComponent<Newgrounds.Main>().UnlockMedal("Fallout 4 Canceled");
    }


    public void ResetStats()
    {
        // Clears lifetime stats and death counts; keys not listed, such as totalCoins, the
        // isHatUnlocked flags, whoresCollected and infernosSurvived, keep their values.
        PlayerPrefs.SetInt("highScore", 0);
        PlayerPrefs.SetFloat("distanceTraveled", 0);
        PlayerPrefs.SetInt("plays", 0);
        PlayerPrefs.SetInt("totalScore", 0);
        PlayerPrefs.SetFloat("averageScore", 0f);
        PlayerPrefs.SetInt("hatStreaks", 0);
        PlayerPrefs.SetInt("longestHatStreak", 0);
        PlayerPrefs.SetInt("hatsCollected", 0);
        PlayerPrefs.SetInt("hatsDenied", 0);
        PlayerPrefs.SetInt("rocksBusted", 0);
        PlayerPrefs.SetInt("treesCut", 0);
        PlayerPrefs.SetInt("spikesRunOver", 0);
        PlayerPrefs.SetInt("minesDefused", 0);
        PlayerPrefs.SetInt("falloutsSurvived", 0);
        PlayerPrefs.SetInt("deathsByRocks", 0);
        PlayerPrefs.SetInt("deathsByTrees", 0);
        PlayerPrefs.SetInt("deathsBySpikes", 0);
        PlayerPrefs.SetInt("deathsByMines", 0);
        PlayerPrefs.SetInt("deathsByFire", 0);
        PlayerPrefs.SetInt("deathsByFallout", 0);
        PlayerPrefs.SetInt("superiority", 0);
    }


    IEnumerator IncreaseScore()
    {
        while (true)
        {
            // Adds floor(hats^1.15) every 0.1 s while rotation speed exceeds 0.01, e.g. 10 hats
            // add 14 per tick and no hats add nothing.
            if (Rotate.GetSpeed() > 0.01f)
                score += (int)Mathf.Floor(Mathf.Pow(numHatsCollected, 1.15f));

            yield return new WaitForSeconds(0.1f);
        }
    }




    public int GetScore()
    {
        return score;
    }



    public void SetScore(int newNum)
    {
        score = newNum;
    }



    public int GetNumHatsCollected()
    {
        return numHatsCollected;
    }



    public void IncrementHats()
    {
        // Raising this count raises both tick points and event points from then on.
        numHatsCollected++;
    }



    public void SetNumHatsCollected(int newNum)
    {
        numHatsCollected = newNum;
    }



    public int GetNumHatsDenied()
    {
        return numHatsDenied;
    }


    public void IncrementHatsDenied()
    {
        numHatsDenied++;
    }



    public int GetNumRocksDestroyed()
    {
        return numRocksDestroyed;
    }



    public void IncrementRocksDestroyed()
    {
        numRocksDestroyed++;
        // Event points scale with hats held, e.g. 6 hats give 300 here.
        score += numHatsCollected * 50;
    }



    public int GetNumTreesDestroyed()
    {
        return numTreesDestroyed;
    }



    public void IncrementTreesDestroyed()
    {
        numTreesDestroyed++;
        score += numHatsCollected * 50;
    }



    public int GetNumFalloutsSurvived()
    {
        return numFalloutsSurvived;
    }


    public void IncrementNumFalloutsSurvived()
    {
        numFalloutsSurvived++;
        score += numHatsCollected * 50;
    }



    public int GetNumSpikesRunOver()
    {
        return numSpikesRunOver;
    }



    public void IncrementSpikesRunOver()
    {
        numSpikesRunOver++;
        score += numHatsCollected * 50;
    }



    public void IncrementMinesDefused()
    {
        numMinesDefused++;
        score += numHatsCollected * 50;
    }



    public void IncrementHatStreakNum()
    {
        hatStreakNum++;

        // From the third consecutive hat on, every call adds 100 per hat held and counts a streak,
        // so a run of 5 counts 3 streaks.
        if (hatStreakNum >= 3)
        {
            score += numHatsCollected * 100;
            numHatStreaks++;
        }

        // Keeps the longest run since the last SetHatStreakNum, which SaveStats compares with the
        // saved record.
        if (hatStreakNum > bestHatStreak)
            bestHatStreak = hatStreakNum;
    }



    public void IncrementInfernosSurvived(int fireCount)
    {
        numInfernos++;
        // Scales with both values, e.g. 4 fires and 5 hats give 20.
        score += fireCount * numHatsCollected;
    }



    public void SetHatStreakNum(int newInt)
    {
        hatStreakNum = newInt;
    }



    public int GetHatStreakNum()
    {
        return hatStreakNum;
    }



    public void IncrementGrailsFound()
    {
        numGrailsFound++;
        score += numHatsCollected * 200;
		// The 25 coins count toward this run's coins and the saved totalCoins.
		AddCoins(25);
    }



    public void IncrementCoinsEarned()
    {
        numCoinsEarned++;
		// The saved total is written at once, so coins persist even if SaveStats never runs.
		PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") + 1);
    }


	public void AddCoins(int numCoins)
	{
		numCoinsEarned += numCoins;
		// numCoins is added as given, so a negative value lowers both totals.
		PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") + numCoins);
	}



    public int GetNumCoinsEarned()
    {
        return numCoinsEarned;
    }



    public float GetDistance()
    {
        // Set only by SaveStats in the Game scene; before that it reads 0.
        return distance;
    }



    public void IncrementWhoresCollected()
    {
        numWhoresCollected++;
        // Both this and IncrementSheepEaten give 75 per hat held.
        score += numHatsCollected * 75;
    }



    public void IncrementSheepEaten()
    {
        numSheepEaten++;
        score += numHatsCollected * 75;
    }
}
