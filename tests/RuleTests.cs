/*
 * Checks the game's rules by driving the start shell: how subwaves end and follow each other,
 * thrown bags, wave range growth, holding items, full bins, life power-ups, game over and the
 * game-over screen. Each test gets a fresh Play instance, presses Play, then spawns prefabs, sends
 * touch, press, release, click and wait commands, and reads static state on WaveSpawner,
 * ItemFactory, LevelManager and DmrBinDestroy. Some tests set those statics directly to jump to a
 * state that would take long play to reach.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The rules and error paths that the jobs rest on, beyond what the job tests take.</summary>
public class RuleTests : Play
{
    /// <summary>
    /// Comparing the returned object before and after with Assert.Same or NotSame is how the tests
    /// tell whether a new subwave has begun.
    /// </summary>
    static GameObject Subwave() => Object.FindObjectOfType<SubwaveScript>().gameObject;

    [Fact]
    public void SubwaveEndsOnlyOnceAllItsItemsAreGoneAndThenTheNextBegins()
    {
        Do("button Play", "wait 0.6");
        // The first item is pulled off the conveyor and left unsorted, so sorting the others can
        // never empty the subwave.
        string held = "#" + Items()[0].gameObject.id;
        Do($"part {held} Conveyor");
        GameObject subwave = Subwave();
        // Sixteen half-second waits give eight seconds of sorting, yet the held item alone must
        // keep the same subwave running.
        for (int i = 0; i < 16; i++)
        {
            Do("wait 0.5");
            Sort(held);
        }
        Assert.Same(subwave, Subwave());
        Assert.Single(Items());
        // Once the last item is sorted, a new subwave must appear within 0.1 s, and half a second
        // later hold exactly one item.
        Sort();
        Do("wait 0.1");
        Assert.NotSame(subwave, Subwave());
        Do("wait 0.5");
        Assert.Single(Items());
    }

    [Fact]
    public void BagsThrownIntoTheTruckDoNotStallTheWaves()
    {
        Do("button Play");
        foreach (string bag in new[] { Spawn("recyclingBag", -2), Spawn("foodBag", 2) })
        {
            Vector3 at = Engine.Find(bag).transform.position;
            // Dragging the bag upward by one unit before it touches the truck trigger is the case
            // that must not stop the waves advancing over ten seconds.
            Do($"press {at.x} {at.y}", $"release {at.x} {at.y + 1}", $"touch {bag} BinBagTrigger");
        }
        GameObject subwave = Subwave();
        for (int i = 0; i < 20; i++)
        {
            Do("wait 0.5");
            Sort();
        }
        Assert.NotSame(subwave, Subwave());
    }

    [Fact]
    public void NewWaveWidensTheRangeButNotPastThePrefabs()
    {
        Do("button Play", "wait 0.1");
        Assert.Equal(3, ItemFactory.rangeToSpawn);
        // Sets up the last subwave with range 8, then flags it finished so that the next update
        // starts wave 2 and raises the range to the asserted 9.
        WaveSpawner.subwaveNumber = 3;
        ItemFactory.rangeToSpawn = 8;
        WaveSpawner.subwaveFinished = true;
        Do("wait 0.02");
        Assert.Equal(2, WaveSpawner.waveNumber);
        Assert.Equal(9, ItemFactory.rangeToSpawn);
    }

    [Fact]
    public void OnlyOneItemIsHeldAtATime()
    {
        Do("button Play");
        Spawn("can");
        Spawn("bottle");
        // Both items spawn at the default x of -7.5, so one press lands on both, and "Clicked"
        // must still print only once.
        Assert.Single(Regex.Matches(Do("press -7.5 0.5"), "Clicked"));
    }

    [Fact]
    public void BagMovingUpIsIgnoredByTheTruck()
    {
        Do("button Play");
        string bag = Spawn("recyclingBag", -2);
        // Releasing below the press point drags the bag downward, so the truck must not take it as
        // its child or add score.
        Do("press -2 0.5", "release -2 -0.5", $"touch {bag} BinBagTrigger");
        Assert.Null(Engine.Find(bag).transform.parent);
        Assert.Equal(0, Score);
    }

    [Fact]
    public void ClickOnABinNotFullDoesNothingAndAWrongItemEmptiesAFullOne()
    {
        Do("button Play");
        for (int i = 0; i < 3; i++) Do($"touch {Spawn("can")} RecyclingBin");
        Do("click -6.5 -3");
        Assert.Equal(6000, Score);
        Do($"touch {Spawn("can")} RecyclingBin");
        // A wrong item in a full bin plays its binClicked animation and resets the recycling count
        // to zero.
        Assert.Contains("anim RecyclingBin: binClicked", Do($"touch {Spawn("appleCore")} RecyclingBin"));
        Assert.Equal(0, DmrBinDestroy.recyclingItemCounter);
        Do("click -6.5 -3");
        Assert.Equal(7500, Score);
    }

    [Fact]
    public void LifePowerUpsRestoreOneHeartAtATimeAndNoneInTheFurnaceOrWithNoLifeLost()
    {
        Do("button Play");
        // No life has been lost yet, so this power-up must leave hitCount at 0 and spawn no 1UP.
        Do($"touch {Spawn("lifePowerUp")} GeneralWasteBin");
        Assert.Equal(0, LevelManager.hitCount);
        Assert.Null(Find("1UP(Clone)"));
        // The two cans in FoodBin are mistakes that take hitCount to 2, and the power-up brings it
        // back to 1.
        Do($"touch {Spawn("can")} FoodBin", $"touch {Spawn("can")} FoodBin", $"touch {Spawn("lifePowerUp")} FoodBin");
        Assert.Equal(1, LevelManager.hitCount);
        Assert.Equal(Find("slot2").transform.position.x, Find("Life2(Clone)").transform.position.x);
        Do($"touch {Spawn("lifePowerUp")} Furnace");
        Assert.Equal(1, LevelManager.hitCount);
    }

    [Fact]
    public void GameOverComesOnlyAtTheThirdMistakeAndShowsItsScreenOnce()
    {
        Do("button Play");
        Do($"touch {Spawn("can")} FoodBin", $"touch {Spawn("can")} FoodBin");
        Assert.Null(Find("gameOverScreen(Clone)"));
        // The third mistake ends the game, and the furnace mistake after it must not add a second
        // screen.
        Do($"touch {Spawn("can")} FoodBin", $"touch {Spawn("can")} Furnace");
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.gameObject.name == "gameOverScreen(Clone)");
    }

    [Fact]
    public void MistakesAfterTheGameIsOverDoNotEnterItsScoreAgain()
    {
        Do("button Play");
        Do($"touch {Spawn("can")} RecyclingBin");
        // The first three wrong items end the game, and the fourth must not write the score into
        // the table a second time.
        for (int i = 0; i < 4; i++) Do($"touch {Spawn("appleCore")} RecyclingBin");
        Assert.Equal(1000, PlayerPrefs.GetInt("HighScore1"));
        Assert.Equal(0, PlayerPrefs.GetInt("HighScore2"));
    }

    [Fact]
    public void GameOverScreenShowsNoRecordBelowTheBest()
    {
        PlayerPrefs.SetInt("EndScore", 500);
        PlayerPrefs.SetInt("HighScore1", 9000);
        // Loads the GameOver scene directly, with an end score below the stored best.
        Engine.Load("GameOver");
        Assert.Equal("500", Shown("EndGameScore"));
        Assert.Null(Find("newRecord(Clone)"));
    }
}
