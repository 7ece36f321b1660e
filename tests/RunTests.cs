/*
 * Each test starts a scripted session through Play and feeds it scene, key, touch, hit and wait
 * commands. It then checks the resulting scene objects, UI text, PlayerPrefs values and printed
 * lines. Several tests go through Play.Run, which marks the tutorial done and limits hat boxes to
 * the listed hats, so what a box hands out is fixed in advance. Every test ends with Clean, which
 * fails if the session logged any exception, and tests run one at a time because they share static
 * state in Host.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// Jobs 1-7, 9, 10, 18 and 22: a run in the Game and Arcade scenes.
public class RunTests
{
    [Fact]
    public void Job1_RunSpinsSpeedsUpSpawnsAndScores()
    {
        // Without "pref Tutorial 1" the Game scene runs the tutorial, which Job3 shows holds off
        // enemies, so the spawn counts below rely on it.
        Start("pref Tutorial 1", "scene Game", "wait 1");
        Rotate world = One<Rotate>();
        Quaternion before = world.transform.rotation;
        float speed = world.GetSpeed();
        // Nine more seconds give the world time to turn, speed up and fill with enemies, hat boxes
        // and coins, and the enemy count must pass five.
        Do("wait 9");
        Assert.NotEqual(before.eulerAngles, world.transform.rotation.eulerAngles);
        Assert.True(world.GetSpeed() > speed);
        Assert.True(Count("enemy") > 5);
        Assert.True(Count("parentHatBox") > 0);
        Assert.True(Count("coin") > 0);
        Assert.Contains(Host.Components<Collider>(), c => c.name == "fire");
        // The superiority readout starts at "0" and must pass 5 after a single hat box, which also
        // sets the hats counter to x1.
        Assert.Equal("0", Text("superiority"));
        Do("hit hatBox", "wait 1");
        Assert.Equal("x1", Text("hats"));
        Assert.True(int.Parse(Text("superiority")) > 5);
        Clean();
    }

    [Fact]
    public void Job2_KeysTurnTheWorldAndSpaceJumpsAndLands()
    {
        // Hat 10 is the only hat a box can give here, so the hit hatBox below is certain to put on
        // the helmet whose turning limit is tested.
        Run(10);
        Transform world = One<Rotate>().transform;
        // The world's right vector has unit length, so a distance above 0.5 after half a second of
        // turning means a clear rotation, and one below 0.01 means none.
        Vector3 side = world.rotation * Vector3.right;
        Do("key left 0.5");
        Assert.True(Vector3.Distance(side, world.rotation * Vector3.right) > 0.5f);
        Hats hats = One<Hats>();
        GameObject sheep = GameObject.FindGameObjectWithTag("sheep");
        Vector3 start = sheep.transform.localPosition;
        Do("key space");
        Assert.True(hats.GetIsJumping());
        // Within 0.1 s the sheep has left its local start, and after 1 s more the jump is over and
        // it is back at exactly the same local position.
        Do("wait 0.1");
        Assert.NotEqual(start, sheep.transform.localPosition);
        Do("wait 1");
        Assert.False(hats.GetIsJumping());
        Assert.Equal(start, sheep.transform.localPosition);
        // The Nascar helmet (hat 10) lets the world turn left only.
        Do("hit hatBox");
        side = world.rotation * Vector3.right;
        // Both the right key and a right touch are tried, and neither may move the world.
        Do("key right 0.5", "touch right 0.5");
        Assert.True(Vector3.Distance(side, world.rotation * Vector3.right) < 0.01f);
        Do("touch left 0.5");
        Assert.True(Vector3.Distance(side, world.rotation * Vector3.right) > 0.5f);
        Clean();
    }

    [Fact]
    public void Job3_TutorialStepsThroughLeftRightJumpThenEndsAndSpawns()
    {
        // No Tutorial pref is set, so the scene runs the tutorial and no enemies exist until it
        // ends.
        Start("scene Game", "wait 1");
        Assert.Equal("Left Arrow to Turn Left!", Text("tutorialText"));
        Assert.Equal(0, Count("enemy"));
        // Right and jump out of order leave the prompt unchanged, because only left, then right,
        // then jump advance it.
        Do("key right 0.2", "key space");
        Assert.Equal("Left Arrow to Turn Left!", Text("tutorialText"));
        Do("key left 0.2");
        Assert.Equal("Right Arrow to Turn Right!", Text("tutorialText"));
        Do("key right 0.2");
        Assert.Equal("Up Arrow to Jump!", Text("tutorialText"));
        Do("key space");
        Assert.Equal("Collect & Avoid!!!", Text("tutorialText"));
        Assert.Equal(1, Pref("firstRun"));
        // After 16 s the FrameRate pref is 60 but Tutorial is still 0. Then 1.5 s later it is 1
        // and the panel is destroyed, and enemies appear within 3 s more.
        Do("wait 16");
        Assert.Equal(60, Pref("FrameRate"));
        Assert.Equal(0, Pref("Tutorial"));
        Do("wait 1.5");
        Assert.Equal(1, Pref("Tutorial"));
        Assert.Null(Find("tutorialTextPanel"));
        Do("wait 3");
        Assert.True(Count("enemy") > 0);
        Clean();
    }

    [Fact]
    public void Job4_HatBoxGivesAnUnlockedHatSpeedsUpAndStreaks()
    {
        Start("pref Tutorial 1", "scene Game", "wait 1");
        Rotate world = One<Rotate>();
        float speed = world.GetSpeed();
        // Without Run, a box may give any of hats 0 to 4, the names the assertion below accepts.
        Do("hit hatBox");
        string hat = One<Hats>().GetCurrentHat().name;
        Assert.Contains(hat, Enumerable.Range(0, 5).Select(i => Scenes.HatName(i) + "(Clone)"));
        Assert.True(Find("punchline").activeSelf);
        // One box raises the world speed by about one, checked with a 0.85 to 1.1 window.
        Assert.InRange(world.GetSpeed() - speed, 0.85f, 1.1f);
        // Three boxes close together make a streak, so the counter reads x3 and a +300! bonus
        // shows. After 4 s the streak has lapsed, so a fourth box shows no +400!.
        Do("hit hatBox", "hit hatBox", "wait 0.1");
        Assert.Equal("x3", Text("hats"));
        Assert.Contains(Host.Components<UnityEngine.UI.Text>(), t => t.text == "+300!");
        Do("wait 4", "hit hatBox", "wait 0.1");
        Assert.DoesNotContain(Host.Components<UnityEngine.UI.Text>(), t => t.text == "+400!");
        Clean();
    }

    [Fact]
    public void Job5_VikingHelmetBreaksRocksInsteadOfDying()
    {
        Run(0);
        // With hat 0 on, the rock is destroyed and counted instead of ending the run, so no menu
        // shows and no rock death is saved.
        Do("hit hatBox", "hit rock", "wait 1");
        Assert.Equal(1, One<StatTracker>().GetNumRocksDestroyed());
        Assert.Null(Find("rock"));
        Assert.False(One<MenuManager>().menuDisplay.activeSelf);
        Assert.Equal(0, Pref("deathsByRocks"));
        Clean();
    }

    [Fact]
    public void Job6_PickupsSaveCoinsAndShowBonuses()
    {
        Run(0);
        // A coin adds one to the saved total at once. The minis and the grail add more, the
        // grail's bonus showing as +200!, and the saved total and the run's coin count must agree
        // at 27.
        Do("hit hatBox", "hit coin");
        Assert.Equal(1, Pref("totalCoins"));
        Do("hit miniSheep", "wait 0.1");
        Assert.Contains(Host.Components<UnityEngine.UI.Text>(), t => t.text == "+75!");
        Do("hit miniHookerSheep", "hit grail", "wait 0.1");
        Assert.Equal(27, Pref("totalCoins"));
        Assert.Equal(27, One<StatTracker>().GetNumCoinsEarned());
        Assert.Contains(Host.Components<UnityEngine.UI.Text>(), t => t.text == "+200!");
        Clean();
    }

    [Fact]
    public void Job7_HazardKillsAndTheReplayMenuShowsTheRun()
    {
        Run(0);
        // A stored best of a million keeps this run from being a new high. deathsByFire goes from
        // 5 to 6 on this death, the same value that unlocks hat 7 in ScreenRuleTests.
        Do("pref deathsByFire 5", "pref highScore 1000000", "hit hatBox", "hit coin", "wait 1", "hit fire");
        Assert.Equal(6, Pref("deathsByFire"));
        Do("wait 0.1");
        // After death the world stops and a snapshot is captured. The run's plays, hats collected
        // and newly unlocked hat are saved, and the death is counted for the worn helmet.
        Assert.Equal(0, One<Rotate>().GetSpeed());
        Assert.NotNull(One<CaptureScreen>().snapShotImage.sprite);
        Assert.Equal(1, Pref("plays"));
        Assert.Equal(1, Pref("hatsCollected"));
        Assert.Equal(1, Pref("isHatUnlocked7"));
        Assert.Equal(1, Pref("totalHatsUnlocked"));
        Assert.True(Find("newHatUnlockedText").activeSelf);
        Assert.Equal(1, Pref("vikingHelmetDeaths"));
        // Two seconds later the replay menu shows the stored best, this run's score and the coins
        // earned, and the sheep sits under the Dragon object.
        Do("wait 2");
        Assert.Equal("Best: 1000000", Text("bestScore"));
        Assert.Equal("Score: " + One<StatTracker>().GetScore(), Text("yourScore"));
        Assert.Equal("Coins +1", Text("coinsEarned"));
        Assert.Equal("Dragon", GameObject.FindGameObjectWithTag("sheep").transform.parent.name);
        Clean();
    }

    [Fact]
    public void Job9_PauseFreezesAndUnpauseCountsDown()
    {
        Run(0);
        // Pausing sets the time scale to 0, so a one-second wait must leave Time.time unchanged.
        Do("click pauseButton");
        Assert.Equal(0, Time.timeScale);
        float time = Time.time;
        Do("wait 1");
        Assert.Equal(time, Time.time);
        // Clicking the panel starts a 3, 2, 1 countdown that steps about once a second. After it
        // the time scale is back to 1 and the panel is gone.
        Do("click pausePanel");
        Assert.Equal("3", Text("unpauseCountDown"));
        Do("wait 1.2");
        Assert.Equal("2", Text("unpauseCountDown"));
        Do("wait 1");
        Assert.Equal("1", Text("unpauseCountDown"));
        Do("wait 1");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Find("pausePanel"));
        // Sending the app to the background pauses it again.
        Do("background on");
        Assert.Equal(0, Time.timeScale);
        Clean();
    }

    [Fact]
    public void Job10_SweeperClearsObjectsBehindAndEffectsVanish()
    {
        Run(0);
        // A rock that reaches the sweeper is removed without the sheep touching it.
        Do("hit rock GarbageSweeper");
        Assert.Null(Find("rock"));
        // With the helmet on, breaking a rock spawns a rockHit effect that is gone within half a
        // second.
        Do("hit hatBox", "hit rock");
        Assert.NotNull(Find("rockHit(Clone)"));
        Do("wait 0.5");
        Assert.Null(Find("rockHit(Clone)"));
        GameObject dragon = One<Sheep>().transform.parent.Find("Dragon").gameObject;
        // Hitting fire brings up the Dragon, and hitting leaves while it is up must move it and
        // leave some animation playing.
        Do("hit fire", "wait 0.1");
        Assert.True(dragon.activeSelf);
        Vector3 from = dragon.transform.position;
        Do("wait 0.5", "hit Leaves Dragon");
        Assert.NotEqual(from, dragon.transform.position);
        Assert.Contains(Host.Components<Animation>(), a => a.isPlaying);
        Clean();
    }

    [Fact]
    public void Job18_ArcadeStartsFastWithItsHatKeepsItsHighScoreAndChargesReplays()
    {
        // Thirty coins cover one 20-coin Arcade0 replay, so 30 becomes 10 after key down. A later
        // 60 becomes 40 through the vertical axis, so both inputs charge the same.
        Start("pref Tutorial 1", "pref totalCoins 30", "scene Arcade0", "wait 0.5");
        Assert.True(One<Rotate>().GetSpeed() >= 50);
        Assert.Equal(Scenes.HatName(11) + "(Clone)", One<Hats>().GetCurrentHat().name);
        // The arcade stores its best in hsArcade0 and leaves the main highScore and plays
        // untouched.
        Do("hit hatBox", "wait 1", "hit pillar", "wait 2");
        Assert.Equal("New High Score!", Text("bestScore"));
        Assert.Equal(One<StatTracker>().GetScore(), Pref("hsArcade0"));
        Assert.Equal(0, Pref("highScore"));
        Assert.Equal(0, Pref("plays"));
        Assert.True(Find("arcadeCost").activeSelf);
        Do("key down", "wait 1");
        Assert.Equal(10, Pref("totalCoins"));
        Assert.Equal("Arcade0", Application.loadedLevelName);
        Do("pref totalCoins 60", "wait 0.5", "hit pillar", "wait 2", "axis Vertical -1 1");
        Assert.Equal(40, Pref("totalCoins"));
        Clean();
    }

    [Fact]
    public void Job22_WebPlayerInitialisesThePageReadsTheLoginAndPostsAfterARun()
    {
        // With the web player platform set, the scene prints a page eval on start, matched by its
        // prefix.
        Start("pref Tutorial 1", "platform WindowsWebPlayer", "scene Game");
        Assert.Contains(Host.Lines, l => l.StartsWith("ExternalEval if(typeof(kongregateUnitySupport)"));
        // The login string splits on | into user ID, name and token. After a rock death the medal,
        // stat and score lines below must be printed word for word.
        Do("click KongAPI OnKongregateAPILoaded 12345|Sheepish|token", "pref plays 2", "wait 1", "hit rock", "wait 0.1");
        KongAPI kong = One<KongAPI>();
        Assert.True(kong.GetIsKong());
        Assert.Equal(12345, kong.GetUserID());
        Assert.Equal("Sheepish", kong.GetUserName());
        Assert.Equal("token", kong.GetGameAuth());
        Assert.True(Printed("Newgrounds UnlockMedal New Dasher"));
        Assert.True(Printed("ExternalCall kongregate.stats.submit(New Dasher, 1)"));
        Assert.True(Printed("Newgrounds PostScore Total Hats Collected 0"));
        Assert.True(Printed("ExternalCall kongregate.stats.submit(High Score, 0)"));
        Clean();
    }
}
