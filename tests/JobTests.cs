/*
 * Each test sets up a situation in the menus or the game with text steps, then checks two kinds of
 * evidence: the lines the stubs print (anim, sound, open, analytics and gizmo lines) and the state
 * left behind in scene objects, static counters, Time, AudioListener, Engine and PlayerPrefs.
 * Several timings are bracketed, with one step just before the expected moment showing nothing and
 * one just after showing the effect. Some tests write statics such as PlayerPrefs scores or
 * LevelManager.gameScore directly, to start from a known value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>One test a job of ../shared/jobs.md, played through the start program's shell.</summary>
public class JobTests : Play
{
    [Fact]
    public void PlayButtonSoundsAndLoadsTheGame()
    {
        Assert.Contains("sound MenuManager: buttonClick", Do("button Play"));
        // LoadScene only records Engine.pendingScene, so Main shows here because the switch
        // happens at the end of the frame the button was pressed in.
        Assert.Equal("Main", Engine.scene);
    }

    [Fact]
    public void MenuLinksOpenTheirAddresses()
    {
        string said = Do("button RecyclingServices", "button HomePage", "button Twitter", "button Facebook", "button Instagram");
        // OpenURL prints one open line per call, so five matches mean each button opened one https
        // address.
        Assert.Equal(5, Regex.Matches(said, "open https://").Count);
    }

    [Fact]
    public void QuitButtonAndEscapeEndTheProgram()
    {
        Assert.Contains("quit", Do("button Quit"));
        Assert.True(Engine.quit);
        // Cleared by hand so the Escape check below cannot pass on the value the Quit button left.
        Engine.quit = false;
        Do("button HighScores");
        Assert.Contains("quit", Do("key escape"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void MenuRatJumpsOnItsBodyStiffensOnItsFaceAndJumpsOnItsButton()
    {
        string said = Do("click -5 -1", "click -4.5 0.3", "button RatMenuJump");
        // The regex keeps the Rat's trigger names in printed order, so the body click, the face
        // click and the button must give exactly these three.
        Assert.Equal(new[] { "RatJump", "RatStiff", "RatJump" }, Regex.Matches(said, "anim Rat: (\\w+)").Select(m => m.Groups[1].Value));
    }

    [Fact]
    public void MenuTruckDrivesAndAParkedTruckSoundsASecondLater()
    {
        Assert.Contains("anim Truck: TruckDrive", opening);
        // The Animator stub has no controller, so the state is set directly for IsName to report.
        Do("state Truck TruckItemPark");
        // Silent after 0.9 s and heard by 1.1 s, so the horn's delay lies between the two.
        Assert.DoesNotContain("sound Truck", Do("wait 0.9"));
        Assert.Contains("sound Truck: truckHorn", Do("wait 0.2"));
        // The AudioSource stub keeps isPlaying true until Stop, so false after one Idle frame
        // shows Stop was called.
        Do("state Truck Idle", "wait 0.02");
        Assert.False(Find("Truck").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void MenuShowsTheBestStoredScore()
    {
        PlayerPrefs.SetInt("HighScore1", 4200);
        // The score is stored while the menu is already open, so the menu is left and entered
        // again to read it.
        Do("button HighScores", "button Menu");
        Assert.Equal("4200", Find("BestScore").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void SubwavesComeFromTheFactoryAndLaterWavesDrawMoreKinds()
    {
        // The first item comes between 0.5 and 0.6 s after Play, the second within the next 1.9 s.
        Do("button Play", "wait 0.5");
        Assert.Empty(Items());
        Do("wait 0.1");
        Assert.Single(Items());
        Do("wait 1.9");
        Assert.Equal(2, Items().Count);
        var kinds = new Dictionary<int, HashSet<string>> { [1] = new HashSet<string>(), [2] = new HashSet<string>() };
        // Capped at 200 steps of 0.5 s so the loop ends even if wave 3 never comes; each item is
        // filed under the wave current when it is seen.
        for (int i = 0; i < 200 && WaveSpawner.waveNumber < 3; i++)
        {
            Do("wait 0.5");
            Items().ForEach(i => kinds[WaveSpawner.waveNumber].Add(i.gameObject.name));
            Sort();
        }
        Assert.Equal(3, Lives);
        Assert.Equal(9, ItemFactory.rangeToSpawn);
        // Assert.Subset requires wave 1 to draw only from these four kinds; wave 2 must draw at
        // least one newer kind.
        Assert.Subset(new HashSet<string> { "can(Clone)", "appleCore(Clone)", "crispPacket(Clone)", "lifePowerUp(Clone)" }, kinds[1]);
        Assert.NotEmpty(kinds[2].Intersect(new[] { "bottle(Clone)", "bananaPeel(Clone)", "nappy(Clone)" }));
    }

    [Fact]
    public void BeltMovesItsItemsAtItsRisingSpeedAndBagsAtTheirOwn()
    {
        Do("button Play");
        GameObject can = Engine.Find(Spawn("can"));
        GameObject bag = Engine.Find(Spawn("recyclingBag", -5));
        Do("wait 1");
        // From x -7.5 the can moves 4.5 to 5.1 units in one second, while the bag from -5 moves
        // about 2, so bags keep their own slower speed.
        Assert.InRange(can.transform.position.x, -7.5f + 5 * 0.9f, -7.5f + 5.1f);
        Assert.InRange(bag.transform.position.x, -5 + 2 * 0.9f, -5 + 2f);
        ConveyorBelt belt = Object.FindObjectOfType<ConveyorBelt>();
        Assert.InRange(belt.conveyorSpeed, 5.07f, 5.09f);
        belt.conveyorSpeed = 29.99f;
        Do("wait 0.5");
        Assert.Equal(30, ItemMoverScript.speed);
        Assert.True(belt.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void PressAndReleaseFarEnoughLaunchesAnItemAgainstTheDrag()
    {
        Do("button Play");
        GameObject can = Engine.Find(Spawn("can"));
        // The release is one unit above the press, and the can is sent downward, against the drag.
        Assert.Contains("anim can(Clone): Clicked", Do("press -7.5 0.5", "release -7.5 1.5"));
        Assert.True(can.GetComponent<Rigidbody2D>().velocity.y < 0);
        Assert.NotNull(can.transform.Find("smoke(Clone)"));
        GameObject bottle = Engine.Find(Spawn("bottle", -3));
        // A release at the press point is too short a drag, so the bottle gets no vertical speed.
        Do("press -3 0.5", "release -3 0.5");
        Assert.Equal(0, bottle.GetComponent<Rigidbody2D>().velocity.y);
    }

    [Fact]
    public void RecyclingBinScoresWidensClosesAndRejectsOtherWaste()
    {
        Do("button Play");
        Transform bone = Find("RecyclingBin").transform.Find("leftBone");
        string said = Do($"touch {Spawn("can")} RecyclingBin");
        Assert.Equal(2000, Score);
        Assert.Contains("anim Rat: RatJump", said);
        // One can moves the left bone to x -0.875; the fourth can closes the bin, and after the
        // fifth the bone stands at -1.1.
        Assert.Equal(-0.875f, bone.localPosition.x, 3);
        Do($"touch {Spawn("can")} RecyclingBin", $"touch {Spawn("can")} RecyclingBin");
        Assert.Contains("anim RecyclingBin: BinClosed", Do($"touch {Spawn("can")} RecyclingBin"));
        Do($"touch {Spawn("can")} RecyclingBin");
        Assert.Equal(-1.1f, bone.localPosition.x, 3);
        said = Do($"touch {Spawn("crispPacket")} RecyclingBin");
        // Five cans at 2000 make 10000; the crisp packet in the wrong bin takes 500 and a life,
        // giving 9500 and 2 lives, and empties the static recyclingItemCounter.
        Assert.Equal(9500, Score);
        Assert.Equal(2, Lives);
        Assert.Equal(0, DmrBinDestroy.recyclingItemCounter);
        Assert.Contains("analytics item_in_wrong_bin item_name=crispPacket bin_type=mixedRecycling", said);
        Assert.NotNull(Find("contaminated(Clone)"));
        Assert.NotNull(Find("cross(Clone)"));
        Do($"touch {Spawn("lifePowerUp")} RecyclingBin");
        Assert.Equal(3, Lives);
    }

    [Fact]
    public void FoodBinTakesFoodAndCallsOtherWasteRecyclable()
    {
        Do("button Play");
        Do($"touch {Spawn("appleCore")} FoodBin");
        Assert.Equal(2000, Score);
        // The food bin counts in generalWasteItemCounter, an instance field, unlike the static
        // recycling counter.
        Assert.Equal(1, Find("FoodBin").GetComponent<DmrBinDestroy>().generalWasteItemCounter);
        for (int i = 0; i < 4; i++) Do($"touch {Spawn("appleCore")} FoodBin");
        Assert.Equal(-1.1f, Find("FoodBin").transform.Find("leftBone").localPosition.x, 3);
        string said = Do($"touch {Spawn("can")} FoodBin");
        Assert.Equal(9500, Score);
        Assert.Equal(2, Lives);
        Assert.Contains("bin_type=food", said);
        Assert.NotNull(Find("couldHaveBeenRecycled(Clone)"));
    }

    [Fact]
    public void GeneralWasteBinTakesGeneralWasteAndPowerUps()
    {
        Do("button Play");
        Do($"touch {Spawn("crispPacket")} GeneralWasteBin");
        Assert.Equal(2000, Score);
        Do($"touch {Spawn("can")} GeneralWasteBin");
        // The can is a mistake here: 2000 less 500 gives 1500, with a life lost.
        Assert.Equal(1500, Score);
        Assert.Equal(2, Lives);
        Do($"touch {Spawn("lifePowerUp")} GeneralWasteBin");
        Assert.Equal(3, Lives);
    }

    [Fact]
    public void FurnaceBurnsGeneralWasteAndLogsWrongItems()
    {
        Do("button Play");
        Do($"touch {Spawn("nappy")} Furnace");
        Assert.Equal(2000, Score);
        Assert.NotNull(Find("flames(Clone)"));
        string said = Do($"touch {Spawn("appleCore")} Furnace");
        Assert.Equal(1500, Score);
        Assert.Equal(2, Lives);
        Assert.Contains("analytics item_in_wrong_bin item_name=appleCore bin_type=furnace", said);
    }

    [Fact]
    public void ItemReachingTheFloorIsGoneAndCostsALife()
    {
        Do("button Play", "wait 0.6");
        GameObject first = Items()[0].gameObject;
        // Starting 0.6 s after Play, the first item falls within 3.3 s; as with Unity objects, a
        // destroyed one tests false.
        Assert.Contains("sound SoundPlayer: thud", Do("wait 3.3"));
        Assert.False(first);
        Assert.Equal(2, Lives);
    }

    [Fact]
    public void ClickOnAFullBinEmptiesItForABonusAndABag()
    {
        Do("button Play");
        for (int i = 0; i < 4; i++) Do($"touch {Spawn("can")} RecyclingBin");
        string said = Do("click -6.5 -3");
        // Four cans make 8000, so emptying the full bin pays a 10000 bonus.
        Assert.Equal(18000, Score);
        Assert.Contains("sound SoundPlayer: cheer", said);
        Assert.NotNull(Find("recyclingBag(Clone)"));
        Assert.NotNull(Find("binEmptied(Clone)"));
        Assert.Equal(0, DmrBinDestroy.recyclingItemCounter);
        Assert.NotNull(Find("stars"));
        Do("wait 1");
        Assert.Null(Find("stars"));
    }

    [Fact]
    public void ThreeBagsThrownIntoTheTruckPayTheTripleBonusAndExplode()
    {
        Do("button Play");
        var bags = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            string bag = Spawn("recyclingBag", -2);
            bags.Add(Engine.Find(bag));
            // Each bag is launched with a one-unit drag and then meets the truck's trigger, after
            // which it is a child of the truck's collider.
            Do("press -2 0.5", "release -2 1.5", $"touch {bag} BinBagTrigger");
            Assert.Equal(Find("TruckCollider").transform, bags[i].transform.parent);
            // The first two bags pay 5000 each and the third 15000, so the totals run 5000, 10000,
            // 25000.
            Assert.Equal(new[] { 5000, 10000, 25000 }[i], Score);
        }
        Do("wait 0.1");
        Assert.All(bags, b => Assert.NotNull(b.transform.Find("explosionEffect(Clone)")));
        Assert.All(bags, b => Assert.Equal(0, b.GetComponent<SpriteRenderer>().color.a));
        Do("wait 2");
        Assert.All(bags, b => Assert.False(b));
        string can = Spawn("can", 6);
        Do($"touch {can} TruckCollider");
        Assert.Equal(Find("TruckCollider").transform, Engine.Find(can).transform.parent);
    }

    [Fact]
    public void LifeIconsGoWithSmokeAndComeBackWithOneUp()
    {
        Do("button Play");
        Do($"touch {Spawn("crispPacket")} FoodBin");
        Assert.Null(Find("Life1"));
        Assert.NotNull(Find("lifeSmoke(Clone)"));
        Do($"touch {Spawn("lifePowerUp")} FoodBin");
        Assert.NotNull(Find("Life1(Clone)"));
        Assert.NotNull(Find("1UP(Clone)"));
    }

    [Fact]
    public void ThirdMistakeEndsTheGame()
    {
        Do("button Play");
        // One correct can (2000) less two food-bin mistakes (500 each) leaves 1000; the furnace
        // mistake ends the game, and the stored 1000 leaves its penalty out.
        Do($"touch {Spawn("can")} RecyclingBin", $"touch {Spawn("can")} FoodBin", $"touch {Spawn("can")} FoodBin");
        string said = Do($"touch {Spawn("can")} Furnace");
        Assert.Contains("sound LevelManager: gameOver", said);
        Assert.Contains("anim Rat: RatSad", said);
        Assert.Null(Find("Music"));
        Assert.Null(Find("Score"));
        Assert.Null(Find("WaveSpawner"));
        Assert.NotNull(Find("gameOverScreen(Clone)"));
        Assert.Equal(1000, PlayerPrefs.GetInt("EndScore"));
        Assert.Equal(1000, PlayerPrefs.GetInt("HighScore1"));
        // The scene is still Main 2.9 s after the last mistake and GameOver by 3.0 s.
        Do("wait 2.9");
        Assert.Equal("Main", Engine.scene);
        Do("wait 0.1");
        Assert.Equal("GameOver", Engine.scene);
    }

    [Fact]
    public void ScoreShowsAsDigitsThatFollowEachChange()
    {
        Do("button Play");
        // Each read follows a 0.1 s wait so the shown digits can catch up with the score.
        Do($"touch {Spawn("can")} RecyclingBin", "wait 0.1");
        Assert.Equal("2000", Shown("Score"));
        Do($"touch {Spawn("can")} FoodBin", "wait 0.1");
        Assert.Equal("1500", Shown("Score"));
    }

    [Fact]
    public void PauseButtonStopsTimeAudioAndInputAndResumes()
    {
        Do("button Play");
        ItemController can = Engine.Find(Spawn("can")).GetComponent<ItemController>();
        string said = Do("click 8.19 4.3", "button PauseButton");
        Assert.Contains("analytics pause_clicked", said);
        Assert.Equal(0, Time.timeScale);
        Assert.True(AudioListener.pause);
        Assert.False(can.enabled);
        Assert.Equal("play", Find("PauseButton").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("play", Find("PauseButton").GetComponent<UnityEngine.UI.Button>().spriteState.pressedSprite.name);
        Do("click 8.19 4.3");
        Assert.Equal(1, Time.timeScale);
        Assert.True(can.enabled);
    }

    [Fact]
    public void EscapeInTheGameResumesHidesPauseAndGoesToTheMenu()
    {
        Do("button Play", "click 8.19 4.3");
        GameObject pause = Find("PauseButton");
        // Time.timeScale is a static that outlives the scene, so Escape must restore 1 before the
        // menu loads, or the menu would stay frozen.
        Do("key escape");
        Assert.Equal(1, Time.timeScale);
        Assert.False(pause.activeSelf);
        Assert.Equal("Start", Engine.scene);
    }

    [Fact]
    public void GameOverScreenShowsTheScoreAndARecord()
    {
        PlayerPrefs.SetInt("EndScore", 9461);
        PlayerPrefs.SetInt("HighScore1", 9461);
        Engine.Load("GameOver");
        Assert.Contains("anim Rat: SuccessRat", Do());
        Assert.Equal("9461", Shown("EndGameScore"));
        Assert.NotNull(Find("newRecord(Clone)"));
    }

    [Fact]
    public void HighScoreTableShowsTheFiveBestFromTheCorner()
    {
        int[] stored = { 9000, 750, 60, 5, 0 };
        for (int i = 0; i < 5; i++) PlayerPrefs.SetInt("HighScore" + (i + 1), stored[i]);
        Do("button HighScores");
        Assert.Equal(new[] { "9000", "750", "60", "5", "" }, Enumerable.Range(1, 5).Select(i => Shown("Row" + i)));
        // 9000 is the only stored score with a 9, so exactly one digit9 clone exists, at Row1's
        // first position.
        Assert.Equal(Find("Row1").transform.Find("pos0").position.x, Find("digit9(Clone)").transform.position.x, 3);
        // Screen y counts from the bottom, so 720 - 300 is 300 pixels below the top of the
        // 720-pixel screen.
        Vector3 corner = Camera.main.ScreenToWorldPoint(new Vector3(300, 720 - 300, 0));
        Assert.Equal(corner.x, Find("HighScoreTable").transform.position.x, 3);
    }

    [Fact]
    public void OneBirdAtATimeFliesAcrossAndSingsWhenClicked()
    {
        Do("button Play");
        GameObject bird = Object.FindObjectOfType<BirdMover>().gameObject;
        Vector3 at = bird.transform.position;
        // A click 0.04 right of the bird's centre still counts as a hit on it.
        string said = Do($"click {at.x + 0.04f} {at.y}");
        Assert.Contains("sound SoundPlayer: birdSong", said);
        Assert.NotNull(bird.transform.Find("feathers(Clone)"));
        Do("wait 4");
        Assert.Single(Object.FindObjectsOfType<BirdMover>());
        bird.transform.position = new Vector3(10.2f, 3, 0);
        Do("wait 0.1");
        Assert.False(bird);
    }

    [Fact]
    public void ClickOnTheGameRatAngersItAndLogsScoreAndWave()
    {
        Do("button Play");
        LevelManager.gameScore = 1200;
        string said = Do("click 7 2.5");
        Assert.Contains("anim Rat: RatAngry", said);
        Assert.Contains("sound SoundPlayer: ratSqueak", said);
        Assert.Contains("analytics rat_clicked score=1200 wave_number=1", said);
    }

    [Fact]
    public void FirstPromptShowsUntilTheFirstClickThenTheSecond()
    {
        Do("button Play", "wait 0.6");
        Assert.NotNull(Find("firstPrompt(Clone)"));
        Vector3 at = Items()[0].transform.position;
        Do($"press {at.x} {at.y}", "wait 1.1");
        Assert.Null(Find("firstPrompt(Clone)"));
        Assert.NotNull(Find("secondPrompt(Clone)"));
    }

    [Fact]
    public void LockedObjectsStayAtTheirScreenEdges()
    {
        Do("button Play");
        Find("PauseButton").transform.position = new Vector3(0, 0, 0);
        Do("wait 0.02");
        // With the camera at the origin and the stub's default size 5, this corner is (8.89, 5),
        // so the button stays at (8.19, 4.3), the point the pause tests click.
        Vector3 corner = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
        Assert.Equal(corner.x - 0.7f, Find("PauseButton").transform.position.x, 3);
        Assert.Equal(corner.y - 0.7f, Find("PauseButton").transform.position.y, 3);
    }

    [Fact]
    public void ItemEnteringTheSoundTriggerPlaysItsOwnSound()
    {
        Do("button Play");
        // The line names can(Clone), so the clip plays from the item's own AudioSource, not from
        // SoundPlayer.
        Assert.Contains("sound can(Clone): canSound", Do($"touch {Spawn("can")} SoundTrigger"));
    }

    [Fact]
    public void SpawnerHighScoreAreaAndPositionHelpersDrawOutlines()
    {
        Do("button Play");
        string said = Do("gizmos");
        Assert.Contains("gizmo sphere (-10.00, 3.00) radius 1", said);
        Assert.Contains("gizmo line (-10.00, 3.00) to (-10.00, 2.50)", said);
        // Pausing, then Escape to the menu, then HighScores reaches the table, whose outline box
        // is 10 by 5 and is one of 46 boxes drawn.
        Do("button PauseButton", "key escape", "button HighScores");
        said = Do("gizmos");
        Assert.Contains("size (10.00, 5.00)", said);
        Assert.Equal(46, Regex.Matches(said, "gizmo box").Count);
    }
}
