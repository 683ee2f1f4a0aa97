// The engine's part that Unity's scene and inspector play: builds the game's scene in code, every
// component where its callers put it, with data assets, prefabs and inspector values that play.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Builds the game's object tree in code. Every object made by Make is recorded in `all`, so Find
/// reaches inactive objects and prefab templates as well as live ones.
/// </summary>
public static class Scene
{
    /// <summary>
    /// The parent of the templates for chunks, items, traps and foreground pieces. It stays
    /// inactive after the root is activated, so the templates never run themselves.
    /// </summary>
    static GameObject prefabs;
    /// <summary>
    /// Objects in the order of creation since the last Load. Find takes the last match, so the
    /// newest object with a given name wins.
    /// </summary>
    static List<GameObject> all;

    // Loads the scene anew, as entering play mode does: the game's static state reset, the objects
    // built inactive, the inspector's test switches set, then all woken at once.
    public static void Load(Action<GameController> settings = null)
    {
        // Engine state is reset before the static fields are cleared and the new objects are
        // created.
        Engine.Reset();
        // Every static field of every type in GameController's assembly is set to null, except
        // const and readonly ones, so references such as singleton instances from the previous
        // load do not survive.
        foreach (FieldInfo field in typeof(GameController).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
            if (!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, null);
        // Must be replaced before the first Make, which appends to it.
        all = new List<GameObject>();
        // The root starts inactive, so components added during Build do not wake until the
        // SetActive(true) call below, after the settings are applied.
        GameObject root = Make("Scene", null, active: false);
        prefabs = Make("Prefabs", root, active: false);
        GameController game = Build(root);
        settings?.Invoke(game);
        root.SetActive(true);
    }

    // An object of the scene by name, active or not.
    public static GameObject Find(string name) =>
        all.LastOrDefault(g => g && g.name == name) ?? UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name);

    static GameController Build(GameObject root)
    {
        #region Data
        // The biomeImpact values are -2 for desert and ice and -1 for cave; Show prints them as
        // energy per second.
        Biome desert = MakeBiome("desert", -2), ice = MakeBiome("ice", -2), cave = MakeBiome("cave", -1);
        foreach (Biome biome in new[] { desert, ice, cave })
        {
            // Each biome gets two healthy foods at +5, one fast food at -10, one legendary at +20
            // and one trap, with names prefixed by the biome, for example "iceBurger" or
            // "caveTrap".
            biome.healthyItems = new List<Item> { Food(biome.name + "Fruit", 5), Food(biome.name + "Water", 5) };
            biome.fastFoodItems = new List<Item> { Food(biome.name + "Burger", -10) };
            biome.legendaryItems = new List<Item> { Food(biome.name + "GoldenHeart", 20) };
            // Only the legendary prefab also carries HeartToCollect.
            biome.legendaryItems[0].prefab.AddComponent<HeartToCollect>();
            biome.traps = new List<TrapSC> { TrapAsset(biome.name + "Trap") };
        }
        // Special items differ only in their biomeImpact: 2 for the parasol, fan and scarf, and 1
        // for the lamp.
        desert.specialItems = new List<SpecialItem> { Special("parasol", 2), Special("fan", 2) };
        ice.specialItems = new List<SpecialItem> { Special("scarf", 2) };
        cave.specialItems = new List<SpecialItem> { Special("lamp", 1) };
        // Only the desert trap gets a Sparks particle child, wired to its
        // SpecialTrapParticleController on the x axis.
        ParticleSystem sparks = Make("Sparks", desert.traps[0].prefab).AddComponent<ParticleSystem>();
        var particles = desert.traps[0].prefab.AddComponent<SpecialTrapParticleController>();
        particles.particle = sparks;
        particles.xAxis = true;
        // The bird trap belongs to no biome's traps list; chunks reach it only through the
        // PlaceForBird places wired in the Chunks region.
        TrapSC birdTrap = TrapAsset("bird");
        var bird = birdTrap.prefab.AddComponent<Bird>();
        birdTrap.prefab.AddComponent<Animator>();
        bird.randomHeight = true;
        // Jump range 1 to 3 and trickle range 2 to 4, with a random height.
        bird.jumpMin = 1; bird.jumpMax = 3; bird.trickleMin = 2; bird.trickleMax = 4;
        #endregion

        #region Game controller
        GameObject controllerObject = Make("GameController", root);
        GameController game = controllerObject.AddComponent<GameController>();
        // The starting speed setting, changed later by the menu's speed up and down buttons.
        game.speed = 8;
        game.jumps = 2;
        game.desert = true;
        controllerObject.AddComponent<DataManager>();
        BiomeController biomes = controllerObject.AddComponent<BiomeController>();
        biomes.bDesert = desert; biomes.bIce = ice; biomes.bCave = cave;
        controllerObject.AddComponent<Superspeed>();
        // SFX plays through an AudioSource on the same controller object.
        controllerObject.AddComponent<SFX>().audioSource = controllerObject.AddComponent<AudioSource>();
        // Show reads musicVolume and sfxVolume from this mixer.
        controllerObject.AddComponent<Options>().audioMixer = new AudioMixer { name = "Mixer" };
        controllerObject.AddComponent<PauseSpineAnimations>();
        controllerObject.AddComponent<PlayerStatistics>();
        #endregion

        #region World
        GameObject world = Make("World", root);
        GameObject movingObjectsObject = Make("MovingObjects", world);
        MovingObjects movingObjects = movingObjectsObject.AddComponent<MovingObjects>();
        // The start position is at x -10 relative to MovingObjects.
        movingObjects.startPosition = Make("StartPosition", movingObjectsObject, -10, 0);
        // Trigger boundaries tagged with their own names, at x 10 and x -24 of the world.
        Make("TheBeginningOfTheWorld", world, 10, 0, tag: "TheBeginningOfTheWorld").AddComponent<BoxCollider>().isTrigger = true;
        Make("TheEndOfTheWorld", world, -24, 0, tag: "TheEndOfTheWorld").AddComponent<BoxCollider>().isTrigger = true;
        // Both boundaries become thin walls 0.2 wide and 20 high.
        foreach (BoxCollider end in new[] { "TheBeginningOfTheWorld", "TheEndOfTheWorld" }.Select(n => Find(n).GetComponent<BoxCollider>())) end.size = new Vector3(0.2f, 20, 1);

        // The hero starts at (0, 1) and is tagged Player, as is its hitbox below.
        GameObject hero = Make("Hero", world, 0, 1, tag: "Player");
        hero.AddComponent<CharacterController>();
        PlayerController player = hero.AddComponent<PlayerController>();
        player.hero = hero.AddComponent<SkeletonAnimation>();
        player.hero.initialSkinName = "synek";
        player.gravityScale = 0.1f;
        player.jumpSpeed = 0.3f;
        // Fills the controller's animation reference fields, named after the fields.
        Animations(player);
        // The hitbox is a trigger 0.8 wide and 1.8 high, centred on the hero.
        GameObject hitBox = Box2D("PlayerHitBox", hero, 0, 0, 0.8f, 1.8f);
        hitBox.tag = "Player";
        player.player_hitboxes = new List<GameObject> { hitBox };
        // The shield hitbox starts inactive.
        player.shield_hitbox = Make("ShieldHitBox", hero, active: false);
        player.jumpDust = Make("JumpDust", hero, 0, -1).AddComponent<ParticleSystem>();
        player.healthyFoodCollected = Make("HealthyFoodCollected", hero).AddComponent<ParticleSystem>();
        player.unhealthyFoodCollected = Make("UnhealthyFoodCollected", hero).AddComponent<ParticleSystem>();
        player.hitStun = Make("HitStun", hero).AddComponent<ParticleSystem>();
        player.hitStars = Make("HitStars", hero).AddComponent<ParticleSystem>();
        player.jumpClip = new AudioClip { name = "jump" };

        ForegroundController foreground = Make("Foreground", world).AddComponent<ForegroundController>();
        foreground.speed = 1.5f;
        // Foreground pieces start from x 30, y -1 of the Foreground object.
        foreground.position = Make("ForegroundPosition", foreground.gameObject, 30, -1);
        foreground.desertPrefab = Foreground("Palm");
        foreground.icePrefab = Foreground("IceRock");
        // The cave top prefabs come from CaveTop, each with a spider.
        foreground.caveTopEnterPrefab = CaveTop("CaveTopEnterPrefab");
        foreground.caveTopExitPrefab = CaveTop("CaveTopExitPrefab");

        GameObject background = Make("Background", world);
        var layers = new List<BackgroundObjects>();
        // Two parallax layers: Mountains moving at 0.3 and Hills at 0.6.
        foreach ((string name, float speed) in new[] { ("Mountains", 0.3f), ("Hills", 0.6f) })
        {
            var layer = Make(name, background).AddComponent<BackgroundObjects>();
            layer.speed = speed;
            layer.bDesert = desert; layer.bIce = ice;
            layer.desert = Make("Desert" + name, layer.gameObject);
            layer.ice = Make("Ice" + name, layer.gameObject);
            // Each biome group gets three pieces at x -30, 0 and 30. Each box is 30 wide with
            // offset 15, so it spans x to x+30 and the three tile -30 to 60. Each piece's "End"
            // child marks its right edge.
            foreach (GameObject group in new[] { layer.desert, layer.ice })
                for (int i = 0; i < 3; i++)
                {
                    GameObject piece = Box2D(group.name + i, group, -30 + 30 * i, 0, 30, 1, 15, 5);
                    piece.AddComponent<Rigidbody2D>();
                    piece.AddComponent<BackgroundObject>();
                    Make("End", piece, 30, 0);
                }
            layers.Add(layer);
        }
        // A trigger at x -40, tagged for the background pieces to detect.
        Box2D("TheEndOfTheBackground", background, -40, 0, 1, 20).tag = "TheEndOfTheBackground";
        Make("BackgroundController", background).AddComponent<BackgroundController>().backgroundObjects = layers;

        // Snow hangs under the Hills layer's ice group, since layers[1] is Hills.
        GameObject snow = Make("Snow", layers[1].ice);
        snow.AddComponent<SnowController>();
        Make("Snowflakes", snow).AddComponent<ParticleSystem>();

        // The camera sits 3 units up and follows the hero on the y axis too.
        GameObject camera = Make("Main Camera", world, 0, 3);
        var follow = camera.AddComponent<FollowObjectPosition>();
        follow.objectToFollow = hero;
        follow.yAxis = true;
        #endregion

        #region Chunks
        // startObjects holds the first chunks of desert, ice and cave, in that order. The other
        // chunks are keyed by name so that the next-chunk tables can refer to them.
        var startObjects = new List<MovingObject>();
        var chunks = new Dictionary<string, MovingObject>();
        foreach (Biome biome in new[] { desert, ice })
        {
            string n = biome.name;
            // Chunk arguments are length, item places and trap places: a 22-long start with 2
            // items, then 20-long chunks.
            startObjects.Add(Chunk(n + "Start", biome, 22, 2, 0));
            chunks[n + "Flat"] = Chunk(n + "Flat", biome, 20, 3, 0);
            chunks[n + "Traps"] = Chunk(n + "Traps", biome, 20, 1, 1);
            chunks[n + "Birds"] = Chunk(n + "Birds", biome, 20, 1, 0);
            // Birds has no trap places from Chunk, so this PlaceForBird at x 12 becomes
            // placesForTraps[0], and only the bird trap can spawn there.
            chunks[n + "Birds"].placesForTraps.Add(Make("PlaceForBird", chunks[n + "Birds"].gameObject, 12, 0).AddComponent<PlaceForTrap>());
            chunks[n + "Birds"].placesForTraps[0].traps = new List<TrapSC> { birdTrap };
            chunks[n + "Heart"] = Chunk(n + "Heart", biome, 20, 3, 0);
            // The heart chunk's three item places get fastFoodChance 0, and a fixed heart sits at
            // x 12.
            foreach (PlaceForItem place in chunks[n + "Heart"].placesForItems) place.fastFoodChance = 0;
            Box2D("Heart", chunks[n + "Heart"].gameObject, 12, 1, 0.6f, 0.6f).AddComponent<HeartToCollect>();
            chunks[n + "Boost"] = Chunk(n + "Boost", biome, 20, 1, 0);
            Box2D("Boost", chunks[n + "Boost"].gameObject, 12, 1, 0.6f, 0.6f).AddComponent<BoostItem>();
            // The hole chunk has a gap in its ground from x 8 to 12; see Hole.
            chunks[n + "Hole"] = Hole(n + "Hole", biome);
        }
        chunks["caveEntry"] = Chunk("caveEntry", cave, 20, 1, 0);
        // Entering the cave sets ChangeBackground's show to false and exiting sets it to true.
        chunks["caveEntry"].gameObject.AddComponent<ChangeBackground>().show = false;
        Make("CaveTopEnter", chunks["caveEntry"].gameObject, tag: "CaveTopEnter");
        chunks["cave"] = Chunk("cave", cave, 20, 2, 1);
        // caveStart is the third start object, so startObjects[2] below is this chunk.
        startObjects.Add(Chunk("caveStart", cave, 22, 2, 0));
        chunks["caveExit"] = Chunk("caveExit", cave, 20, 1, 0);
        chunks["caveExit"].gameObject.AddComponent<ChangeBackground>().show = true;
        Make("CaveTopExit", chunks["caveExit"].gameObject, tag: "CaveTopExit");
        CaveExit caveExit = chunks["caveExit"].gameObject.AddComponent<CaveExit>();
        // The cave exit holds references to both surface flat chunks.
        caveExit.desertExit = chunks["desertFlat"].gameObject;
        caveExit.iceExit = chunks["iceFlat"].gameObject;
        foreach (Biome biome in new[] { desert, ice })
        {
            string n = biome.name;
            // The weights add up to 100 (35 + 15 + 10 × 5). Every desert or ice chunk, start and
            // hole included, continues within its own biome or into caveEntry.
            var next = new List<(string, int)> { (n + "Flat", 35), (n + "Traps", 15), (n + "Birds", 10), (n + "Heart", 10), (n + "Boost", 10), (n + "Hole", 10), ("caveEntry", 10) };
            foreach (MovingObject chunk in chunks.Values.Concat(startObjects).Where(c => c.biome == biome)) Next(chunk, chunks, next);
        }
        // caveEntry always leads into cave, and caveExit always returns to desertFlat.
        Next(chunks["caveEntry"], chunks, new List<(string, int)> { ("cave", 100) });
        // Inside the cave, including caveStart, the next chunk is cave with weight 40 or caveExit
        // with weight 60.
        foreach (MovingObject chunk in new[] { chunks["cave"], startObjects[2] }) Next(chunk, chunks, new List<(string, int)> { ("cave", 40), ("caveExit", 60) });
        Next(chunks["caveExit"], chunks, new List<(string, int)> { ("desertFlat", 100) });
        movingObjects.startObjects = startObjects;
        #endregion

        #region Game canvas
        GameObject gameCanvas = Make("GameCanvas", root);
        game.gameCanvas = gameCanvas;
        UI ui = gameCanvas.AddComponent<UI>();
        Counter counter = gameCanvas.AddComponent<Counter>();
        counter.delay = 1;
        counter.fullSizeTime = 0.5f;
        counter.text = Text("CounterText", gameCanvas, false);
        // The msg component sits on the Message text object and writes to that same
        // TextMeshProUGUI.
        game.msg = Text("Message", gameCanvas, false).gameObject.AddComponent<msg>();
        game.msg.text = game.msg.GetComponent<TextMeshProUGUI>();
        Shake shake = gameCanvas.AddComponent<Shake>();
        // Shake moves the camera object.
        shake.objects = new List<GameObject> { camera };
        CaveLight caveLight = gameCanvas.AddComponent<CaveLight>();
        caveLight.caveLight = Make("CaveLightImage", gameCanvas, 0, 1).AddComponent<Image>();
        // Set assigns by field name through reflection, which also reaches non-public fields.
        Set(caveLight, "PlayerController", player);
        ActiveItems activeItems = gameCanvas.AddComponent<ActiveItems>();
        // One ActiveItems instance is shared by CaveLight, the player and, below, the avatar.
        caveLight.ActiveItems = player.activeItems = activeItems;

        game.game_UI = Make("GameUI", gameCanvas);
        // GameButtons under GameUI is the part UI disables on pause.
        ui.disableOnPause = Make("GameButtons", game.game_UI);
        ui.pauseButton = Make("pauseButton", ui.disableOnPause).AddComponent<Button>();
        ItemsToChoose itemsToChoose = Make("ItemsToChoose", game.game_UI).AddComponent<ItemsToChoose>();
        itemsToChoose.itemObjects = new List<ItemToChoose>();
        activeItems.itemObjects = new List<ActiveItem>();
        // Three slots, Slot1 to Slot3, each a button with an icon, an inactive tutorial Hand and a
        // Count text.
        for (int i = 1; i <= 3; i++)
        {
            GameObject slot = Make("Slot" + i, itemsToChoose.gameObject);
            slot.AddComponent<Button>();
            ItemToChoose itemToChoose = slot.AddComponent<ItemToChoose>();
            itemToChoose.icon = Make("Icon", slot).AddComponent<Image>();
            itemToChoose.tutHand = Make("Hand", slot, active: false);
            itemToChoose.countText = Text("Count", slot);
            itemsToChoose.itemObjects.Add(itemToChoose);
        }
        // Two inactive active-item displays, each with a time text and an image.
        for (int i = 1; i <= 2; i++)
        {
            ActiveItem activeItem = Make("ActiveItem" + i, game.game_UI, active: false).AddComponent<ActiveItem>();
            activeItem.timeText = Text("Time", activeItem.gameObject);
            activeItem.itemImage = Make("Image", activeItem.gameObject).AddComponent<Image>();
            activeItems.itemObjects.Add(activeItem);
        }

        game.game_UI2 = Make("GameUI2", gameCanvas);
        Combo combo = Make("Combo", game.game_UI2).AddComponent<Combo>();
        combo.energy_symbol = combo.gameObject.AddComponent<Image>();
        // The energy symbol starts empty, and ComboFull starts inactive.
        combo.energy_symbol.fillAmount = 0;
        combo.animation = Make("ComboFull", combo.gameObject, active: false);
        AvatarController avatar = Make("Avatar", game.game_UI2).AddComponent<AvatarController>();
        avatar.ActiveItems = activeItems;
        avatar.heat = Make("Heat", avatar.gameObject);
        avatar.cold = Make("Cold", avatar.gameObject);
        avatar.boy = Make("AvatarBoy", avatar.gameObject);
        avatar.girl = Make("AvatarGirl", avatar.gameObject);
        // Each gender gets four effect objects, always in the order Normal, Cold, Hot, Dark.
        var effects = new[] { "Normal", "Cold", "Hot", "Dark" };
        avatar.boy_effects = effects.Select(e => Make("Boy" + e, avatar.boy)).ToList();
        avatar.girl_effects = effects.Select(e => Make("Girl" + e, avatar.girl)).ToList();

        PausePanel pausePanel = Make("PausePanel", gameCanvas, active: false).AddComponent<PausePanel>();
        ui.pausePanel = pausePanel.gameObject;
        pausePanel.resume = Make("resumeButton", pausePanel.gameObject).AddComponent<Button>();
        pausePanel.restart = Make("pauseRestartButton", pausePanel.gameObject).AddComponent<Button>();
        pausePanel.settings = Make("pauseSettingsButton", pausePanel.gameObject).AddComponent<Button>();
        pausePanel.exitBtn = Make("pauseExitButton", pausePanel.gameObject).AddComponent<Button>();
        // exit and exitBtn refer to the same pauseExitButton object.
        pausePanel.exit = pausePanel.exitBtn.gameObject;

        EndPanel endPanel = Make("EndPanel", gameCanvas, active: false).AddComponent<EndPanel>();
        game.endPanel = endPanel;
        ui.endPanel = endPanel.gameObject;
        endPanel.restart = Make("endRestartButton", endPanel.gameObject).AddComponent<Button>();
        endPanel.exit = Make("endExitButton", endPanel.gameObject).AddComponent<Button>();
        endPanel.share = Make("shareButton", endPanel.gameObject).AddComponent<Button>();
        endPanel.score = Text("Score", endPanel.gameObject);
        endPanel.newRecord = Make("NewRecord", endPanel.gameObject);
        endPanel.newRecordGlow = Make("NewRecordGlow", endPanel.gameObject);
        endPanel.happyEnding = new AudioClip { name = "happyEnding" };
        endPanel.confetti = Make("Confetti", endPanel.gameObject).AddComponent<ParticleSystem>();
        #endregion

        #region Menu canvas
        // Program's Click looks this canvas up by the name "MenuCanvas" to decide which buttons
        // the menu covers.
        GameObject menu = Make("MenuCanvas", root);
        // The same menu object is given to both the game and the player.
        game.menuCanvas = player.menu = menu;
        StartScene startScene = menu.AddComponent<StartScene>();
        Set(startScene, "splash", Make("Splash", menu));
        // The menu hero starts inactive and is listed in spineObjects, the list the
        // startScene.Invoke below refers to.
        GameObject menuHero = Make("MenuHero", menu, active: false);
        menuHero.AddComponent<SkeletonAnimation>();
        Set(startScene, "spineObjects", new List<GameObject> { menuHero });
        game.startButton = Make("startButton", menu).AddComponent<Button>();
        game.startTutorial = Make("startTutorial", menu).AddComponent<Button>();
        // Listeners are added here in code; the start and tutorial buttons are only handed to the
        // game.
        Make("speedUpButton", menu).AddComponent<Button>().onClick.AddListener(game.IncreaseSpeed);
        Make("speedDownButton", menu).AddComponent<Button>().onClick.AddListener(game.DescreaseSpeed);

        SetGender gender = Make("Gender", menu).AddComponent<SetGender>();
        gender.avatarController = avatar;
        gender.playerController = player;
        gender.boy_disabled = new Sprite { name = "boy_disabled" };
        gender.boy_enabled = new Sprite { name = "boy_enabled" };
        gender.girl_disabled = new Sprite { name = "girl_disabled" };
        gender.girl_enabled = new Sprite { name = "girl_enabled" };
        gender.boy = Make("boyButton", gender.gameObject);
        gender.girl = Make("girlButton", gender.gameObject);
        // Both gender buttons get a Button and an Image, which the enabled and disabled sprites
        // above belong to.
        foreach (GameObject button in new[] { gender.boy, gender.girl }) { button.AddComponent<Button>(); button.AddComponent<Image>(); }
        gender.tutBoy = Make("TutBoy", gender.gameObject);
        gender.tutGirl = Make("TutGirl", gender.gameObject);

        GameObject settings = Make("SettingsPanel", menu, active: false);
        // The settings panel starts inactive and is shown and hidden only by these two listeners.
        Make("settingsButton", menu).AddComponent<Button>().onClick.AddListener(() => settings.SetActive(true));
        Make("closeSettingsButton", settings).AddComponent<Button>().onClick.AddListener(() => settings.SetActive(false));
        var scrollBar = Make("ScrollBar", settings);
        scrollBar.AddComponent<Scrollbar>();
        scrollBar.AddComponent<FakeScrollBar>().size = 0.3f;
        SettingsPanel settingsPanel = settings.AddComponent<SettingsPanel>();
        // Each settings toggle has an "Off" child as its first child.
        settingsPanel.music_btn = Toggle("musicButton", settings);
        settingsPanel.sfx_btn = Toggle("sfxButton", settings);
        settingsPanel.notif_btn = Toggle("notifButton", settings);
        settingsPanel.snow_btn = Toggle("snowButton", settings);
        settingsPanel.vibrations_btn = Toggle("vibrationsButton", settings);
        #endregion

        // the splash's animation ends with an event that shows the menu's spine objects
        startScene.Invoke("SetSpineObjectsActive", 1f);
        // Returns the controller so Load can apply the test switches to it.
        return game;
    }

    #region Prefabs
    /// <summary>
    /// The trigger area is centred at length/2, so it spans 0 to length; for 20 the centre is 10.
    /// Item places are spread evenly at i*length/(items+1), so 3 items on 20 sit at 5, 10 and 15.
    /// Every trap place is at x 14.
    /// </summary>
    static MovingObject Chunk(string name, Biome biome, float length, int items, int traps)
    {
        GameObject go = Make(name, prefabs);
        go.AddComponent<Rigidbody>();
        MovingObject chunk = go.AddComponent<MovingObject>();
        chunk.biome = biome;
        BoxCollider area = go.AddComponent<BoxCollider>();
        area.isTrigger = true;
        area.center = new Vector3(length / 2, 0, 0);
        area.size = new Vector3(length, 10, 1);
        // A name ending in "Hole" leaves a gap: ground from 0 to 8 and from 12 to the end.
        if (go.name.EndsWith("Hole"))
        {
            Ground(go, 0, 8);
            Ground(go, 12, length);
        }
        else Ground(go, 0, length);
        // PlaceForNext sits at the chunk's far end.
        chunk.placeForNext = Make("PlaceForNext", go, length, 0);
        chunk.placesForItems = Enumerable.Range(1, items).Select(i => Make("PlaceForItem", go, i * length / (items + 1), 1).AddComponent<PlaceForItem>()).ToList();
        chunk.placesForTraps = Enumerable.Range(1, traps).Select(i => Make("PlaceForTrap", go, 14, 0).AddComponent<PlaceForTrap>()).ToList();
        // Every place starts with an empty list, which later code may fill, as at PlaceForBird.
        foreach (PlaceForItem place in chunk.placesForItems) place.placesForSameItem = new List<PlaceForItem>();
        foreach (PlaceForTrap place in chunk.placesForTraps) place.traps = new List<TrapSC>();
        return chunk;
    }

    static void Ground(GameObject chunk, float from, float to)
    {
        BoxCollider ground = chunk.AddComponent<BoxCollider>();
        // Builds a 1-thick slab whose top is at y 0. For 12 to 20 the centre x is 16 and the width
        // 8.
        ground.center = new Vector3((from + to) / 2, -0.5f, 0);
        ground.size = new Vector3(to - from, 1, 1);
    }

    // a gap from 8 to 12 with the hole's trigger in it, a trap at its bottom and a bridge over it
    static MovingObject Hole(string name, Biome biome)
    {
        // Made through Chunk, whose name-suffix check leaves the ground gap from 8 to 12.
        MovingObject chunk = Chunk(name, biome, 20, 1, 0);
        // A 4-wide trigger centred at x 10 fills the gap just below the ground.
        Hole hole = Box2D("Hole", chunk.gameObject, 10, -1.25f, 4, 0.5f).AddComponent<Hole>();
        // The bridge starts inactive; its 4-wide collider would close the gap.
        hole.bridge = Make("Bridge", chunk.gameObject, 10, 0, active: false);
        BoxCollider bridge = hole.bridge.AddComponent<BoxCollider>();
        bridge.center = new Vector3(0, -0.5f, 0);
        bridge.size = new Vector3(4, 1, 1);
        // A trigger carrying Trap sits 4 units down at the bottom of the gap.
        Box2D("HoleBottom", chunk.gameObject, 10, -4, 4, 1).AddComponent<Trap>();
        return chunk;
    }

    /// <summary>
    /// Each name must be a key of chunks. The weighted entries replace the chunk's nextObjects list
    /// by reflection.
    /// </summary>
    static void Next(MovingObject chunk, Dictionary<string, MovingObject> chunks, List<(string name, int chance)> next) =>
        Set(chunk, "nextObjects", next.Select(n => new MovingObject.SerializedEntry { nextObject = chunks[n.name].gameObject, chance = n.chance }).ToList());

    static GameObject CaveTop(string name)
    {
        // The box is 20 wide and 2 high, offset by (10, 2.5), so it spans x 0 to 20 above the
        // ground. The spider hangs at (10, 4).
        GameObject go = Box2D(name, prefabs, 0, 0, 20, 2, 10, 2.5f);
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<ForegroundObject>();
        CaveTop caveTop = go.AddComponent<CaveTop>();
        caveTop._spider = Make("Spider", go, 10, 4);
        Spider spider = caveTop._spider.AddComponent<Spider>();
        spider.spider = caveTop._spider.AddComponent<SkeletonAnimation>();
        Animations(spider);
        return go;
    }

    static GameObject Foreground(string name)
    {
        GameObject go = Box2D(name, prefabs, 0, 0, 2, 2);
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<ForegroundObject>();
        return go;
    }
    #endregion

    #region Assets
    static Biome MakeBiome(string name, float impact) => new Biome { name = name, biomeImpact = impact };

    static Item Food(string name, float energy)
    {
        // The take sound is an empty clip named after the item.
        var item = new Item { name = name, energyImpact = energy, takeSound = new AudioClip { name = name } };
        item.prefab = Box2D(name, prefabs, 0, 0, 0.6f, 0.6f);
        item.prefab.AddComponent<ItemToCollect>();
        return item;
    }

    static SpecialItem Special(string name, float biomeImpact)
    {
        // Every special item gives 5 energy and lasts 10; one clip serves for both taking and
        // using it.
        var item = new SpecialItem { name = name, energyImpact = 5, time = 10, biomeImpact = biomeImpact, sprite = new Sprite { name = name } };
        item.takeSound = item.useSound = new AudioClip { name = name };
        item.prefab = Box2D(name, prefabs, 0, 0, 0.6f, 0.6f);
        item.prefab.AddComponent<ItemToCollect>().specialItem = item;
        return item;
    }

    static TrapSC TrapAsset(string name)
    {
        var trap = new TrapSC { name = name };
        // The trap's box is 0.6 by 1 and stands on the ground at y 0.5.
        trap.prefab = Box2D(name, prefabs, 0, 0.5f, 0.6f, 1);
        trap.prefab.AddComponent<Trap>();
        return trap;
    }

    // every animation field of the component gets an animation named after it
    static void Animations(MonoBehaviour component)
    {
        // GetFields() without flags returns only public fields, so only public
        // AnimationReferenceAsset fields are filled.
        foreach (FieldInfo field in component.GetType().GetFields().Where(f => f.FieldType == typeof(AnimationReferenceAsset)))
        {
            // Every occurrence of "Anim" is removed, so a field named runAnim would get an
            // animation named "run".
            string name = field.Name.Replace("Anim", "");
            // Each animation is 0.5 long.
            field.SetValue(component, new AnimationReferenceAsset { name = name, Animation = new Spine.Animation { name = name, duration = 0.5f } });
        }
    }
    #endregion

    #region Helpers
    static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, bool active = true, string tag = "Untagged")
    {
        // The tag is set before parenting; the default is "Untagged".
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        // The position is local to the parent.
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        // Recorded even when inactive, so Find can reach it.
        all.Add(go);
        return go;
    }

    static GameObject Box2D(string name, GameObject parent, float x, float y, float width, float height, float offsetX = 0, float offsetY = 0)
    {
        GameObject go = Make(name, parent, x, y);
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        // Every Box2D collider is a trigger; the offset moves the box off the object's origin.
        box.isTrigger = true;
        box.size = new Vector2(width, height);
        box.offset = new Vector2(offsetX, offsetY);
        return go;
    }

    static TextMeshProUGUI Text(string name, GameObject parent, bool active = true) => Make(name, parent, active: active).AddComponent<TextMeshProUGUI>();

    // a settings button with its "off" mark as first child
    static Button Toggle(string name, GameObject parent)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        // Off is the button's first child.
        Make("Off", button.gameObject);
        return button;
    }

    /// <summary>
    /// Looks up an instance field by name, public or not, on the target's own type.
    /// </summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    #endregion
}
