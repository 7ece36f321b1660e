/*
 * Holds the hat state for a run. Start seeds first-run unlocks, caches scene objects and the
 * starting camera, world and light looks, and snapshots which hats are unlocked. NewHat and the
 * CreateNewHat overloads consume a hat box, restart the wobble and streak timers, destroy the
 * current hat and parent a new instance under the spawn point. Hat components toggle behaviour
 * flags through the get/set pairs, while fallout, growing, streaks and cleanup run as coroutines
 * sharing these fields. The world and reset methods choose materials and colours from the current
 * hat's instance name, so they need a current hat.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Hats : MonoBehaviour {
    private GameObject SFXManager;
    private GameObject dragon;
    private GameObject GameManager;
    private StatTracker StatTracker;
    private Rotate Rotate;
    private BonusMessenger BonusMessenger;
    private PunchlineImage PunchlineImage;
    private SFXManager sfxScript;

    /// <summary>
    /// doubleHatDebugging alternates testHat and testHatTwo. hatDebugging alone always spawns
    /// testHat. With both off, CreateNewHat picks a random unlocked hat. Inspector values take the
    /// place of these defaults.
    /// </summary>
    public bool hatDebugging = true;
    public bool doubleHatDebugging = true;
    public GameObject world;
    public GameObject theLight;
    private float lightIntensity;
    public GameObject[] hatTypes;
    /// <summary>
    /// Unlocked subset of hatTypes, filled once in Start. Hats unlocked later in the session are
    /// only included after the next Start.
    /// </summary>
    private GameObject[] hatsAvailable;
    public Text fallOutGUI;
    /// <summary>
    /// Which debug hat comes next while alternating; true means testHat.
    /// </summary>
    private bool testFirstHat = true;
    public GameObject testHat;
    public GameObject testHatTwo;
    public GameObject[] hippieRainbows;
    public GameObject[] mericaTrail;
    public GameObject sheep;
    
    private GameObject currentHat;
    private GameObject hatSpawn;
    private bool breakRocks;
    private bool breakTrees;
    private bool isGimp = false;
    private bool isArmy;
    private bool isSpace;
    private bool isWizard;
    private bool isJumping;
    private bool isGrowing;
    private bool moreMines;
    private bool moreTrees;
    private bool moreSpikes;
    private bool moreRocks;
    private bool morePillars;
    private bool spawnMiniSheep;
    private bool spawnHookers;
    private bool leftOnly;
    private bool fallout = false;
    private int jumpHeight = 16;
    /// <summary>
    /// Seconds left on the fallout countdown. SetFallOut resets it to 5.01, and CountDown ends it
    /// at exactly 0.
    /// </summary>
    private float fallOutTime = 5f;
    private bool isHippie;
    private bool isMadhatter;
    private bool isAnarchy;
    private bool revive;
    private bool moreFire;
    private int fireCount;
    private Vector3 normalSize;
    /// <summary>
    /// Percent chance, from 1 to 100, that a hat box grants a hat. 100 or more skips the roll
    /// entirely.
    /// </summary>
    private int chanceForNewHat = 100;
    private int dapperCoinCount;
    public Color falloutCamColor;
    public Color falloutCamRedColor;
    private Color cameraStartColor;
    private Color worldStartColor;
    public Color pinkCamera;
    public GameObject rockHit;
    public GameObject mineHit;
    public GameObject efefText;
    public GameObject mladyText;
    public GameObject chaChingText;
    public GameObject nomNomText;
    public GameObject clouds;
    public GameObject stars;
    public GameObject clovers;
    public Material worldNormalMaterial;
    public Material worldSpaceMaterial;
    public Material worldFalloutMaterial;
    public Material worldRomeMaterial;
    public GameObject curtains;

    private Renderer worldRenderer;

    void Start() {
        // GetInt returns 0 for a missing key, so this unlocks hats 0 to 4 and sets the counter to
        // 5 whenever firstRun is 0 or unset.
        if (PlayerPrefs.GetInt("firstRun") <= 0) {
            PlayerPrefs.SetInt("isHatUnlocked0", 1);
            PlayerPrefs.SetInt("isHatUnlocked1", 1);
            PlayerPrefs.SetInt("isHatUnlocked2", 1);
            PlayerPrefs.SetInt("isHatUnlocked3", 1);
            PlayerPrefs.SetInt("isHatUnlocked4", 1);

            PlayerPrefs.SetInt("totalHatsUnlocked", 5);
        }


        // Runs first because it depends only on hatTypes and PlayerPrefs.
        GetAvailableHats();

        SFXManager = GameObject.FindGameObjectWithTag("sfx");

        sfxScript = SFXManager.GetComponent<SFXManager>();

        dragon = GameObject.FindGameObjectWithTag("dragonShadow");

        GameManager = GameObject.FindGameObjectWithTag("GameManager");

        StatTracker = GameManager.GetComponent<StatTracker>();

        BonusMessenger = GameManager.GetComponent<BonusMessenger>();

        PunchlineImage = GameManager.GetComponent<PunchlineImage>();

        sheep = GameObject.FindGameObjectWithTag("sheep");

        // Captured as the scale NormalSize restores.
        normalSize = sheep.transform.localScale;

        hatSpawn = GameObject.FindGameObjectWithTag("HatSpawnLocation");

        worldRenderer = world.GetComponent<Renderer>();
    
        // Starting sky colour, world colour and light intensity are kept for ResetCamColor,
        // ResetWorldColor and ResetLightIntensity.
        cameraStartColor = Camera.main.backgroundColor;
        worldStartColor = worldRenderer.material.color;

        lightIntensity = theLight.GetComponent<Light>().intensity;

        // BeerHelmet's sway fields are static and outlive scene loads, so each run starts centred
        // and swaying right.
        BeerHelmet.zPos = 0;
        BeerHelmet.swayRight = true;
    }

    void Update() {
        if (fallout) {
            // Shows the countdown with two decimals, for example 3.2 as 3.20.
            fallOutGUI.text = fallOutTime.ToString("0.00");
        }
    }

    private void GetAvailableHats() {
        int howManyAreAvailable= 0;
        
        // Uses two passes: the first counts unlocked flags to size the array, and the second fills
        // it in hatTypes order. With hats 0 to 4 unlocked, the array holds those five.
        for (int i = 0; i < hatTypes.Length; i++) {
            if (PlayerPrefs.GetInt("isHatUnlocked" + i.ToString()) >= 1) {
                howManyAreAvailable++;
            }
        }

        hatsAvailable = new GameObject[howManyAreAvailable];

        int count = 0;

        for (int i = 0; i < hatTypes.Length; i++) {
            if (PlayerPrefs.GetInt("isHatUnlocked" + i.ToString()) >= 1) {
                hatsAvailable[count] = hatTypes[i];
                count++;
            }
        }
    }

    public void NewHat(GameObject hatBox) {
        if (chanceForNewHat >= 100) {
            CreateNewHat(hatBox);
        } else {
            if (NewHatRoll()) {
                CreateNewHat(hatBox);
            } else {
                // A failed roll plays the sound, counts a denied hat and spawns the text at the
                // sheep. The hat box is left in place because only GenericHatPickUpStuff destroys
                // it.
                sfxScript.PlayMLady();
                StatTracker.IncrementHatsDenied();
                Instantiate(mladyText, sheep.transform.position, sheep.transform.rotation);
            }
        }
    }

    private void CreateNewHat(GameObject hatBox) {
        GenericHatPickUpStuff(hatBox);
        
        // A pickup during the last 0.04 seconds of a running countdown earns the medal. 0 is
        // excluded because CountDown leaves exactly 0 once time has run out, and an idle countdown
        // sits at 5 or 5.01.
        if (fallOutTime <= 0.04f && fallOutTime != 0f) {
            StatTracker.FalloutCanceledMedal();
        }


        if (currentHat != null) {
            // Replacing the fallout hat counts as surviving it and pays 50 points. Instantiate
            // appends (Clone) to the prefab name, hence the compared string.
            if (currentHat.name == "fallOutSpawnLoc(Clone)") {
                StatTracker.IncrementNumFalloutsSurvived();

                BonusMessenger.PointBonus(50);
            }

            // Destroy is deferred to the end of the frame, so the old hat's OnDestroy runs after
            // currentHat already points at the new hat. That is why hat scripts see the new hat
            // when they compare names.
            Destroy(currentHat.gameObject);
        }
        
        GameObject newHat;

        if (doubleHatDebugging) {
            if (testFirstHat) {
                newHat = testHat;
                testFirstHat = false;
            } else {
                newHat = testHatTwo;
                testFirstHat = true;
            }
        } else if (hatDebugging) {
            newHat = testHat;
        } else {
            newHat = GetRandomHat();
        }

        
        // Parenting under the spawn point makes the hat follow it.
        currentHat = Instantiate(newHat, hatSpawn.transform.position, hatSpawn.transform.rotation);
        // Set the hat spawn location as the hat's parent
        currentHat.transform.parent = hatSpawn.transform;
    }

    /// <summary>
    /// Holds the pickup effects shared by both CreateNewHat overloads: the sound, a restarted
    /// wobble, and hat and streak stats. It also destroys the box's parent object, so hatBox must
    /// have a parent.
    /// </summary>
    private void GenericHatPickUpStuff(GameObject hatBox) {
        sfxScript.PlayHatPickUp();

        // WobbleHat is started by name, so stopping it by name first restarts the wobble instead
        // of running two copies at once.
        if (PunchlineImage.GetHatWobbling()) {
            PunchlineImage.StopCoroutine("WobbleHat");
        }

        PunchlineImage.StartCoroutine("WobbleHat");

        //Destroy hatBox
        Destroy(hatBox.transform.parent.gameObject);

        //stat tracker stuff
        StatTracker.IncrementHats();
        IncreaseHatStreak();
    }

    /// <summary>
    /// Spawns a given hatTypes index whether or not it is unlocked. It skips the debug choice, the
    /// fallout medal and the survival bookkeeping of the other overload.
    /// </summary>
    public void CreateNewHat(GameObject hatBox, int hatNum) {
        GenericHatPickUpStuff(hatBox);
        
        if (currentHat != null) {
            Destroy(currentHat.gameObject);
        }

        currentHat = Instantiate(hatTypes[hatNum], hatSpawn.transform.position, hatSpawn.transform.rotation);
        // Set the hat spawn location as the hat's parent
        currentHat.transform.parent = hatSpawn.transform;
    }

    /// <summary>
    /// Spawns the first hat after 0.03 seconds, with no pickup effects and without destroying any
    /// current hat. Callers must run it through StartCoroutine.
    /// </summary>
    public IEnumerator StartingHat(int hatNum) {
        yield return new WaitForSeconds(.03f);

        currentHat = Instantiate(hatTypes[hatNum], hatSpawn.transform.position, hatSpawn.transform.rotation);
        // Set the hat spawn location as the hat's parent
        currentHat.transform.parent = hatSpawn.transform;
    }

    private bool NewHatRoll() {
        // The integer Random.Range excludes its maximum, so rolls run from 1 to 100. A chance of
        // 30 succeeds on rolls 1 to 30, which is 30 percent, and a chance of 0 never succeeds.
        int newHatRoll = Random.Range(1, 101);
        bool result = false;

        if (newHatRoll <= chanceForNewHat)
            result = true;

        return result;
    }

    public GameObject GetRandomHat() {
        // Picks uniformly among hatsAvailable, so only hats unlocked at Start can spawn.
        int randomIndex = Random.Range(0, hatsAvailable.Length);

        return hatsAvailable[randomIndex];
    }

    public void NormalSize() {
        // Detaching the camera while the sheep is rescaled keeps the camera's world position and
        // scale unchanged. Reattaching afterwards keeps that world pose.
        Camera.main.transform.parent = null;

        sheep.transform.localScale = normalSize;

        Camera.main.transform.parent = sheep.transform;
        
        FixHatSize();
    }

    public void FixHatSize() {
        // Resets the current hat to a local scale of 50 on every axis, so a current hat must
        // exist.
        Vector3 trueHatSize = new Vector3(50, 50, 50);
         GetCurrentHat().transform.localScale = trueHatSize;
    }

    public void StartGrowing() {
        StartCoroutine(Grow());
    }

    public void SetIsGrowing(bool newBool) { isGrowing = newBool; }

    public bool GetGrowing() { return isGrowing; }
    
    /// <summary>
    /// Each 0.01-second tick adds 0.00036 to the sheep's z scale for the first 349 ticks, about
    /// 0.126 in total. After that the loop idles until SetIsGrowing(false) ends it. Each wait lasts
    /// at least one frame, so growth speed follows frame rate.
    /// </summary>
    private IEnumerator Grow() {
        isGrowing = true;

        int numGrowths = 0;

        while (isGrowing) {
            //speed
            yield return new WaitForSeconds(.01f);

            numGrowths++;

            //size increase
            Vector3 newScale = sheep.transform.localScale;

            //max scale
            if (numGrowths < 350) {
                newScale.z += .00036f;

                sheep.transform.localScale = newScale;
            }
        }
    }


    /// <summary>
    /// Each pickup restarts a 3-second timer. With three pickups each within 3 seconds of the
    /// previous one, the third and every later one pay 100 points.
    /// </summary>
    public void IncreaseHatStreak() {
        StatTracker.IncrementHatStreakNum();

        // StopCoroutine with a string only stops coroutines that were started by that name, so
        // both calls use the name.
        StopCoroutine("ResetHatStreak");

        StartCoroutine("ResetHatStreak");

        if (StatTracker.GetHatStreakNum() >= 3) {
            BonusMessenger.PointBonus(100);
        }
    }

    private IEnumerator ResetHatStreak() {
        yield return new WaitForSeconds(3);

        StatTracker.SetHatStreakNum(0);
    }

    /// <summary>
    /// Waits 0.03 seconds before checking. The death only happens if fallout is still on and time
    /// is below 0.01, so ending fallout within that window prevents it.
    /// </summary>
    public IEnumerator TimesUp() {
        yield return new WaitForSeconds(.03f);

        if (fallout && fallOutTime < .01f) {
            sfxScript.PlayFalloutDeath();

            PlayerPrefs.SetInt("deathsByFallout", PlayerPrefs.GetInt("deathsByFallout") + 1);

            StartCoroutine(NuclearExplosion());

            GameManager.GetComponent<CaptureScreen>().TakeSnapShot(true);
        }
    }

    /// <summary>
    /// Flashes a red sky and an 8-intensity light for 0.25 seconds. It then leaves the fallout sky
    /// colour, a 0.97 light and the fallout material in place.
    /// </summary>
    private IEnumerator NuclearExplosion() {
        Camera.main.backgroundColor = falloutCamRedColor;
        theLight.GetComponent<Light>().intensity = 8f;

        yield return new WaitForSeconds(.25f);

        theLight.GetComponent<Light>().intensity = .97f;
        Camera.main.backgroundColor = falloutCamColor;
        worldRenderer.material = worldFalloutMaterial;
    }

    /// <summary>
    /// Subtracts 0.015 per tick of at least 0.01 seconds, so 5.01 takes about 334 ticks; at 60 fps
    /// each tick is one frame, roughly 5.6 seconds. counter starts at 100 so the first tick beeps,
    /// and then every 65th tick does.
    /// </summary>
    private IEnumerator CountDown() {
        int counter = 100;

        yield return new WaitForSeconds(.03f);

        while (fallOutTime > 0) {
            fallOutTime -= .015f;

            if (counter >= 65) {
                sfxScript.PlayNukeCountDown(GetCurrentHat());
                counter = 0;
            }

            counter++;

            yield return new WaitForSeconds(.01f);
        }

        // Replaces the float leftover with exactly 0, so CreateNewHat's medal check, which
        // excludes 0, stops firing.
        fallOutTime = 0;

        StartCoroutine(TimesUp());
    }

    public float GetFalloutTime() { return fallOutTime; }

    /// <summary>
    /// Also clears the reference, so GetCurrentHat returns null afterwards.
    /// </summary>
    public void SetHatNull() {
        if (currentHat != null) {
            Destroy(currentHat.gameObject);
            currentHat = null;
        }
    }

    /// <summary>
    /// Switches to the space look; NormalWorld reverses it.
    /// </summary>
    public void SpaceWorld() {
        SetIsSpace(true);
        Camera.main.backgroundColor = Color.black;
        worldRenderer.material = worldSpaceMaterial;
        
        clouds.SetActive(false);
        stars.SetActive(true);
    }

    public void RomeWorld() {
        worldRenderer.material = worldRomeMaterial;
    }

    public void NormalWorld() {
        SetIsSpace(false);
        // The material follows the current hat: Rome for caesar, space for the space helmet,
        // normal otherwise. The pin head and devil horns hats then get a red tint.
        if (GetCurrentHat().name == "caesarSpawnLoc(Clone)") {
            worldRenderer.material = worldRomeMaterial;
        } else if (GetCurrentHat().name == "spaceHelmetSpawnLoc(Clone)") {
            worldRenderer.material = worldSpaceMaterial;
        } else {
            worldRenderer.material = worldNormalMaterial;
        }

        if (GetCurrentHat().name == "pinHeadSpawnLoc(Clone)" || GetCurrentHat().name == "devilHornsSpawnLoc(Clone)") {
            worldRenderer.material.color = Color.red;
        }

        //rainbow reflection off the leprechaun hat shows errors in the clouds, so they stay hidden
        if (GetCurrentHat().name != "leprechaunHatSpawnLoc(Clone)") clouds.SetActive(true);

        stars.SetActive(false);
    }    

    public GameObject GetCurrentHat() {
        return currentHat;
    }

    /// <summary>
    /// Plain get/set pairs with no side effects. Hat components such as AnarchyPan and ArmyHelmet
    /// set their flag in Awake and clear it in OnDestroy unless a same-named hat has taken over.
    /// </summary>
    public void SetBreakRock(bool newBool) {
        breakRocks = newBool;
    }

    public bool GetBreakRock() {
        return breakRocks;
    }

    public void SetBreakTree(bool newBool) {
        breakTrees = newBool;
    }

    public bool GetBreakTree() {
        return breakTrees;
    }

    public void SetMoreMines(bool newBool) {
        moreMines = newBool;
    }

    public bool GetMoreMines() {
        return moreMines;
    }

    public void SetMoreTrees(bool newBool) {
        moreTrees = newBool;
    }

    public bool GetMoreTrees() {
        return moreTrees;
    }

    public void SetMoreSpikes(bool newBool) {
        moreSpikes = newBool;
    }

    public bool GetMoreSpikes() {
        return moreSpikes;
    }

    public void SetMoreRocks(bool newBool) {
        moreRocks = newBool;
    }

    public bool GetMoreRocks() {
        return moreRocks;
    }

    public void SetMorePillars(bool newBool) {
        morePillars = newBool;
    }

    public bool GetMorePillars() {
        return morePillars;
    }

    public void SetIsWizard(bool newBool) {
        isWizard = newBool;
    }

    public bool GetIsWizard() {
        return isWizard;
    }

    public void SetIsAnarchy(bool newBool) {
        isAnarchy = newBool;
    }

    public bool GetIsAnarchy() {
        return isAnarchy;
    }

    public void SetIsHippie(bool newBool) {
        isHippie = newBool;
    }

    public bool GetIsHippie() {
        return isHippie;
    }

    public void SetIsSpace(bool newBool) {
        isSpace = newBool;
    }

    public bool GetIsSpace() {
        return isSpace;
    }

    public void SetIsGimp(bool newBool) {
        isGimp = newBool;
    }

    public bool GetIsGimp() {
        return isGimp;
    }

    public void SetIsArmy(bool newBool) {
        isArmy = newBool;
    }

    public bool GetIsArmy() {
        return isArmy;
    }

    public void SetSpawnMiniSheep(bool newBool) {
        spawnMiniSheep = newBool;
    }

    public bool GetSpawnMiniSheep() {
        return spawnMiniSheep;
    }

    public void SetSpawnHookers(bool newBool) {
        spawnHookers = newBool;
    }

    public bool GetSpawnHookers() {
        return spawnHookers;
    }

    public void SetLeftOnly(bool newBool) {
        leftOnly = newBool;
    }

    public bool GetLeftOnly() {
        return leftOnly;
    }

    public void SetIsJumping(bool newBool) {
        isJumping = newBool;
    }

    public bool GetIsJumping() {
        return isJumping;
    }

    public void SetIsMadhatter(bool newBool) {
        isMadhatter = newBool;
    }

    public bool GetIsMadhatter() {
        return isMadhatter;
    }

    public void SetJumpHeight(int newInt) {
        jumpHeight = newInt;
    }

    public int GetJumpHeight() {
        return jumpHeight;
    }

    public void SetRevive(bool newBool) {
        revive = newBool;
    }

    public bool GetRevive() {
        return revive;
    }

    /// <summary>
    /// Read by NewHat; values of 100 or more make every box grant a hat.
    /// </summary>
    public void SetChanceForNewHat(int newInt) {
        chanceForNewHat = newInt;
    }
    
    public int GetChanceForNewHat() {
        return chanceForNewHat;
    }

    /// <summary>
    /// Always resets the time to 5.01 and stops any running countdown, so turning fallout on again
    /// restarts the full countdown. CountDown is started by name so StopFallOut can stop it.
    /// </summary>
    public void SetFallOut(bool newBool) {
        fallOutTime = 5.01f;
        fallout = newBool;

        StopFallOut();
        
        if (fallout)
            StartCoroutine("CountDown");
    }

    public void StopFallOut() {
        StopCoroutine("CountDown");
    }

    public bool GetFallOut() {
        return fallout;
    }

    public void ResetCamColor() {
        // Hats that set their own sky colour keep it; every other hat gets the starting colour
        // back.
        if (GetCurrentHat().name != "unicornHornSpawnLoc(Clone)" && GetCurrentHat().name != "spaceHelmetSpawnLoc(Clone)" && GetCurrentHat().name != "emoHairSpawnLoc(Clone)" && GetCurrentHat().name != "pinHeadSpawnLoc(Clone)" && GetCurrentHat().name != "devilHornsSpawnLoc(Clone)") {
            Camera.main.backgroundColor = cameraStartColor;
        }
    }

    public void ResetWorldColor() {
        // The space helmet and caesar hats keep their world colour.
        if (GetCurrentHat().name != "spaceHelmetSpawnLoc(Clone)" && GetCurrentHat().name != "caesarSpawnLoc(Clone)") {
            worldRenderer.material.color = worldStartColor;
        }
    }

    public void ResetLightIntensity() {
        theLight.GetComponent<Light>().intensity = lightIntensity;
    }

    public void ResetCloudColor() {
    }

    /// <summary>
    /// Shows or hides every hippie rainbow object together.
    /// </summary>
    public void SetRainbows(bool newBool) {
        for (int i = 0; i < hippieRainbows.Length; i++) {
            hippieRainbows[i].SetActive(newBool);
        }
    }

    public void SetDragonSpeed(float newSpeed) {
        dragon.GetComponent<Animator>().speed = newSpeed;
    }

    /// <summary>
    /// Uses the same camera detach and reattach as NormalSize but leaves the hat's scale alone.
    /// </summary>
    public void SetSize(Vector3 newSize) {
        Camera.main.transform.parent = null;

        sheep.transform.localScale = newSize;

        Camera.main.transform.parent = sheep.transform;
    }

    public int GetDapperCoinCount() {
        return dapperCoinCount;
    }

    public void SetDapperCoinCount(int newInt) { dapperCoinCount = newInt; }

    public void DecrementDapperCoinCount(int amount) { dapperCoinCount -= amount; }

    public bool GetMoreFire() {
        return moreFire;
    }

    public void SetMoreFire(bool newBool) {
        moreFire = newBool;
    }

    public void IncrementFireCount() {
        fireCount++;
    }

    public int GetFireCount() {
        return fireCount;
    }

    public void SetFireCount(int newInt) {
        fireCount = newInt;
    }

    /// <summary>
    /// Pays the accumulated fire count as points and as infernos survived, then zeroes it; for
    /// example, 12 fires give a 12-point bonus. Before Start assigns BonusMessenger it does nothing
    /// and keeps the count.
    /// </summary>
    public void ResetFireCount() { 
        if (BonusMessenger != null) {
            BonusMessenger.PointBonus(fireCount);
            StatTracker.IncrementInfernosSurvived(fireCount);
            fireCount = 0; 
        }
    }

    public GameObject GetDragon() {
        return dragon;
    }

    public void RemoveAllGameObjects(string tag) {
        StartCoroutine(RemoveAll(tag));
    }

    /// <summary>
    /// Waits 0.07 seconds before searching, so it removes every object carrying the tag at that
    /// moment, including ones tagged after the call.
    /// </summary>
    private IEnumerator RemoveAll(string tag) {
        yield return new WaitForSeconds(.07f);

        GameObject[] objectsToRemove = GameObject.FindGameObjectsWithTag(tag);

        for (int i = 0; i < objectsToRemove.Length; i++) {
            Destroy(objectsToRemove[i]);
        }
    }
}
