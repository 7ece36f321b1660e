/*
 * xUnit tests that drive a run through the Play helpers and then check game state: hat effects,
 * hazard deaths and their totals, the revive and fallout timers, hat boxes, the sweeper, coins,
 * the bucket and the fire count. Effects maps a hat number to a check that should be true while
 * that hat's effect is in place, and HatsWithEffects turns its keys into theory rows. Every test
 * opens with Run or Start and closes with Clean. In between, it reads state through One, Find,
 * Count, Printed and the totals returned by Pref.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Play;

// The rules the hats rest on: each effect is kept when the same hat replaces it (the name
// comparison in OnDestroy) and undone when another does; hazards, fallout and revive.
public class HatRuleTests
{
    /// <summary>
    /// Looked up through One&lt;Hats&gt;() on every use rather than cached, so each check reads
    /// whatever instance exists at that moment.
    /// </summary>
    static Hats Hats => One<Hats>();
    /// <summary>
    /// An object counts as shown whenever Find returns it, so undoing such an effect needs Find to
    /// come back null.
    /// </summary>
    static bool Shown(string name) => Find(name) != null;

    /// <summary>
    /// Hat 23 has no entry, so the theory never runs for it. Where a check joins conditions with
    /// &amp;&amp;, the applied and kept asserts need all of them, but undone passes as soon as any
    /// one is false. Floats are compared exactly, so an effect must set 0.5, 0.4, 40, 80 or 85 to
    /// the bit.
    /// </summary>
    static readonly Dictionary<int, Func<bool>> Effects = new Dictionary<int, Func<bool>>
    {
        [0] = () => Hats.GetBreakRock(),
        [1] = () => Hats.GetBreakTree(),
        [2] = () => Hats.GetIsGimp(),
        [3] = () => Hats.GetIsArmy(),
        [4] = () => Shown("visionPirate"),
        [5] = () => Hats.GetChanceForNewHat() == 40,
        [6] = () => Shown("visionPaperBag"),
        [7] = () => Hats.GetMoreFire() && Hats.theLight.GetComponent<Light>().intensity == 0.5f,
        [8] = () => Shown("visionEmo") && One<BGMManager>().GetComponent<AudioSource>().pitch == 0.4f,
        [9] = () => Shown("visionBucket"),
        [10] = () => Hats.GetLeftOnly() && Shown("noRight"),
        [11] = () => Hats.GetIsSpace() && Hats.GetMoreRocks() && Shown("stars") && One<Rotate>().GetTurnSpeed() == 80,
        [12] = () => Hats.GetMoreMines() && Shown("mericaTrail"),
        [13] = () => Hats.GetIsHippie() && Hats.GetMoreTrees() && Shown("rainbow"),
        [14] = () => Hats.GetSpawnHookers(),
        [15] = () => One<Rotate>().GetTurnSpeed() == One<Rotate>().GetRaptorTurnSpeed(),
        [16] = () => Hats.GetGrowing() && One<Rotate>().GetTurnSpeed() == 85,
        [17] = () => Hats.GetDapperCoinCount() == 120 && Shown("clovers") && !Shown("clouds") && Hats.sheep.transform.localScale.x < 0.17f,
        [18] = () => Shown("stageCurtains"),
        [19] = () => Camera.main.backgroundColor.Equals(Hats.pinkCamera),
        [20] = () => Hats.GetSpawnMiniSheep(),
        [21] = () => Camera.main.transform.localEulerAngles.z > 0.1f && Camera.main.transform.localEulerAngles.z < 359.9f,
        [22] = () => Hats.GetIsAnarchy(),
        [24] = () => Hats.GetIsWizard(),
        [25] = () => Hats.GetMorePillars() && Hats.world.GetComponent<Renderer>().material.name.StartsWith("worldRome"),
        [26] = () => Hats.GetFallOut(),
        [27] = () => Hats.GetMoreSpikes() && Hats.world.GetComponent<Renderer>().material.color.Equals(Color.red),
        [28] = () => Hats.GetIsMadhatter(),
        [29] = () => Hats.GetRevive(),
    };

    public static IEnumerable<object[]> HatsWithEffects()
    {
        foreach (int hat in Effects.Keys) yield return new object[] { hat };
    }

    [Theory]
    [MemberData(nameof(HatsWithEffects))]
    public void EffectIsKeptBySameHatAndUndoneByAnother(int hat)
    {
        // Wearing the same hat twice covers the kept case. The third hat must differ, so hat 0 is
        // replaced by 2 and every other hat by 0.
        Run(0);
        Wear(hat);
        Assert.True(Effects[hat](), "applied");
        Wear(hat);
        Assert.True(Effects[hat](), "kept");
        Wear(hat == 0 ? 2 : 0);
        Assert.False(Effects[hat](), "undone");
        Clean();
    }

    /// <summary>
    /// The pairs match the Effects table: hat 1 is the tree breaker, 2 the GetIsGimp hat, 3 the
    /// GetIsArmy hat. A later rock must still end the run, so deathsByRocks reaching 1 next to the
    /// hazard's own total shows the hazard did not kill.
    /// </summary>
    [Theory]
    [InlineData(1, "Leaves", "treesCut")]
    [InlineData(2, "spikepitV2", "spikesRunOver")]
    [InlineData(3, "mine", "minesDefused")]
    public void HazardWithItsHatScoresInsteadOfKilling(int hat, string hazard, string total)
    {
        Run(0);
        Wear(hat);
        Do("hit " + hazard, "wait 1.2", "hit rock", "wait 0.1");
        Assert.Equal(1, Pref(total));
        Assert.Equal(1, Pref("deathsByRocks"));
        Clean();
    }

    /// <summary>
    /// Keys are used exactly as written, including deathByPillars beside the plural deathsBy keys.
    /// A speed of 0 afterwards is how the test sees the run stop.
    /// </summary>
    [Theory]
    [InlineData("Leaves", "deathsByTrees")]
    [InlineData("spikepitV2", "deathsBySpikes")]
    [InlineData("mine", "deathsByMines")]
    [InlineData("pillar", "deathByPillars")]
    public void EachHazardCountsItsOwnDeath(string hazard, string key)
    {
        Run(0);
        Do("hit " + hazard, "wait 0.1");
        Assert.Equal(1, Pref(key));
        Assert.Equal(0, One<Rotate>().GetSpeed());
        Clean();
    }

    /// <summary>
    /// Speed is read before the hit so the revived speed can be compared with it. The hat is gone
    /// after the first hit, which is why the second rock counts as an ordinary death.
    /// </summary>
    [Fact]
    public void CrownOfThornsRevivesOnceThenTheNextHazardKills()
    {
        Run(0);
        Wear(29);
        float speed = One<Rotate>().GetSpeed();
        Do("hit rock", "wait 0.1");
        Assert.Null(Hats.GetCurrentHat());
        Assert.Equal(0, One<Rotate>().GetSpeed());
        Do("wait 2");
        Assert.Equal(1, Pref("jesusRevives"));
        Assert.True(One<Rotate>().GetSpeed() >= speed);
        Do("hit rock", "wait 0.1");
        Assert.Equal(1, Pref("deathsByRocks"));
        Clean();
    }

    /// <summary>
    /// If the countdown falls one unit per second, a value between 1 and 2 after 4 seconds means it
    /// began between 5 and 6. Two more seconds take it past 0, so the death is recorded.
    /// </summary>
    [Fact]
    public void FalloutCountdownEndsInANuclearDeathThatClearsTheWorld()
    {
        Run(0);
        Wear(26);
        Do("wait 4");
        Assert.InRange(Hats.GetFalloutTime(), 1f, 2f);
        Do("wait 2");
        Assert.Equal(1, Pref("deathsByFallout"));
        Assert.Null(Find("SheepCenter"));
        Assert.Equal(0, Count("enemy"));
        Assert.Equal(0.97f, Hats.theLight.GetComponent<Light>().intensity);
        Assert.Equal("worldFallout", Hats.world.GetComponent<Renderer>().sharedMaterial.name);
        Clean();
    }

    /// <summary>
    /// Frames are stepped one at a time until at most 0.04 remains, so the new hat arrives just
    /// before the countdown would end. The platform is set to a web player before the medal line is
    /// looked for.
    /// </summary>
    [Fact]
    public void NewHatAtTheLastMomentCancelsTheFalloutWithAMedal()
    {
        Run(0);
        Do("platform WindowsWebPlayer");
        Wear(26);
        while (Hats.GetFalloutTime() > 0.04f) Host.Frame();
        Do("hit hatBox");
        Do("wait 3");
        Assert.True(Printed("Newgrounds UnlockMedal Fallout 4 Canceled"));
        Assert.Equal(0, Pref("deathsByFallout"));
        Assert.Equal(1, One<StatTracker>().GetNumFalloutsSurvived());
        Assert.Equal("", Hats.fallOutGUI.text);
        Clean();
    }

    /// <summary>
    /// Eleven boxes are hit in all, one plus ten in the loop. Denied in 1..9 forces at least one
    /// denial and at least two collections, since collected = 11 − denied; every box must count as
    /// exactly one of the two.
    /// </summary>
    [Fact]
    public void FedoraDeniesSomeHatsWithMLady()
    {
        Run(5);
        Do("hit hatBox");
        for (int i = 0; i < 10; i++) Do("hit hatBox");
        int denied = One<StatTracker>().GetNumHatsDenied();
        Assert.InRange(denied, 1, 9);
        Assert.Equal(11 - denied, One<StatTracker>().GetNumHatsCollected());
        Clean();
    }

    /// <summary>
    /// The shown hat has to be one of the numbers given to Run. The worn hat's name, with
    /// Instantiate's (Clone) suffix, proves the box gave the hat it displayed.
    /// </summary>
    [Fact]
    public void WizardBoxGivesTheHatItShows()
    {
        Run(0, 9, 13);
        UnityEngine.Object.Instantiate(Scenes.ColliderPrefabs["wizardHatBox"], Vector3.zero, Quaternion.identity);
        Host.Frame();
        int shown = One<HatBoxWizard>().GetHatNum();
        Assert.Contains(shown, new[] { 0, 9, 13 });
        Assert.True(Shown(Scenes.HatName(shown)));
        Do("hit wizardHatBox");
        Assert.Equal(Scenes.HatName(shown) + "(Clone)", Hats.GetCurrentHat().name);
        Clean();
    }

    /// <summary>
    /// Each collider is captured before its hit and tested after it, so a non-null result means the
    /// sweeper left it in place. Over 20 rocks, the range 4 to 16 accepts about half kept, with
    /// wide room for chance.
    /// </summary>
    [Fact]
    public void SweeperKeepsFireForDevilHornsAndAboutHalfForAnarchy()
    {
        Run(0);
        Wear(7);
        Collider fire = Host.Components<Collider>().Find(c => c.name == "fire");
        Do("hit fire GarbageSweeper");
        Assert.True(fire != null);
        Do("hit rock GarbageSweeper");
        Assert.Null(Find("rock"));
        Wear(22);
        int kept = 0;
        for (int i = 0; i < 20; i++)
        {
            Collider rock = Host.Components<Collider>().Find(c => c.name == "rock");
            Do("hit rock GarbageSweeper");
            if (rock != null) kept++;
        }
        Assert.InRange(kept, 4, 16);
        Clean();
    }

    /// <summary>
    /// After one frame, exactly one of 22 freshly made rocks may have its coin child active.
    /// </summary>
    [Fact]
    public void OneObstacleInEvery22ShowsItsCoin()
    {
        Start("scene Game", "wait 0.5");
        var rocks = new GameObject[22];
        for (int i = 0; i < 22; i++) rocks[i] = UnityEngine.Object.Instantiate(Scenes.ColliderPrefabs["rock"], Vector3.zero, Quaternion.identity);
        Host.Frame();
        Assert.Single(rocks, r => r.transform.Find("coin").gameObject.activeSelf);
        Clean();
    }

    /// <summary>
    /// eulerAngles are normalized to 0..360, so a lean of −15 degrees after the left key reads as
    /// 345 and the opposite lean after d as 15.
    /// </summary>
    [Fact]
    public void BucketDriftsAndLeansWithTheTurn()
    {
        Run(0);
        Wear(9);
        Transform bucket = One<VisionBlocker>().bucket.transform;
        Do("wait 0.2");
        Assert.True(bucket.localPosition.y > 0);
        Do("key left");
        Assert.Equal(345f, bucket.eulerAngles.z, 0.01f);
        Do("key d");
        Assert.Equal(15f, bucket.eulerAngles.z, 0.01f);
        Clean();
    }

    /// <summary>
    /// The bonus text is twice the fire count: with 5 fires it reads +10!. Replacing the hat must
    /// zero the count, and the infernosSurvived total is checked only after the run ends on the
    /// mine.
    /// </summary>
    [Fact]
    public void DevilHornsCountFiresAndPayTheInfernoWhenReplaced()
    {
        Run(0);
        Wear(7);
        Do("wait 2");
        int fires = Hats.GetFireCount();
        Assert.True(fires > 3);
        Wear(0);
        Assert.Equal(0, Hats.GetFireCount());
        Do("wait 0.1");
        Assert.Contains(Host.Components<UnityEngine.UI.Text>(), t => t.text == "+" + fires * 2 + "!");
        Do("hit mine", "wait 0.1");
        Assert.Equal(1, Pref("infernosSurvived"));
        Clean();
    }
}
