using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code, as the scene files would, with blank placeholder art:
/// sprites, clips and prefabs are only names.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.scenes["Start"] = BuildStart;
        Engine.scenes["Main"] = BuildMain;
        Engine.scenes["GameOver"] = BuildGameOver;
        Engine.scenes["HighScores"] = BuildHighScores;
    }

    static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        var made = new GameObject(name);
        made.transform.parent = parent;
        made.transform.localPosition = new Vector3(x, y, 0);
        return made;
    }

    // Prefabs are kept out of the scene; their children follow them.
    static GameObject Prefab(string name)
    {
        GameObject prefab = Make(name, 0, 0);
        Engine.Prefab(prefab);
        return prefab;
    }

    static AudioSource Audio(GameObject owner, string clip)
    {
        AudioSource source = owner.AddComponent<AudioSource>();
        source.clip = new AudioClip(clip);
        return source;
    }

    static void Button(string name, float x, float y, Action onClick) =>
        Make(name, x, y).AddComponent<Button>().onClick = onClick;

    static BoxCollider2D Box(GameObject owner, float width, float height, bool trigger)
    {
        BoxCollider2D box = owner.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    static GameObject[] Digits() => Enumerable.Range(0, 10).Select(i =>
    {
        GameObject digit = Prefab("digit" + i);
        digit.tag = "numbers";
        return digit;
    }).ToArray();

    // Slots in a row, each an outline helper under its row.
    static Transform[] Slots(GameObject row, int count) => Enumerable.Range(0, count).Select(i =>
    {
        GameObject slot = Make("pos" + i, i * 0.5f, 0, row.transform);
        slot.AddComponent<position>();
        return slot.transform;
    }).ToArray();

    // Keeps an object at the top of the screen, the offset in from the given side and the top.
    static void Lock(GameObject locked, LockToScreen.ScreenLockHor side, float offset)
    {
        LockToScreen screenLock = locked.AddComponent<LockToScreen>();
        screenLock.horizontalLock = side;
        screenLock.verticalLock = LockToScreen.ScreenLockVer.TOP;
        screenLock.horizontalOffset = offset;
        screenLock.verticalOffset = offset;
    }

    static void Camera() => Make("Camera", 0, 0).AddComponent<Camera>();

    static MenuManager Menu()
    {
        GameObject menu = Make("MenuManager", 0, 0);
        Audio(menu, "buttonClick");
        return menu.AddComponent<MenuManager>();
    }

    static void BuildStart()
    {
        Camera();
        MenuManager menu = Menu();
        Button("Play", 0, 1, () => menu.LoadLevel("Main"));
        Button("HighScores", 0, 0, () => menu.LoadLevel("HighScores"));
        Button("Quit", 0, -1, menu.QuitGame);
        Button("RecyclingServices", -6, -4, menu.GoToDraviLioWebSite);
        Button("HomePage", -3, -4, menu.GoToFmHomePage);
        Button("Twitter", 0, -4, menu.FmTwitter);
        Button("Facebook", 3, -4, menu.FmFaceBook);
        Button("Instagram", 6, -4, menu.FmInsta);

        // MenuRatty finds its body and face colliders as children 3 and 4.
        GameObject rat = Make("Rat", -5, -1);
        rat.AddComponent<Animator>();
        rat.AddComponent<MenuRatty>();
        foreach (string part in new[] { "tail", "ears", "whiskers" }) Make(part, 0, 0, rat.transform);
        Make("body", 0, 0, rat.transform).AddComponent<CircleCollider2D>().radius = 1;
        Make("face", 0.5f, 1.3f, rat.transform).AddComponent<CircleCollider2D>().radius = 0.3f;
        Button("RatMenuJump", -5, -1, menu.RatMenuJump);

        GameObject truck = Make("Truck", 5, -2);
        truck.AddComponent<Animator>();
        Audio(truck, "truckHorn");
        truck.AddComponent<truckSpawner>().truckType = truckSpawner.TruckType.menu;

        GameObject best = Make("BestScore", 0, 3);
        best.AddComponent<GetHighScore>().highScore = best.AddComponent<Text>();
    }

    static GameObject Item(string name, ItemController.ItemTypeEnum type, ItemController.PowerUpTypeEnum powerUp, GameObject smoke)
    {
        GameObject item = Prefab(name);
        item.tag = "items";
        item.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        ItemController controller = item.AddComponent<ItemController>();
        controller.itemType = type;
        controller.powerUpType = powerUp;
        controller.smoke = smoke;
        controller.springPower = 500;
        controller.clip = Audio(item, name + "Sound").clip;
        item.AddComponent<ItemMoverScript>().enabled = false;
        item.AddComponent<EventLoggerScript>().itemName = name;
        item.AddComponent<CircleCollider2D>();
        item.AddComponent<Rigidbody2D>();
        item.AddComponent<Animator>();
        Make("glow", 0, 0, item.transform).AddComponent<SpriteRenderer>();
        return item;
    }

    // A bin bag rides the belt at its own speed and is thrown into the truck; it is no conveyor item.
    static GameObject Bag(string name, GameObject smoke)
    {
        GameObject bag = Item(name, ItemController.ItemTypeEnum.powerUp, ItemController.PowerUpTypeEnum.bonus, smoke);
        bag.tag = "Untagged";
        bag.AddComponent<BagItemCollisionDetection>();
        bag.AddComponent<BinBagExplosion>().explosion = Prefab("explosionEffect");
        Make("Explosion", 0, 0, bag.transform).SetActive(false);
        return bag;
    }

    static void BuildMain()
    {
        Camera();
        GameObject soundPlayer = Make("SoundPlayer", 0, 0);
        Audio(soundPlayer, "none");
        GameObject music = Make("Music", 0, 0);
        Audio(music, "music");

        GameObject levelObject = Make("LevelManager", 0, 0);
        Audio(levelObject, "gameOver");
        LevelManager level = levelObject.AddComponent<LevelManager>();
        level.soundPlayer = soundPlayer;
        level.musicPlayer = music;

        GameObject rat = Make("Rat", 7, 2.5f);
        rat.AddComponent<Animator>();
        rat.AddComponent<CircleCollider2D>().radius = 0.8f;
        MainRatty ratty = rat.AddComponent<MainRatty>();
        ratty.soundPlayer = soundPlayer;
        ratty.clip = new AudioClip("ratSqueak");

        // The score's nine digit slots are its children.
        GameObject score = Make("Score", -8, 4.4f);
        scoreValue digits = score.AddComponent<scoreValue>();
        digits.numberSprites = Digits();
        digits.posObjects = Slots(score, 9);
        Lock(score, LockToScreen.ScreenLockHor.LEFT, 0.5f);
        level.scoreValueObject = score;

        GameObject notifications = Make("NotificationSpawner", 0, 2);
        NotificationSpawner spawner = notifications.AddComponent<NotificationSpawner>();
        spawner.notificationPrefabs = new[] { "binEmptied", "contaminated", "couldHaveBeenRecycled", "cross",
            "truckBonus", "bagBonus", "gameOverScreen" }.Select(Prefab).ToArray();
        spawner.crossTrans = new[] { Make("cross1", -6.5f, -1.5f), Make("cross2", -3.5f, -1.5f), Make("cross3", 2.5f, -1.5f) }
            .Select(c => c.transform).ToArray();
        spawner.levelManager = level;
        level.ns = notifications;

        GameObject smoke = Prefab("smoke");
        GameObject factoryObject = Make("ItemFactory", -7.5f, 0.5f);
        ItemFactory factory = factoryObject.AddComponent<ItemFactory>();
        // Each wave widens the range by three: one more kind of recycling, food and general waste.
        var recycling = ItemController.ItemTypeEnum.recycling;
        var food = ItemController.ItemTypeEnum.food;
        var waste = ItemController.ItemTypeEnum.generalWaste;
        var none = ItemController.PowerUpTypeEnum.none;
        factory.prefabs = new[]
        {
            Item("can", recycling, none, smoke), Item("appleCore", food, none, smoke), Item("crispPacket", waste, none, smoke),
            Item("bottle", recycling, none, smoke), Item("bananaPeel", food, none, smoke), Item("nappy", waste, none, smoke),
            Item("newspaper", recycling, none, smoke), Item("crusts", food, none, smoke), Item("polystyrene", waste, none, smoke),
        };
        factory.powerUpPrefabs = new[] { Item("lifePowerUp", ItemController.ItemTypeEnum.powerUp, ItemController.PowerUpTypeEnum.life, smoke) };
        factory.binBags = new[] { Bag("recyclingBag", smoke), Bag("foodBag", smoke) };
        factory.binBagPos = new[] { Make("binBagPos1", -5, 0.5f).transform, Make("binBagPos2", -2, 0.5f).transform };

        GameObject waves = Make("WaveSpawner", 0, 0);
        GameObject subwave = Prefab("Subwave");
        subwave.AddComponent<SubwaveScript>();
        waves.AddComponent<WaveSpawner>().subwavePrefab = subwave;
        level.ws = waves;

        GameObject conveyor = Make("Conveyor", 0, 0.5f);
        conveyor.AddComponent<ConveyorBelt>();
        Box(conveyor, 16, 1, false);
        Audio(conveyor, "beltHum");

        GameObject minus500 = Prefab("minus500");
        foreach (var (name, x, type) in new[] { ("RecyclingBin", -6.5f, DmrBinDestroy.BinTypeEnum.mixedRecycling), ("FoodBin", -3.5f, DmrBinDestroy.BinTypeEnum.food) })
        {
            GameObject binObject = Make(name, x, -3);
            binObject.AddComponent<Animator>();
            DmrBinDestroy bin = binObject.AddComponent<DmrBinDestroy>();
            bin.binType = type;
            bin.clickCollider = Box(binObject, 2, 2, true);
            bin.soundPlayer = soundPlayer;
            bin.scoreFlash = minus500;
            bin.notificationSpawner = spawner;
            bin.yayClip = new AudioClip("cheer");
            bin.grumbleClip = new AudioClip("grumble");
            bin.leftBone = Make("leftBone", -0.8f, 0, binObject.transform);
            bin.rightBone = Make("rightBone", 0.8f, 0, binObject.transform);
            bin.stars = Make("stars", 0, 1, binObject.transform);
            bin.stars.SetActive(false);
            Make("notificationPosition", 0, 1.5f, binObject.transform);
        }

        GameObject wasteBin = Make("GeneralWasteBin", -0.5f, -3);
        wasteBin.AddComponent<Animator>();
        Audio(wasteBin, "none");
        Box(wasteBin, 2, 2, true);
        wasteBin.AddComponent<GwBinDestroy>().scoreFlash = minus500;
        Make("notificationPosition", 0, 1.5f, wasteBin.transform);

        GameObject furnaceObject = Make("Furnace", 2.5f, -3);
        Box(furnaceObject, 2, 2, true);
        GeneralWasteFurnace furnace = furnaceObject.AddComponent<GeneralWasteFurnace>();
        furnace.soundPlayer = soundPlayer;
        furnace.scoreFlash = minus500;
        furnace.notificationSpawner = spawner;
        furnace.flamesPrefab = Prefab("flames");
        furnace.flamePos = Make("flamePos", 0, 1, furnaceObject.transform).transform;
        furnace.clip = new AudioClip("furnaceRoar");
        furnace.grumbleClip = new AudioClip("grumble");
        Make("notificationPosition", 0, 1.5f, furnaceObject.transform);

        GameObject floor = Make("Floor", 0, -5);
        Box(floor, 20, 1, true);
        DestroyItem dropped = floor.AddComponent<DestroyItem>();
        dropped.soundPlayer = soundPlayer;
        dropped.clip = new AudioClip("thud");

        GameObject sounds = Make("SoundTrigger", 0, -1.5f);
        Box(sounds, 16, 0.5f, true);
        sounds.AddComponent<CollisionSoundPicker>();

        // Bags thrown into the truck's trigger layer ride under its collider.
        GameObject truck = Make("Truck", 6, -3);
        truck.AddComponent<Animator>();
        Audio(truck, "truckHorn");
        truck.AddComponent<truckSpawner>().truckType = truckSpawner.TruckType.main;
        GameObject truckCollider = Make("TruckCollider", 0, 0, truck.transform);
        Box(truckCollider, 3, 1.5f, false);
        truckCollider.AddComponent<TruckCollider>();
        GameObject bagTrigger = Make("BinBagTrigger", 0, 1, truck.transform);
        Box(bagTrigger, 3, 0.5f, true);
        BinBagTriggerLayer layer = bagTrigger.AddComponent<BinBagTriggerLayer>();
        layer.truckCollider = truckCollider;
        layer.soundPlayer = soundPlayer;
        layer.noteSpawner = spawner;
        layer.levelManager = level;
        layer.clip = new AudioClip("truckBonusSound");

        // Life icons: the one with lifeCount 1 goes first; GainLife's slots are where 1 and 2 stood.
        GameObject lifeSmoke = Prefab("lifeSmoke");
        GameObject LifeIcon(int count)
        {
            GameObject icon = Make("Life" + count, -8 + count * 0.7f, 3.6f);
            LoseLife lose = icon.AddComponent<LoseLife>();
            lose.lifeCount = count;
            lose.lifeSmoke = lifeSmoke;
            return icon;
        }
        for (int i = 1; i <= 3; i++) LifeIcon(i);
        GameObject lives = Make("GainLife", -7.3f, 3.6f);
        Make("slot1", 0, 0, lives.transform);
        Make("slot2", 0.7f, 0, lives.transform);
        GainLife gain = lives.AddComponent<GainLife>();
        gain.lifeSprite3 = LifeIcon(1);
        gain.lifeSprite2 = LifeIcon(2);
        Engine.Prefab(gain.lifeSprite3);
        Engine.Prefab(gain.lifeSprite2);
        gain.oneUp = Prefab("1UP");

        GameObject pauseButton = Make("PauseButton", 8.2f, 4.3f);
        pauseButton.AddComponent<SpriteRenderer>();
        Box(pauseButton, 1, 1, false);
        PauseScript pause = pauseButton.AddComponent<PauseScript>();
        pause.pause = new Sprite("pause");
        pause.play = new Sprite("play");
        PauseButtonManager pauseManager = pauseButton.AddComponent<PauseButtonManager>();
        pauseManager.pauseSprite = pause.pause;
        pauseManager.playSprite = pause.play;
        pauseButton.AddComponent<Button>().onClick = pauseManager.SetSprite;
        Lock(pauseButton, LockToScreen.ScreenLockHor.RIGHT, 0.7f);
        level.pauseButton = pauseButton;

        GameObject birds = Make("BirdSpawn", -10, 3);
        BirdSpawn birdSpawn = birds.AddComponent<BirdSpawn>();
        GameObject feathers = Prefab("feathers");
        feathers.AddComponent<ParticleSystem>();
        birdSpawn.birdPrefabs = new[] { "Sparrow", "BlueTit", "Goldfinch" }.Select(name =>
        {
            GameObject bird = Prefab(name);
            bird.AddComponent<CircleCollider2D>();
            BirdMover mover = bird.AddComponent<BirdMover>();
            mover.sparrowSpeed = 2;
            mover.feathers = feathers;
            mover.featherColor = new Color(0.6f, 0.4f, 0.2f);
            return bird;
        }).ToArray();
        birdSpawn.birdSpawnPositions = new[] { Make("spawn1", 0, 0, birds.transform).transform, Make("spawn2", 0, -0.5f, birds.transform).transform };
        birdSpawn.soundPlayer = soundPlayer;
        birdSpawn.clip = new AudioClip("birdSong");

        InstructionsScript instructions = Make("Instructions", 0, 1.5f).AddComponent<InstructionsScript>();
        instructions.firstInstruction = Prefab("firstPrompt");
        instructions.secondInstruction = Prefab("secondPrompt");
    }

    static void BuildGameOver()
    {
        Camera();
        GameObject end = Make("EndGameScore", 0, 1);
        EndGameScore endScore = end.AddComponent<EndGameScore>();
        endScore.numberSprites = Digits();
        endScore.posObjects = Slots(end, 8);
        endScore.newRecordGraphic = Prefab("newRecord");
        Make("graphicPos", 0, 1.5f, end.transform);

        GameObject rat = Make("Rat", -5, -1);
        rat.AddComponent<Animator>();
        rat.AddComponent<GameOverRatty>();

        MenuManager menu = Menu();
        Button("Play", -3, -3, () => menu.LoadLevel("Main"));
        Button("Menu", 0, -3, () => menu.LoadLevel("Start"));
        Button("HighScores", 3, -3, () => menu.LoadLevel("HighScores"));
    }

    static void BuildHighScores()
    {
        Camera();
        // The table is placed from the screen's top-left corner; each row draws one stored score.
        GameObject table = Make("HighScoreTable", 0, 0);
        table.AddComponent<HighScorePosition>();
        table.AddComponent<HighScoreWidth>();
        GameObject[] digits = Digits();
        for (int i = 1; i <= 5; i++)
        {
            GameObject row = Make("Row" + i, 0, -i, table.transform);
            HighScoreValue value = row.AddComponent<HighScoreValue>();
            value.highScoreInt = i;
            value.numberSprites = digits;
            value.posObjects = Slots(row, 9);
        }

        MenuManager menu = Menu();
        Button("Menu", 0, -4, () => menu.LoadLevel("Start"));
    }
}
