// The scenes Unity would load from scene files, built in code (the engine's part): just the objects,
// tags, names, children and inspector values that the scripts in src/ look up or read. Art and sound
// are blank placeholders: a Sprite, AudioClip or Material with a name.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes. RegisterAll pairs each scene name with a builder method. Every builder starts
/// with Common, which also empties ColliderPrefabs, so the colliders the player's "hit" can spawn
/// are always those of the current scene. The builder then adds its own objects and prefabs and
/// fills the scripts' inspector fields and button handlers directly.
/// </summary>
public static class Scenes
{
    // The hat prefabs in Hats.hatTypes order: 0-4 free, 11/18/20 start the arcades, 27-29 are earned.
    public static readonly string[] HatScripts =
    {
        "VikingHelmet", "WashingtonHat", "GimpMask", "ArmyHelmet", "PirateHat", "FedoraHat", "PaperBag",
        "DevilHorns", "EmoHair", "BucketHelmet", "NascarHelmet", "SpaceHelmet", "UncleSamHat", "HippieHat",
        "PimpHat", "RaptorMask", "ChefHat", "LeprechaunHat", "DapperSir", "UnicornHorn", "CannibalMask",
        "BeerHelmet", "AnarchyPan", "KingCrown", "WizardHat", "CaesarHat", "GasMask", "PinHead", "Madhatter",
        "CrownOfThorns",
    };

    // The name each hat prefab carries: the scripts compare "<name>(Clone)".
    public static string HatName(int index)
    {
        // Index must be within HatScripts (0 to 29); any other index throws.
        string script = HatScripts[index];
        // CaesarHat and GasMask carry names that do not follow the rule below.
        if (script == "CaesarHat") return "caesarSpawnLoc";
        if (script == "GasMask") return "fallOutSpawnLoc";
        // Lower-cases the first letter and appends SpawnLoc, so "VikingHelmet" gives
        // "vikingHelmetSpawnLoc" and a spawned copy is compared as "vikingHelmetSpawnLoc(Clone)".
        return char.ToLower(script[0]) + script.Substring(1) + "SpawnLoc";
    }

    // The prefab that holds each active collider, by the collider's name (the player's "hit").
    public static readonly Dictionary<string, GameObject> ColliderPrefabs = new Dictionary<string, GameObject>();

    /// <summary>
    /// Arcade0, Arcade1 and Arcade2 use the same Game builder as Game, so the four scenes differ
    /// only by name and number.
    /// </summary>
    public static void RegisterAll()
    {
        Host.Register("Menu", 1, Menu);
        Host.Register("Game", 2, Game);
        Host.Register("MyHaberdashery", 3, Haberdashery);
        Host.Register("MyArcade", 4, MyArcade);
        Host.Register("Options", 5, OptionsScene);
        Host.Register("SlotMachine", 6, SlotMachineScene);
        Host.Register("Arcade0", 7, Game);
        Host.Register("Arcade1", 8, Game);
        Host.Register("Arcade2", 9, Game);
        Host.Register("Stats", 10, Stats);
    }

    /// <summary>
    /// The parent is set before SetActive, so an object made with active false is inactive whatever
    /// its parent's state. Objects built inactive here are not found by the player's
    /// GameObject.Find-based lookups ("click", "mouse") until a script activates them.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, string tag = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        if (tag != null) go.tag = tag;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Each call makes a new GameObject that holds just the one component T.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, string tag = null, bool active = true) where T : Component, new() =>
        Obj(name, parent, tag, active).AddComponent<T>();

    /// <summary>
    /// Label has no active parameter, so labels that must start hidden are built active and turned
    /// off afterwards (shortCutTxt, arcadeCost).
    /// </summary>
    static Text Label(string name, GameObject parent, string text = "", string tag = null)
    {
        Text label = Add<Text>(name, parent, tag);
        label.text = text;
        return label;
    }

    /// <summary>
    /// The RectTransform carries the position the scripts read, e.g. the curtains at x -490 and 490
    /// and the menu display at y 800.
    /// </summary>
    static GameObject Panel(string name, GameObject parent, Vector3 position, bool active = true)
    {
        GameObject panel = Obj(name, parent, null, active);
        panel.AddComponent<RectTransform>().localPosition = position;
        return panel;
    }

    /// <summary>
    /// Art and Sound make named placeholder assets and nothing more.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };
    static AudioClip Sound(string name) => new AudioClip { name = name };
    /// <summary>
    /// Sets a public instance field by name through reflection. This lets Common set a dozen
    /// SFXManager clips from a list, and lets the hat loop fill fields on scripts whose type is
    /// only known at run time. A name that matches no public field makes GetField return null, and
    /// SetValue then throws.
    /// </summary>
    static void Set(object script, string field, object value) => script.GetType().GetField(field).SetValue(script, value);

    /// <summary>
    /// Every prefab is built in full, with its children, before it is passed here.
    /// </summary>
    static GameObject Prefab(GameObject root) => Host.Prefab(root);

    // A collider object under a prefab, remembered for the player's "hit".
    static GameObject Part(GameObject root, string name, string tag, GameObject parent = null, bool active = true)
    {
        // With no parent given, the collider sits directly under the prefab root.
        GameObject part = Obj(name, parent ?? root, tag, active);
        part.AddComponent<Collider>();
        // Only active parts are registered, and TryAdd keeps the first root for a name. So the
        // obstacles' inactive "coin" children never claim the name "coin", and in Game "coin" maps
        // to the coin pickup. Leaves and Trunk both map to treeSpawn.
        if (active) ColliderPrefabs.TryAdd(name, root);
        return part;
    }

    // In every scene: the sound managers, the curtains, the coin canvas and the main camera.
    static GameObject Common()
    {
        // Must run before any Part of the new scene, or colliders of the previous scene would stay
        // registered; every builder calls Common first.
        ColliderPrefabs.Clear();
        var sfxObject = new GameObject("SFXManager");
        // Four AudioSources on the one object, next to the SFXManager that uses them.
        for (int i = 0; i < 4; i++) sfxObject.AddComponent<AudioSource>();
        SFXManager sfx = sfxObject.AddComponent<SFXManager>();
        // These four fields take clip arrays, each given a one-element array; the clips in the
        // next list are set as single clips.
        foreach (string clips in new[] { "coinPickUp", "rockBreak", "spikePain", "nom" }) Set(sfx, clips, new[] { Sound(clips) });
        foreach (string clip in new[] { "hatPickUp", "treeCut", "mineDeath", "spikeDeath", "falloutDeath", "rockDeath", "fireDeath",
                     "sheepRevive", "jump", "mlady", "hover", "select", "eagleCry", "mineExplode", "nukeCountDown" })
            Set(sfx, clip, Sound(clip));
        var bgm = new GameObject("BGMManager");
        bgm.AddComponent<AudioSource>();
        bgm.AddComponent<BGMManager>();

        // The canvas is tagged so scripts can find SceneTransitions by tag. The curtains start at
        // x -490 and 490, and the fader is a plain Image.
        GameObject curtainCanvas = Obj("CurtainCanvas", null, "curtainCanvas");
        curtainCanvas.AddComponent<Canvas>();
        SceneTransitions transitions = curtainCanvas.AddComponent<SceneTransitions>();
        transitions.leftCurtain = Panel("leftCurtain", curtainCanvas, new Vector3(-490, 0, 0));
        transitions.rightCurtain = Panel("rightCurtain", curtainCanvas, new Vector3(490, 0, 0));
        transitions.fader = Add<Image>("fader", curtainCanvas).gameObject;

        // The coin canvas is returned so Haberdashery and MyArcade can hand it to their displays
        // as coinGUI. coinText and plusCoin are tagged so they can be looked up by tag.
        GameObject coinCanvas = Obj("CoinCanvas", null, "coinCanvas");
        coinCanvas.AddComponent<CoinGUI>();
        coinCanvas.AddComponent<AudioSource>();
        Label("coinText", coinCanvas, "0", "coinText");
        Label("plusCoin", coinCanvas, "", "plusCoin").fontSize = 40;

        // Tagged MainCamera and active, so Camera.main in the stub finds it: that getter requires
        // the tag, enabled, active in hierarchy and in the scene.
        Camera camera = Add<Camera>("Main Camera", null, "MainCamera");
        camera.transform.localPosition = new Vector3(0, 1, -8);
        camera.backgroundColor = new Color(0.5f, 0.8f, 1f);
        return coinCanvas;
    }

    // The spinning world's centre with spawn locations ahead of the sheep.
    static GameObject Center()
    {
        GameObject center = Obj("SheepCenter", null, "worldCenter");
        // Three spawn locations at x -1, 0 and 1, each at y -3 and z -4 relative to the centre.
        for (int i = -1; i <= 1; i++) Obj("spawnLocation", center, "spawnLocation").transform.localPosition = new Vector3(i, -3, -4);
        return center;
    }

    static GameObject Obstacle(string collider)
    {
        // "rock" gives a root "rockSpawn" with an enemy-tagged "rock" collider and an inactive
        // "coin" collider handed to ActivateCoinAbove.
        GameObject root = Obj(collider + "Spawn");
        Part(root, collider, "enemy");
        root.AddComponent<ActivateCoinAbove>().coin = Part(root, "coin", "coin", null, false);
        return Prefab(root);
    }

    static GameObject Tree()
    {
        // The two colliders sit under the animated "tree" child, but both are registered with the
        // treeSpawn root, which a "hit" on Leaves or Trunk spawns.
        GameObject root = Obj("treeSpawn");
        GameObject tree = Obj("tree", root);
        tree.AddComponent<Animation>();
        Part(root, "Leaves", "enemy", tree);
        Part(root, "Trunk", "enemy", tree);
        return Prefab(root);
    }

    static GameObject Pickup(string collider, string tag)
    {
        GameObject root = Obj(collider + "Spawn");
        Part(root, collider, tag);
        return Prefab(root);
    }

    static GameObject HatBox()
    {
        // The root carries the parentHatBox tag, while the collider child carries hatBox. The glow
        // sprite holds the GlowEffect.
        GameObject root = Obj("HatBox", null, "parentHatBox");
        Part(root, "hatBox", "hatBox");
        Add<SpriteRenderer>("glow", root).gameObject.AddComponent<GlowEffect>();
        return Prefab(root);
    }

    static GameObject Effect(string name)
    {
        // Effect prefabs carry DestroyObject and no collider.
        GameObject effect = Obj(name);
        effect.AddComponent<DestroyObject>();
        return Prefab(effect);
    }

    static void Portals()
    {
        // Both portal objects are added in Menu and Game only.
        Obj("NewgroundsManager", null, "NewgroundsManager").AddComponent<Newgrounds.Main>();
        Obj("KongAPI").AddComponent<KongAPI>();
    }

    static void Menu()
    {
        Common();
        GameObject manager = Obj("GameManager", null, "GameManager");
        MenuManager menu = manager.AddComponent<MenuManager>();
        manager.AddComponent<GUISounds>();
        // The arcade button starts not interactable, so the player's "click arcadeButton" prints
        // "can't press" until a script enables it. ArcadeManager gets the reference to do that.
        Button arcadeButton = Add<Button>("arcadeButton");
        arcadeButton.onClick = menu.GotoMyArcade;
        arcadeButton.interactable = false;
        Add<ArcadeManager>("ArcadeManager").arcadeButton = arcadeButton;
        DailySlotRoll daily = Add<DailySlotRoll>("DailySlotRoll");
        // dailySlotRoll starts inactive under its DailySlotRoll object.
        daily.dailySlotRoll = Obj("dailySlotRoll", daily.gameObject, null, false);
        Center().AddComponent<RotateMenu>();
        // Same obstacles as the game's list but without the coin and the mini sheep pickups.
        Add<GenerateObjectsMenu>("GenerateObjectsMenu").spawnedObjects = new[]
            { HatBox(), Obstacle("rock"), Obstacle("spikepitV2"), Tree(), Obstacle("mine"), Obstacle("pillar") };
        Portals();
    }

    // Game, Arcade0, Arcade1 and Arcade2: the scene name decides the mode.
    static void Game()
    {
        Common();
        GameObject hud = Obj("HUD");
        GameObject manager = Obj("GameManager", null, "GameManager");
        Hats hats = manager.AddComponent<Hats>();
        StatTracker stats = manager.AddComponent<StatTracker>();
        MenuManager menu = manager.AddComponent<MenuManager>();
        BonusMessenger bonus = manager.AddComponent<BonusMessenger>();
        PunchlineImage punchline = manager.AddComponent<PunchlineImage>();
        CaptureScreen capture = manager.AddComponent<CaptureScreen>();
        GenerateObjects generate = manager.AddComponent<GenerateObjects>();
        VisionBlocker vision = manager.AddComponent<VisionBlocker>();
        manager.AddComponent<GUISounds>();

        // Prefabs.
        GameObject coin = Pickup("coin", "coin");
        GameObject hatBox = HatBox();
        // The order of this array is the order GenerateObjects indexes into; the hat box comes
        // first, as in Menu.
        generate.spawnedObjects = new[]
        {
            hatBox, Obstacle("rock"), Obstacle("spikepitV2"), Tree(), Obstacle("mine"), coin, Obstacle("pillar"),
            Pickup("miniSheep", "miniSheep"), Pickup("miniHookerSheep", "miniSheep"),
        };
        // The fire prefab is built by hand so the Fire script sits on the root while its enemy
        // collider is a child.
        GameObject fire = Obj("fireSpawn");
        fire.AddComponent<Fire>();
        Part(fire, "fire", "enemy");
        generate.fire = Prefab(fire);
        GameObject wizardBox = Obj("wizardHatBoxSpawn");
        HatBoxWizard wizard = wizardBox.AddComponent<HatBoxWizard>();
        // The wizard box's shell is both its collider and a disabled Renderer.
        GameObject wizardShell = Part(wizardBox, "wizardHatBox", "wizardHatBox");
        wizardShell.AddComponent<Renderer>().enabled = false;
        GameObject holder = Obj("hatHolder", wizardShell);
        wizard.hatTypes = new GameObject[HatScripts.Length];
        // One inactive object per hat, named as the hat prefabs are, in HatScripts order, so an
        // index means the same hat here as in Hats.hatTypes.
        for (int i = 0; i < HatScripts.Length; i++) wizard.hatTypes[i] = Obj(HatName(i), holder, null, false);
        generate.wizardHatBox = Prefab(wizardBox);
        // The grail is not built with Part, so it is registered by hand, under the value that
        // Prefab returns.
        GameObject grail = Obj("grail", null, "grail");
        grail.AddComponent<Collider>();
        ColliderPrefabs.TryAdd("grail", Prefab(grail));

        hats.hatDebugging = false;
        hats.doubleHatDebugging = false;
        hats.hatTypes = new GameObject[HatScripts.Length];
        for (int i = 0; i < HatScripts.Length; i++)
        {
            GameObject hat = Obj(HatName(i));
            hat.AddComponent<AudioSource>();
            // Finds the hat's script type by name in the assembly that defines Hats. A name in
            // HatScripts with no matching class makes GetType return null, and MakeGenericMethod
            // then throws.
            Type type = typeof(Hats).Assembly.GetType(HatScripts[i]);
            // AddComponent<T> is called through reflection because T is only known at run time.
            object script = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(hat, null);
            Set(script, "punchlineImage", Art(HatScripts[i] + " punchline"));
            // Only these four hat scripts get extra references: the speech bubbles, the wizard hat
            // box prefab and the grail.
            if (type == typeof(VikingHelmet)) Set(script, "bustRockBubble", Obj("bustRockBubble", hat, null, false));
            if (type == typeof(WashingtonHat)) Set(script, "cutTreeBubble", Obj("cutTreeBubble", hat, null, false));
            if (type == typeof(WizardHat)) Set(script, "hatBoxWizard", generate.wizardHatBox);
            if (type == typeof(KingCrown)) Set(script, "grail", grail);
            hats.hatTypes[i] = Prefab(hat);
        }
        Material Look(string name) => new Material { name = name };
        hats.worldNormalMaterial = Look("worldNormal");
        hats.worldSpaceMaterial = Look("worldSpace");
        hats.worldFalloutMaterial = Look("worldFallout");
        hats.worldRomeMaterial = Look("worldRome");
        hats.world = Obj("World");
        // Set through sharedMaterial, so the renderer holds the very worldNormalMaterial object.
        // In the stub, reading .material would first replace it with an "(Instance)" copy.
        hats.world.AddComponent<Renderer>().sharedMaterial = hats.worldNormalMaterial;
        hats.theLight = Add<Light>("Light").gameObject;
        hats.fallOutGUI = Label("fallOutGUI", hud);
        // Two inactive copies each, for the rainbows and the trails.
        hats.hippieRainbows = new[] { Obj("rainbow", null, null, false), Obj("rainbow", null, null, false) };
        hats.mericaTrail = new[] { Obj("mericaTrail", null, null, false), Obj("mericaTrail", null, null, false) };
        hats.falloutCamColor = new Color(0.4f, 0.4f, 0.2f);
        hats.falloutCamRedColor = new Color(1f, 0.3f, 0f);
        hats.pinkCamera = new Color(1f, 0.6f, 0.8f);
        hats.rockHit = Effect("rockHit");
        hats.mineHit = Effect("mineHit");
        hats.efefText = Effect("efefText");
        hats.mladyText = Effect("mladyText");
        hats.chaChingText = Effect("chaChingText");
        hats.nomNomText = Effect("nomNomText");
        hats.clouds = Obj("clouds");
        hats.stars = Obj("stars", null, null, false);
        hats.clovers = Obj("clovers", null, null, false);
        hats.curtains = Obj("stageCurtains", null, null, false);

        stats.superiority = Label("superiority", hud, "0");
        stats.hats = Label("hats", hud, "x0");
        stats.newHatUnlockedText = Obj("newHatUnlockedText", hud, null, false);
        stats.newHatUnlockedText.AddComponent<AudioSource>();
        stats.hatUnlockedImage = Add<Image>("hatUnlockedImage", stats.newHatUnlockedText);
        // Exactly seven unlock sprites, named hatUnlock0 to hatUnlock6.
        stats.hatUnlockImages = new Sprite[7];
        for (int i = 0; i < 7; i++) stats.hatUnlockImages[i] = Art("hatUnlock" + i);

        // The menu display starts inactive, 800 units up, with the score panel and roll buttons
        // inside it.
        GameObject display = Panel("menuDisplay", hud, new Vector3(0, 800, 0), false);
        display.AddComponent<AudioSource>();
        menu.menuDisplay = display;
        menu.scorePanel = Obj("scorePanel", display, null, false);
        menu.yourScore = Label("yourScore", menu.scorePanel);
        menu.bestScore = Label("bestScore", menu.scorePanel);
        menu.coinsEarned = Label("coinsEarned", menu.scorePanel);
        // Roll buttons start not interactable and with their Wobble disabled; the handlers are
        // wired right after.
        Button Rolling(string name)
        {
            Button button = Add<Button>(name, display);
            button.interactable = false;
            button.gameObject.AddComponent<Wobble>().enabled = false;
            return button;
        }
        menu.rollSlots = Rolling("rollSlots");
        menu.rollSlots.onClick = menu.RollSlot;
        menu.rollAd = Rolling("rollAd");
        menu.rollAd.onClick = menu.RollAd;
        menu.shortCutTxt = Label("shortCutTxt", display, "Down to Play Again").gameObject;
        menu.shortCutTxt.SetActive(false);
        menu.arcadeCost = Label("arcadeCost", display, "Costs coins to play again").gameObject;
        menu.arcadeCost.SetActive(false);
        menu.superiority = stats.superiority.gameObject;
        menu.hats = stats.hats.gameObject;
        menu.tutorial = Obj("tutorial", hud, null, false);
        menu.tutorialImage = Obj("tutorialImage", hud, null, false);
        menu.dottedLine = Obj("dottedLine", hud, null, false);
        menu.goodBadPanel = Obj("goodBadPanel", hud, null, false);
        menu.closeGoodBadPanel = Obj("closeGoodBadPanel", hud, null, false);
        menu.tutorialTextPanel = Obj("tutorialTextPanel", hud, null, false);
        menu.tutorialText = Label("tutorialText", menu.tutorialTextPanel);
        menu.leftArrow = Obj("leftArrow", hud, null, false);
        menu.rightArrow = Obj("rightArrow", hud, null, false);
        menu.leftArrow.AddComponent<Wobble>();
        menu.rightArrow.AddComponent<Wobble>();
        // The Button, AudioSource and PauseManager share the pauseButton object. The click handler
        // can only be wired once PauseManager exists.
        menu.pauseButton = Obj("pauseButton", hud);
        menu.pauseButton.AddComponent<Button>();
        menu.pauseButton.AddComponent<AudioSource>();
        PauseManager pause = menu.pauseButton.AddComponent<PauseManager>();
        menu.pauseButton.GetComponent<Button>().onClick = pause.PauseGame;
        pause.pausePanel = Obj("pausePanel", hud, null, false);
        // The pause panel is itself a button that unpauses.
        pause.pausePanel.AddComponent<Button>().onClick = pause.UnPauseGame;
        pause.unpauseCountDown = Label("unpauseCountDown", pause.pausePanel);
        pause.pauseImage = Obj("pauseImage", pause.pausePanel);

        bonus.bonusMessages = new Text[4];
        // Four bonus message labels, bonusMessage0 to bonusMessage3.
        for (int i = 0; i < 4; i++) bonus.bonusMessages[i] = Label("bonusMessage" + i, hud);

        punchline.punchline = Add<Image>("punchline", hud, null, false).gameObject;
        punchline.falloutMessage = Obj("falloutMessage", hud);
        punchline.heHasRisen = Add<Image>("heHasRisen", hud, null, false).gameObject;
        punchline.coins = Obj("coinIcon", hud);
        punchline.score = Obj("scoreIcon", hud);
        punchline.hats = Obj("hatIcon", hud);

        capture.snapShotImage = Add<Image>("snapShot", display);
        capture.sideCamera = Obj("SideCamera", null, null, false);
        // The side camera renders to a 320 by 180 texture and starts inactive.
        capture.sideCamera.AddComponent<Camera>().targetTexture = new RenderTexture(320, 180);

        vision.visionPaperBag = Obj("visionPaperBag", hud, null, false);
        vision.visionBucket = Obj("visionBucket", hud, null, false);
        vision.bucket = Obj("bucket", vision.visionBucket);
        vision.visionEmo = Obj("visionEmo", hud, null, false);
        vision.visionPirate = Obj("visionPirate", hud, null, false);
        vision.noRight = Obj("noRight", hud, null, false);

        // The spinning world, the sheep it spawns and the dragon that carries it off.
        GameObject center = Center();
        center.AddComponent<Rotate>();
        // The sheep is tagged "sheep", which is what the player's "hit" targets by default. The
        // children below mark jump heights at z -0.1 and 0.1 and the hat spot at z -0.5, all at
        // scale 0.2.
        GameObject sheep = Obj("Sheep", null, "sheep");
        sheep.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        sheep.AddComponent<Sheep>();
        sheep.AddComponent<AudioSource>();
        sheep.AddComponent<Collider>();
        Obj("JumpHeightRise", sheep).transform.localPosition = new Vector3(0, 0, -0.1f);
        Obj("JumpHeightFall", sheep).transform.localPosition = new Vector3(0, 0, 0.1f);
        Obj("HatSpawnLocation", sheep, "HatSpawnLocation").transform.localPosition = new Vector3(0, 0, -0.5f);
        SpawnSheep spawner = center.AddComponent<SpawnSheep>();
        spawner.sheepCenter = center;
        // The scene's sheep object becomes the spawner's prefab.
        spawner.sheep = Prefab(sheep);
        // The dragon starts inactive under the world centre. Its fly-to point is 2 up and 6 toward
        // the camera.
        Dragon dragon = Add<Dragon>("Dragon", center, null, false);
        dragon.gameObject.AddComponent<AudioSource>();
        dragon.gameObject.AddComponent<Collider>();
        dragon.flyToPoint = Obj("flyToPoint", center);
        dragon.flyToPoint.transform.localPosition = new Vector3(0, 2, -6);
        // The fire spawn point matches the middle spawn location, (0, -3, -4).
        Obj("fireSpawnPoint", center, "fireSpawn").transform.localPosition = new Vector3(0, -3, -4);
        Obj("sheepStart", center, "sheepStart").transform.localPosition = new Vector3(0, 0, -5);
        Obj("GarbageSweeper", center).AddComponent<GarbageSweeper>().gameObject.AddComponent<Collider>();
        Obj("dragonShadow", null, "dragonShadow").AddComponent<Animator>();
        Obj("fireLookAt", null, "fireLookAt");
        Portals();
    }

    static void Haberdashery()
    {
        // The coin canvas from Common becomes display.coinGUI below.
        GameObject coinCanvas = Common();
        GameObject shop = Obj("HatDisplay");
        shop.AddComponent<AudioSource>();
        HatDisplay display = shop.AddComponent<HatDisplay>();
        shop.AddComponent<GUISounds>();
        display.calloutImage = Add<Image>("callout", shop);
        display.coinCost = Label("coinCost", shop);
        display.questionMarks = Art("questionMarks");
        display.purchaseHat = Obj("purchaseHat", shop, null, false);
        display.purchaseHat.AddComponent<Button>().onClick = display.BuyHatWarning;
        display.lockedHat = Obj("lockedHat", shop, null, false);
        display.ownedHat = Obj("ownedHat", shop, null, false);
        display.buyCoinsPanel = Obj("buyCoinsPanel", shop, null, false);
        display.buyHatWarningPanel = Obj("buyHatWarningPanel", shop, null, false);
        display.hats = new GameObject[HatScripts.Length];
        display.callouts = new Sprite[HatScripts.Length];
        display.cost = new int[HatScripts.Length];
        for (int i = 0; i < HatScripts.Length; i++)
        {
            // Shop hats use HatName, as the game's hat prefabs do, and all start inactive.
            display.hats[i] = Obj(HatName(i), shop, null, false);
            display.callouts[i] = Art(HatScripts[i] + " callout");
            // Integer division prices hats in steps of five: indexes 0 to 4 cost 100, 5 to 9 cost
            // 200, and index 29 costs 600.
            display.cost[i] = 100 * (1 + i / 5);
        }
        display.coinGUI = coinCanvas;
        display.hatCounter = Label("hatCounter", shop);
    }

    static void MyArcade()
    {
        GameObject coinCanvas = Common();
        GameObject machine = Obj("ArcadeDisplay");
        machine.AddComponent<Collider>();
        ArcadeDisplay display = machine.AddComponent<ArcadeDisplay>();
        machine.AddComponent<GUISounds>();
        display.coinGUI = coinCanvas;
        display.coinCost = Label("coinCost", machine);
        display.playButton = Obj("playButton", machine);
        display.playButton.AddComponent<Button>().onClick = display.PlayArcade;
        display.lockImage = Obj("lockImage", machine, null, false);
        display.buyCoinsPanel = Obj("buyCoinsPanel", machine, null, false);
        display.hsPanel = Obj("hsPanel", machine, null, false);
        // Three inactive arcade objects, matching Arcade0 to Arcade2, with costs in the same order
        // on the next line.
        display.arcades = new[] { Obj("arcade0", machine, null, false), Obj("arcade1", machine, null, false), Obj("arcade2", machine, null, false) };
        display.cost = new[] { -20, -10, -20 };
        display.arcadeCounter = Label("arcadeCounter", machine);
        display.arcadeHighScore = Label("arcadeHighScore", display.hsPanel);
    }

    static GameObject FallingCoin()
    {
        // A single prefab shape, shared by the Options and SlotMachine scenes.
        GameObject coin = Obj("slotCoin");
        coin.AddComponent<SlotMachineCoin>();
        coin.AddComponent<AudioSource>();
        return Prefab(coin);
    }

    static void OptionsScene()
    {
        Common();
        GameObject menu = Obj("Options");
        Options options = menu.AddComponent<Options>();
        menu.AddComponent<GUISounds>();
        options.fps60 = Obj("fps60", menu);
        options.fps30 = Obj("fps30", menu, null, false);
        options.fps20 = Obj("fps20", menu, null, false);
        options.xSound = Add<Image>("xSound", menu).gameObject;
        options.xMusic = Add<Image>("xMusic", menu).gameObject;
        options.tutorialTxt = Label("tutorialTxt", menu);
        // The slider tags sfxSlider and musicSlider differ from the second slider's object name.
        options.sfxSlider = Add<Slider>("sfxSlider", menu, "sfxSlider");
        options.bgmSlider = Add<Slider>("bgmSlider", menu, "musicSlider");
        // The sliders' On Value Changed events, as the scene wires them.
        options.sfxSlider.onValueChanged = _ => menu.SendMessage("SfxSliderChanged");
        // The new value is discarded; SendMessage only calls the named method on the components of
        // the Options object.
        options.bgmSlider.onValueChanged = _ => menu.SendMessage("MusicSliderChanged");
        options.promoCodes = new[] { "playerlovessatan", "sheepisqueen", "hailpopesatan", "hatsforall" };
        options.coin = FallingCoin();
        options.coinSpawn = Obj("coinSpawn", menu);
        options.creditsPanel = Obj("creditsPanel", menu, null, false);
        options.adFreePanel = Obj("adFreePanel", menu, null, false);
        options.adButton = Add<Button>("adButton", menu);
        options.adButton.onClick = options.SwapAdFreePanel;
        options.adFreeX = Add<Image>("adFreeX", menu);
        options.adFreeCost = Label("adFreeCost", menu);
        // This input field is assigned to no script field. The player reaches it by its name,
        // through "type promoCodeField" or as a "click" argument.
        Add<InputField>("promoCodeField", menu);
    }

    static void SlotMachineScene()
    {
        Common();
        // Four AudioSources plus an Animator and a Collider sit on the machine itself.
        GameObject machine = Obj("SlotMachine");
        for (int i = 0; i < 4; i++) machine.AddComponent<AudioSource>();
        machine.AddComponent<Animator>();
        machine.AddComponent<Collider>();
        SlotMachine slots = machine.AddComponent<SlotMachine>();
        machine.AddComponent<GUISounds>();
        slots.coin = FallingCoin();
        slots.displayStuff = Obj("displayStuff", machine, null, false);
        // The display panel sits 1200 units up under the inactive displayStuff. Its reroll button
        // starts not interactable.
        slots.displayPanel = Panel("displayPanel", slots.displayStuff, new Vector3(0, 1200, 0));
        slots.buyCoinsPanel = Obj("buyCoinsPanel", machine, null, false);
        slots.reRollSlots = Add<Button>("reRollSlots", slots.displayPanel);
        slots.reRollSlots.interactable = false;
        slots.reRollSlots.onClick = slots.RollAgain;
        slots.prizeText = Label("prizeText", slots.displayPanel);
        slots.newHatImage = Add<Image>("newHatImage", slots.displayPanel, null, false).gameObject;
        slots.newHatCallouts = new Sprite[HatScripts.Length];
        for (int i = 0; i < HatScripts.Length; i++) slots.newHatCallouts[i] = Art(HatScripts[i] + " callout");
        slots.coinSpawn = Obj("coinSpawn", machine);
    }

    static void Stats()
    {
        Common();
        // Stats gets only the common objects and a GUISounds.
        Obj("StatsMenu").AddComponent<GUISounds>();
    }
}
