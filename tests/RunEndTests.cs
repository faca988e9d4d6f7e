using System;
using UnityEngine;
using Xunit;

public class RunEndTests : RunScene
{
    [Fact]
    public void Death_WithNoVideoShowsGameOverWithScoreBestAndPercent()
    {
        Singleton<UnityAdsManager>.Instance.videoReady = false;

        string shown = DieAtTheSecondHazard();

        Assert.True(Player.IsDead());
        Assert.False(Player.ballLeft.gameObject.activeSelf);
        Assert.True(Stats.LevelPercentCompleted > 0.49f);
        Assert.DoesNotContain("screen Revive:", shown);
        Assert.Equal(Stats.Score, Profile.HighScore);
        Assert.Contains("\"" + Stats.Score + "\" \"" + Stats.Score + "\" \"" + Stats.LevelPercentageCompleted + "% Completed\"", shown);
    }

    [Fact]
    public void Wall_KillsABallThatTouchesIt()
    {
        // No input takes a ball past its lane (x = -1.5 to 1.5) to a wall (2.4 to 3 out), so the
        // left ball is put on the left border.
        Run("click Play", "wait 30");
        Player.ballLeft.transform.position = new Vector3(-Scene.TrackHalfWidth, Player.PositionY, 0f);

        string shown = Run("wait 1", "show");

        Assert.True(Player.IsDead());
        Assert.Contains("screen GameOver:", shown);
    }

    [Fact]
    public void EarlyDeath_EndsTheRunWithoutReviveAndKeepsAHigherBest()
    {
        // Level 2's balls left alone die on its first hazard, a third of the way up, on frame 173.
        Profile.HighScore = 1000;
        Profile.Level = 2;

        string shown = Run("click Play", "wait 175", "show");

        Assert.True(Player.IsDead());
        Assert.True(Stats.LevelPercentCompleted < 0.49f);
        Assert.DoesNotContain("screen Revive:", shown);
        Assert.Contains("\"" + Stats.Score + "\" \"1000\"", shown);
        Assert.Equal(1000, Profile.HighScore);
        // Continue in the death's shake: the menu's camera stays where the menu puts it.
        Run("click Continue", "wait 60");
        Assert.Equal(Camera.main.GetComponent<CameraFollow>().mainMenuPosY, Camera.main.transform.position.y, 0.001f);
        // The menu's track is level 2's alone: the run's leftovers went back to the pool.
        Assert.Equal(2, Active<Obstacle>());
        Assert.Equal(8, Active<Coin>());
    }

    [Fact]
    public void Revive_ClearsNearbyObstaclesWaitsForATouchAndIsOfferedOnce()
    {
        Assert.Contains("screen Revive:", DieAtTheSecondHazard());
        float y = Player.PositionY;
        // The block that killed went back to the pool on the hit, and no level has another within
        // 2.5 of it: one is put there.
        Obstacle near = ObjectFactory.SpawnObstacle("Block", Player.transform.position + new Vector3(1.85f, 1.5f), Quaternion.identity);

        string shown = Run("click Revive", "wait 30", "show");

        Assert.True(Player.IsIdle());
        Assert.Equal(y, Player.PositionY);
        Assert.Contains("[TouchToPlay]", shown);
        Assert.DoesNotContain("screen Revive:", shown);
        Assert.False(near.gameObject.activeSelf);
        Assert.Equal(4, Active<Obstacle>());

        Assert.DoesNotContain("[TouchToPlay]", Run("click TouchToPlay", "wait 30", "show"));
        Assert.False(Player.IsDead() || Player.IsIdle());
        Assert.True(Player.PositionY > y + 3f);

        // The Radiate at y 44 kills the left ball again: the run ends at once.
        shown = Run("wait 120", "show");
        Assert.True(Player.IsDead());
        Assert.DoesNotContain("screen Revive:", shown);
        Assert.Contains("screen GameOver:", shown);
    }

    [Fact]
    public void Revive_SkipShowsGameOver()
    {
        DieAtTheSecondHazard();

        string shown = Run("click Skip", "wait 30", "show");

        Assert.DoesNotContain("screen Revive:", shown);
        Assert.Contains("screen GameOver:", shown);
        Assert.True(Player.IsDead());
    }

    [Fact]
    public void LevelCompleted_PaysTheBonusAndGoesOnToTheNextLevel()
    {
        string shown = Run("click Play", "wait 400", "show");

        Assert.True(Player.IsCompletedLevel());
        Assert.True(Singleton<UIManager>.Instance.gameHUD.imgNextLvlBg.gameObject.activeSelf);
        Assert.Contains("screen LevelCompleted: \"Level 1\" \"Completed!\" \"+10\" \"" + Stats.Score + "\"", shown);
        Assert.Equal(Stats.CoinCollected + 10, Profile.Coin);
        Assert.Equal(2, Profile.Level);
        Assert.Equal(Stats.Score, Profile.HighScore);

        shown = Run("click Continue", "wait 30", "show");
        Assert.Contains("screen MainMenu:", shown);
        Assert.DoesNotContain("screen LevelCompleted:", shown);
        Assert.Contains("screen GameHUD: \"2\" \"3\"", Run("click Play", "wait 30", "show"));
    }

    [Fact]
    public void Profile_OutlivesARestart()
    {
        Run("click Play", "wait 400");
        int coins = Profile.Coin;
        int best = Profile.HighScore;
        DateTime joined = new DateTime(2020, 1, 2, 3, 4, 5);
        Profile.JoinTime = joined;

        Start();

        Assert.Equal(2, Profile.Level);
        Assert.Equal(coins, Profile.Coin);
        Assert.Equal(best, Profile.HighScore);
        Assert.Equal(joined, Profile.JoinTime);
        Assert.Contains("screen MainMenu:", Run("show"));
    }
}
