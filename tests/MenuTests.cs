/*
 * xUnit tests that walk the menu scenes through the Play helpers and check what a player would
 * see: loaded level names, button states, texts, saved prefs and lines the host printed. They lean
 * on the stubs' behaviour. OpenURL only prints its URL, Quit sets Host.QuitRequested,
 * loadedLevelName reports the scene the host has loaded, and a slider calls its handler only when
 * its value changes. Each test opens with Run or Start and ends with Clean. Coin totals can be
 * traced from the starting pref through every charge and purchase.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

// Jobs 8, 11-17, 19-21 and 24: the replay menu and the screens around a run.
public class MenuTests
{
    /// <summary>
    /// Worked coins: 100 to start, plus 50 from the ad gives 150. The ad button must then go
    /// inactive so the coins come only once. The level is still Game one second after the death,
    /// and the menu buttons are read a second later.
    /// </summary>
    [Fact]
    public void Job8_ReplayMenuOffersAdCoinsOnceSlotsFrom100AndReplaysOnceLowered()
    {
        Run(0);
        Do("pref totalCoins 100", "hit rock", "wait 0.1", "key down", "wait 1");
        Assert.Equal("Game", Application.loadedLevelName);
        Do("wait 1");
        MenuManager menu = One<MenuManager>();
        Assert.True(menu.rollSlots.interactable);
        Assert.True(menu.rollAd.interactable);
        Do("click rollAd");
        Assert.Equal(150, Pref("totalCoins"));
        Assert.False(menu.rollAd.interactable);
        Do("click rollSlots", "wait 1");
        Assert.Equal("SlotMachine", Application.loadedLevelName);
        Clean();
    }

    /// <summary>
    /// The FrameRate pref of 30 must reach Application.targetFrameRate once the menu has loaded.
    /// Three social clicks leave 100 coins in total, while the page URL is printed on both Facebook
    /// clicks. ExitGame is seen only through Host.QuitRequested, which the stub's Quit sets.
    /// </summary>
    [Fact]
    public void Job11_MenuSpinsSpawnsSavesTheDateAndPaysForLikesOnce()
    {
        Start("pref FrameRate 30", "scene Menu", "wait 1");
        Assert.Equal(30, Application.targetFrameRate);
        Assert.Equal(DateTime.Now.Year, Pref("currentYear"));
        Assert.Equal(DateTime.Now.Day, Pref("currentDay"));
        Assert.NotEqual(Vector3.zero, Find("SheepCenter").transform.eulerAngles);
        Assert.True(Count("parentHatBox") > 0);
        Do("click GameManager LikeUsOnFaceBook", "click GameManager LikeUsOnFaceBook", "click GameManager FollowUsOnTwitter");
        Assert.Equal(100, Pref("totalCoins"));
        Assert.Equal(2, Host.Lines.FindAll(l => l == "OpenURL https://FaceBook.com/ExampleGamePage").Count);
        Assert.True(Printed("OpenURL https://twitter.com/ExampleGameAccount"));
        Do("key space", "wait 2");
        Assert.Equal("Game", Application.loadedLevelName);
        Do("scene Menu", "click GameManager ExitGame");
        Assert.True(Host.QuitRequested);
        Clean();
    }

    /// <summary>
    /// An earlier saved bonus year makes the daily roll due. The roll must cost nothing (coins stay
    /// 0), clear isDailyRoll and unlock hat 11. Back on the menu, Find returns null for the offer.
    /// </summary>
    [Fact]
    public void Job12_DailySlotRollIsOfferedOnceADayAfterTheFirstRunAndRollsFree()
    {
        Start("pref firstRun 1", "pref lastDailyBonusYear 2020", "scene Menu", "wait 0.5");
        Assert.True(Find("dailySlotRoll").activeSelf);
        Do("click DailySlotRoll RollSlots", "wait 4");
        Assert.Equal("SlotMachine", Application.loadedLevelName);
        Assert.Equal(0, Pref("totalCoins"));
        Assert.Equal(0, Pref("isDailyRoll"));
        Assert.Equal(1, Pref("isHatUnlocked11"));
        Do("scene Menu", "wait 0.5");
        Assert.Null(Find("dailySlotRoll"));
        Clean();
    }

    /// <summary>
    /// Owning hats 11 and 18 with 20 coins gives two arcade modes: isArcadeUnlocked1 is set and
    /// isArcadeUnlocked2 is not. Loading the menu again must leave the count at 2 rather than
    /// adding more.
    /// </summary>
    [Fact]
    public void Job13_ArcadeHatsWith20CoinsUnlockTheirArcadesOnce()
    {
        Start("pref totalCoins 20", "pref isHatUnlocked11 1", "pref isHatUnlocked18 1", "scene Menu", "wait 0.1");
        Assert.Equal(2, Pref("arcadeModesUnlocked"));
        Assert.Equal(1, Pref("isArcadeUnlocked1"));
        Assert.Equal(0, Pref("isArcadeUnlocked2"));
        Assert.True(One<Button>().interactable);
        Do("scene Menu", "wait 0.1");
        Assert.Equal(2, Pref("arcadeModesUnlocked"));
        Clean();
    }

    /// <summary>
    /// One ChangeFPS press gives 30 and three give 60. Slider values differ from their current
    /// ones, so the stub's Slider fires onValueChanged. Buying ad-free takes all 1000 coins down to
    /// 0.
    /// </summary>
    [Fact]
    public void Job14_OptionsCycleFrameRateSaveVolumesMuteToggleTutorialAndSellAdFree()
    {
        Start("pref totalCoins 1000", "scene Options", "wait 0.5");
        Do("click Options ChangeFPS");
        Assert.Equal(30, Pref("FrameRate"));
        Assert.True(Find("fps30").activeSelf);
        Do("click Options ChangeFPS", "click Options ChangeFPS");
        Assert.Equal(60, Application.targetFrameRate);
        Do("slide sfxSlider 0.8", "slide bgmSlider 0.1");
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("sfxVolume"));
        Assert.All(Find("SFXManager").GetComponents<AudioSource>(), s => Assert.Equal(0.8f, s.volume));
        Assert.Equal(0.1f, Find("BGMManager").GetComponent<AudioSource>().volume);
        Do("click Options MuteMusic");
        Assert.Equal(0f, PlayerPrefs.GetFloat("bgmVolume"));
        Assert.Equal(Color.white, Find("xMusic").GetComponent<Image>().color);
        Do("click Options SwapTutorial");
        Assert.Equal("Tutorial: Off", Text("tutorialTxt"));
        Do("click Options ShowCredits");
        Assert.True(Find("creditsPanel").activeSelf);
        Assert.True(Find("adButton").GetComponent<Button>().interactable);
        Do("click adButton", "click Options RemoveAds");
        Assert.Equal(1, Pref("adFree"));
        Assert.Equal(0, Pref("totalCoins"));
        Assert.Equal("Purchased", Text("adFreeCost"));
        Do("click Options LORLEDORTwitter");
        Assert.True(Printed("OpenURL https://twitter.com/ExampleStudio"));
        Clean();
    }

    [Fact]
    public void Job15_PromoCodePaysOnceThenSaysAlreadyUsed()
    {
        // The first code pays 150 from 0. Entering it again only rewrites the field text, and an
        // unknown code leaves both the coins and the typed text alone.
        Start("scene Options", "wait 0.5", "type promoCodeField HatsForAll", "click Options PromoCode promoCodeField", "wait 3");
        Assert.Equal(150, Pref("totalCoins"));
        Do("click Options PromoCode promoCodeField");
        Assert.Equal("Already Used!!!", One<InputField>().text);
        Do("type promoCodeField nothing", "click Options PromoCode promoCodeField", "wait 1");
        Assert.Equal(150, Pref("totalCoins"));
        Assert.Equal("nothing", One<InputField>().text);
        Clean();
    }

    [Fact]
    public void Job16_HatShopBrowsesWithWrapAndBuysAnAffordableHat()
    {
        // Owned hat 0 with 5 of 30 unlocked. Back from hat 0 wraps to 29, and six Next presses go
        // 29 → 0 → 1 → … → 5 (29 + 6 = 35, wrapping to 5). Hat 5 costs 200, so 300 − 200 = 100
        // remains. Hat 6 is then unaffordable until BuyFewCoins adds 1000, making 1100.
        Start("pref totalCoins 300", "pref isHatUnlocked0 1", "pref totalHatsUnlocked 5", "scene MyHaberdashery", "wait 0.5");
        Assert.True(Find("ownedHat").activeSelf);
        Assert.Equal("5/30", Text("hatCounter"));
        Do("click HatDisplay Back");
        Assert.True(Find("lockedHat").activeSelf);
        Assert.True(Find(Scenes.HatName(29)).activeSelf);
        for (int i = 0; i < 6; i++) Do("click HatDisplay Next");
        Assert.True(Find("purchaseHat").activeSelf);
        Assert.Equal("200", Text("coinCost"));
        Assert.True(Find("purchaseHat").GetComponent<Button>().interactable);
        Do("click purchaseHat");
        Assert.True(Find("buyHatWarningPanel").activeSelf);
        Do("click HatDisplay BuyHat true");
        Assert.Equal(100, Pref("totalCoins"));
        Assert.Equal(1, Pref("isHatUnlocked5"));
        Assert.Equal("6/30", Text("hatCounter"));
        Assert.Null(Find("buyHatWarningPanel"));
        Do("click HatDisplay Next");
        Assert.False(Find("purchaseHat").GetComponent<Button>().interactable);
        Do("click purchaseHat");
        Assert.Null(Find("buyHatWarningPanel"));
        Assert.Equal(100, Pref("totalCoins"));
        Do("click HatDisplay SwapBuyCoinsPanel", "click HatDisplay BuyFewCoins");
        Assert.Equal(1100, Pref("totalCoins"));
        Assert.True(Find("purchaseHat").GetComponent<Button>().interactable);
        Clean();
    }

    [Fact]
    public void Job17_ArcadeMenuShowsLocksScoresAndCostsBuysCoinsAndPlays()
    {
        // With 15 coins against a cost of 20, play stays inactive. Toggling the coin panel and
        // clicking leave the total at 15 and the level unchanged. Buying a few coins gives 15 +
        // 1000 = 1015, and playing charges 20, leaving 995 and loading Arcade0.
        Start("pref isArcadeUnlocked0 1", "pref arcadeModesUnlocked 1", "pref hsArcade0 77", "pref totalCoins 15", "scene MyArcade", "wait 1");
        Assert.Equal("High Score\n77", Text("arcadeHighScore"));
        Assert.Equal("1/3", Text("arcadeCounter"));
        Assert.Equal("-20", Text("coinCost"));
        Assert.False(Find("playButton").GetComponent<Button>().interactable);
        Do("click ArcadeDisplay SwapBuyCoinsPanel", "click ArcadeDisplay SwapBuyCoinsPanel", "mouse ArcadeDisplay", "wait 1");
        Assert.Equal(15, Pref("totalCoins"));
        Do("click ArcadeDisplay Back");
        Assert.True(Find("arcade2").activeSelf);
        Assert.True(Find("lockImage").activeSelf);
        Do("scene MyArcade", "wait 1", "mouse ArcadeDisplay", "wait 1");
        Assert.Equal("MyArcade", Application.loadedLevelName);
        Do("click ArcadeDisplay Next", "click ArcadeDisplay SwapBuyCoinsPanel", "click ArcadeDisplay BuyFewCoins", "wait 0.1");
        Assert.Equal("1015", Text("coinText"));
        Assert.True(Find("playButton").GetComponent<Button>().interactable);
        Do("click ArcadeDisplay SwapBuyCoinsPanel", "click playButton", "wait 1");
        Assert.Equal(995, Pref("totalCoins"));
        Assert.Equal("Arcade0", Application.loadedLevelName);
        Clean();
    }

    [Fact]
    public void Job19_SlotMachineChargesRollsTheFirstHatDropsThePanelAndBuysCoins()
    {
        // The roll has not charged at 2.9 seconds but has by 4.4, taking 100 from 150 to leave 50.
        // The first roll unlocks hat 11. At 50 coins a click does not roll. BuyLotsCoins adds 4000
        // for 4050, and the next roll takes another 100 for 3950.
        Start("pref totalCoins 150", "scene SlotMachine", "wait 2.9");
        Assert.Equal(150, Pref("totalCoins"));
        Do("wait 1.5");
        Assert.Equal(50, Pref("totalCoins"));
        Assert.Equal("New Hat!", Text("prizeText"));
        Assert.Equal(1, Pref("isHatUnlocked11"));
        Assert.True(Find("newHatImage").activeSelf);
        Assert.Equal(1, Pref("numSlotRolls"));
        Assert.True(Find("displayPanel").transform.localPosition.y <= 560);
        Do("mouse SlotMachine", "wait 1");
        Assert.Equal(50, Pref("totalCoins"));
        Do("click SlotMachine SwapBuyCoinsPanel", "click SlotMachine BuyLotsCoins");
        Assert.Equal(4050, Pref("totalCoins"));
        Do("click SlotMachine SwapBuyCoinsPanel", "mouse SlotMachine", "wait 1", "wait 3.5");
        Assert.Equal("SlotMachine", Application.loadedLevelName);
        Assert.Equal(3950, Pref("totalCoins"));
        Clean();
    }

    [Fact]
    public void Job20_CurtainsCloseLoadTheNumberedSceneAndOpen()
    {
        // The open left curtain sits at x = −1140. The test checks it has moved in 0.2 seconds
        // after the click, sees the numbered scene loaded 0.5 seconds later, and sees the curtain
        // back at −1140 a second after that. ReturnToMenu from Arcade1 goes to MyArcade, not Menu.
        Start("scene Menu", "click GameManager OptionsMenu", "wait 1");
        Assert.Equal("Options", Application.loadedLevelName);
        Do("pref newHat 1", "scene Menu", "wait 1");
        RectTransform left = Find("leftCurtain").GetComponent<RectTransform>();
        Assert.Equal(-1140, left.localPosition.x);
        Do("click GameManager GotoMyHaberdashery", "wait 0.2");
        Assert.Equal(0, Pref("newHat"));
        Assert.True(left.localPosition.x > -1140);
        Do("wait 0.5");
        Assert.Equal("MyHaberdashery", Application.loadedLevelName);
        Do("wait 1");
        Assert.Equal(-1140, Find("leftCurtain").transform.localPosition.x);
        Do("click HatDisplay ReturnToMenu", "wait 1");
        Assert.Equal("Menu", Application.loadedLevelName);
        Do("pref Tutorial 1", "scene Arcade1", "wait 1", "click GameManager ReturnToMenu", "wait 1");
        Assert.Equal("MyArcade", Application.loadedLevelName);
        Clean();
    }

    [Fact]
    public void Job21_OneSoundManagerOfEachSurvivesFollowsSettingsAndResetsPitch()
    {
        // Volumes come from the 0.3 and 0.6 prefs. Loading Game must keep the same SFXManager and
        // BGMManager objects and leave a single SFXManager. Picking up a hat with hat 8 unlocked
        // gives pitch 0.4, the value HatRuleTests checks for hat 8. After the death the pitch is
        // 0.69, and the menu sets it back to 1.
        Start("pref sfxVolume 0.3", "pref bgmVolume 0.6", "scene Menu", "wait 0.1");
        SFXManager sfx = One<SFXManager>();
        BGMManager bgm = One<BGMManager>();
        Do("pref Tutorial 1", "pref firstRun 1", "pref isHatUnlocked8 1", "scene Game", "wait 0.5");
        Assert.Single(Host.Components<SFXManager>());
        Assert.Same(sfx, One<SFXManager>());
        Assert.Same(bgm, One<BGMManager>());
        Assert.Equal(0.3f, sfx.coinPickUpSource.volume);
        AudioSource music = bgm.GetComponent<AudioSource>();
        Assert.Equal(0.6f, music.volume);
        Do("hit hatBox");
        Assert.Equal(0.4f, music.pitch);
        Do("hit rock", "wait 0.1");
        Assert.Equal(0.69f, music.pitch);
        Do("scene Menu");
        Assert.Equal(1f, music.pitch);
        Clean();
    }

    [Fact]
    public void Job24_ResetStatsClearsLifetimeTotalsButKeepsCoinsAndUnlocks()
    {
        // The lifetime totals highScore, plays, deathsByFire and superiority drop to 0. Coins, the
        // unlock of hat 9 and grailsFound must keep their values of 40, 1 and 2.
        Start("pref highScore 900", "pref plays 7", "pref deathsByFire 3", "pref superiority 5", "pref totalCoins 40",
            "pref isHatUnlocked9 1", "pref grailsFound 2", "pref Tutorial 1", "scene Game", "wait 0.1",
            "click GameManager ResetStats");
        Assert.Equal(0, Pref("highScore"));
        Assert.Equal(0, Pref("plays"));
        Assert.Equal(0, Pref("deathsByFire"));
        Assert.Equal(0, Pref("superiority"));
        Assert.Equal(40, Pref("totalCoins"));
        Assert.Equal(1, Pref("isHatUnlocked9"));
        Assert.Equal(2, Pref("grailsFound"));
        Clean();
    }
}
