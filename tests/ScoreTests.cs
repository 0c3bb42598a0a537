/*
 * Checks LevelManager scoring: ChangeScore clamps the total at zero and ignores changes once
 * hitCount reaches 3, and GwBinDeath writes the final score to EndScore and into the five-slot
 * HighScore table.
 */
using UnityEngine;
using Xunit;

public class ScoreTests : Play
{
    [Fact]
    public void ScoreNeverGoesBelowZeroAndStopsAfterThreeLivesLost()
    {
        Do("button Play");
        LevelManager level = Object.FindObjectOfType<LevelManager>();
        level.ChangeScore(300);
        // 300 - 500 would give -200, and the assertion expects the clamp to 0.
        level.ChangeScore(-500);
        Assert.Equal(0, Score);
        level.ChangeScore(700);
        // With three lives lost, the 2000 is ignored and the score stays at 700.
        LevelManager.hitCount = 3;
        level.ChangeScore(2000);
        Assert.Equal(700, Score);
    }

    [Fact]
    public void FinalScoreTakesItsPlaceInTheTableAndPushesTheLowerOnesDown()
    {
        int[] stored = { 900, 700, 500, 300, 100 };
        for (int i = 0; i < 5; i++) PlayerPrefs.SetInt("HighScore" + (i + 1), stored[i]);
        Do("button Play");
        LevelManager.gameScore = 600;
        LevelManager.hitCount = 3;
        Object.FindObjectOfType<LevelManager>().GwBinDeath();
        // 600 goes in third place, each lower score shifts down one slot, and 100 falls off the
        // table.
        int[] table = { 900, 700, 600, 500, 300 };
        for (int i = 0; i < 5; i++) Assert.Equal(table[i], PlayerPrefs.GetInt("HighScore" + (i + 1)));
        Assert.Equal(600, PlayerPrefs.GetInt("EndScore"));
    }

    [Fact]
    public void EndScoreIsNeverNegative()
    {
        Do("button Play");
        LevelManager.gameScore = -100;
        LevelManager.hitCount = 3;
        Object.FindObjectOfType<LevelManager>().GwBinDeath();
        // The default of -1 makes the test fail if EndScore was never written, so the 0 must come
        // from clamping the score of -100.
        Assert.Equal(0, PlayerPrefs.GetInt("EndScore", -1));
        Assert.Equal(0, PlayerPrefs.GetInt("HighScore1"));
    }
}
