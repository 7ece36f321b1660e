/*
 * Short runs and screens are driven through Play to check the numbers behind them: which pref
 * values unlock which hat and banner image, and how high scores are kept per scene. The tests also
 * check what replays and slot rolls cost and pay, what promo codes credit, and which scene each
 * curtain number loads. Some passing rows have a twin in RunShortOfTheBarUnlocksNothing just under
 * the same bar, so those thresholds are pinned from both sides.
 */
using UnityEngine;
using Xunit;
using static Play;

// The rules behind the screens: unlocks, high scores, replay costs, slot prizes, promo codes and
// the scene numbers the curtains load.
public class ScreenRuleTests
{
    /// <summary>
    /// Each row sets one pref, the run's hat count and its coins, then a rock death must unlock the
    /// hat and show its image. For example, 50 rocksBusted unlocks hat 15 but 49 does not, and 13
    /// hats unlock hat 8 while 12 do not. Hat 17 needs 13 coins as well as 13 hats at zero plays.
    /// </summary>
    [Theory]
    [InlineData(7, 0, 0, 0, "deathsByFire", 6)]
    [InlineData(8, 1, 13, 0, "totalHatsUnlocked", 12)]
    [InlineData(15, 2, 0, 0, "rocksBusted", 50)]
    [InlineData(17, 6, 13, 13, "plays", 0)]
    [InlineData(27, 3, 0, 0, "spikesRunOver", 69)]
    [InlineData(28, 4, 21, 0, "totalHatsUnlocked", 20)]
    [InlineData(29, 5, 0, 0, "grailsFound", 1)]
    public void RunUnlocksItsHatWithTheBanner(int hat, int image, int hats, int coins, string key, int value)
    {
        Run(0);
        PlayerPrefs.SetInt(key, value);
        StatTracker stats = One<StatTracker>();
        stats.SetNumHatsCollected(hats);
        // Coins go into the run's own count one call at a time.
        for (int i = 0; i < coins; i++) stats.IncrementCoinsEarned();
        Do("hit rock", "wait 0.1");
        Assert.Equal(1, Pref("isHatUnlocked" + hat));
        Assert.Same(stats.hatUnlockImages[image], stats.hatUnlockedImage.sprite);
        Assert.Equal(1, Pref("newHat"));
        Clean();
    }

    [Theory]
    [InlineData(8, 12, "totalHatsUnlocked", 12)]
    [InlineData(15, 0, "rocksBusted", 49)]
    [InlineData(17, 13, "plays", 0)]
    public void RunShortOfTheBarUnlocksNothing(int hat, int hats, string key, int value)
    {
        Run(0);
        PlayerPrefs.SetInt(key, value);
        One<StatTracker>().SetNumHatsCollected(hats);
        Do("hit rock", "wait 0.1");
        Assert.Equal(0, Pref("isHatUnlocked" + hat));
        Assert.False(Find("HUD").transform.Find("newHatUnlockedText").gameObject.activeSelf);
        Clean();
    }

    /// <summary>
    /// A score equal to the stored best is no new high, so the menu shows "Best: 500" and "Score:
    /// 500". One point over in Arcade2 counts as new, the score then shows without the Score
    /// prefix, and only hsArcade2 changes.
    /// </summary>
    [Fact]
    public void HighScoreIsKeptPerSceneAndATieIsNoNewHigh()
    {
        Run(0);
        Do("pref highScore 500");
        One<StatTracker>().SetScore(500);
        Do("hit rock", "wait 2");
        Assert.Equal("Best: 500", Text("bestScore"));
        Assert.Equal("Score: 500", Text("yourScore"));
        Do("pref hsArcade2 500", "scene Arcade2", "wait 0.5");
        One<StatTracker>().SetScore(501);
        Do("hit rock", "wait 2");
        Assert.Equal("New High Score!", Text("bestScore"));
        Assert.Equal("501", Text("yourScore"));
        Assert.Equal(501, Pref("hsArcade2"));
        Assert.Equal(500, Pref("highScore"));
        Clean();
    }

    /// <summary>
    /// Costs read off the rows: Arcade0 charges 20 (25 to 5) and Arcade1 charges 10 (15 to 5). When
    /// coins fall short nothing is charged and Game loads instead, and Game itself is free.
    /// </summary>
    [Theory]
    [InlineData("Arcade0", 25, 5, "Arcade0")]
    [InlineData("Arcade1", 15, 5, "Arcade1")]
    [InlineData("Arcade1", 9, 9, "Game")]
    [InlineData("Arcade2", 19, 19, "Game")]
    [InlineData("Game", 50, 50, "Game")]
    public void ReplayChargesArcadesOnlyWhenAffordable(string scene, int coins, int left, string next)
    {
        Start("pref Tutorial 1", "pref totalCoins " + coins, "scene " + scene, "wait 1", "click GameManager PlayGame", "wait 1");
        Assert.Equal(left, Pref("totalCoins"));
        Assert.Equal(next, Application.loadedLevelName);
        Clean();
    }

    /// <summary>
    /// A roll costs 100 and the prize is added afterwards, so seed 1 turns 200 into 200 - 100 + 118
    /// = 218. The seed fixes the branch, and only the New Hat! row raises totalHatsUnlocked from 6
    /// to 7.
    /// </summary>
    [Theory]
    [InlineData(0, 200, "Try Later!", 100)]
    [InlineData(0, 300, "Try Again!", 200)]
    [InlineData(1, 200, "+118 coins!", 218)]
    [InlineData(18, 200, "+252 coins!", 352)]
    [InlineData(14, 200, "New Hat!", 100)]
    public void SlotPrizeBranchesAndTheirCoinsAllCredited(int seed, int coins, string prize, int left)
    {
        Seeded(seed, "pref totalCoins " + coins, "pref numSlotRolls 1", "pref isHatUnlocked11 1", "pref totalHatsUnlocked 6",
            "scene SlotMachine", "wait 10");
        Assert.Equal(prize, Text("prizeText"));
        Assert.Equal(left, Pref("totalCoins"));
        Assert.Equal(prize == "New Hat!" ? 7 : 6, Pref("totalHatsUnlocked"));
        Clean();
    }

    [Theory]
    [InlineData("PlayerLovesSatan", 666)]
    [InlineData("sheepisqueen", 777)]
    [InlineData("hailpopesatan", 1000)]
    public void NamedPromoCodesPayTheirOwnAmounts(string code, int coins)
    {
        // The redeemed flag is keyed by the lowercased code, so the check builds promoCodes plus
        // code.ToLower().
        Start("scene Options", "wait 0.5", "type promoCodeField " + code, "click Options PromoCode promoCodeField", "wait 17");
        Assert.Equal(coins, Pref("totalCoins"));
        Assert.Equal(1, Pref("promoCodes" + code.ToLower()));
        Clean();
    }

    [Theory]
    [InlineData(1, "Menu")]
    [InlineData(2, "Game")]
    [InlineData(3, "MyHaberdashery")]
    [InlineData(4, "MyArcade")]
    [InlineData(5, "Options")]
    [InlineData(6, "SlotMachine")]
    [InlineData(7, "Arcade0")]
    [InlineData(8, "Arcade1")]
    [InlineData(9, "Arcade2")]
    public void CurtainsLoadTheSceneOfEachNumber(int number, string scene)
    {
        // The number passed to StartCloseCurtains picks the scene, from 1 for Menu up to 9 for
        // Arcade2.
        Start("scene Stats", "wait 1", "click CurtainCanvas StartCloseCurtains " + number, "wait 1");
        Assert.Equal(scene, Application.loadedLevelName);
        Clean();
    }
}
