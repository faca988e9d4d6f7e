using System.Linq;
using PathologicalGames;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The game scene with what the run tests share: the game variables, counts of shown objects and a
/// run that dies on its second hazard, past half of the level.
/// </summary>
public abstract class RunScene : GameScene
{
    protected GameVariables Variables => Singleton<DataManager>.Instance.gameVariables;

    protected static int Active<T>() where T : Object
    {
        return Object.FindObjectsOfType<T>().Length;
    }

    /// <summary>
    /// Level 3 (Hard_01, Medium_01, Easy_02 from the fresh scene's Random): the hold carries the
    /// balls past the block at y 16 and the Radiate at y 21; the block at (-1.85, 34) kills the
    /// left ball at 59%.
    /// </summary>
    protected string DieAtTheSecondHazard()
    {
        Profile.Level = 3;
        return Run("click Play", "wait 132", "hold 12", "wait 200", "show");
    }
}

public class PlayTests : RunScene
{
    [Fact]
    public void Play_CountsThePlayAndBuildsTheLevelFromItsData()
    {
        string shown = Run("click Play", "wait 30", "show");

        Assert.Equal(1, Profile.GamePlayCount);
        Assert.Contains("screen GameHUD: \"1\" \"2\"", shown);
        // Start, two super-easy chunks and End, 12 high each: the gate sits 4 below the top.
        Assert.Equal(4 * Scene.ChunkHeight - 4f, Singleton<ChunkManager>.Instance.GatePosY);
        // The menu's level went back to the pool: only this level's 2 x 4 coins and 1 spinner.
        Assert.Equal(8, Active<Coin>());
        Assert.Equal(0, Active<Obstacle>());
        Spinner spinner = Object.FindObjectsOfType<Spinner>().Single();
        Assert.Equal(12f, spinner.transform.position.y);
        Assert.Equal(180f, spinner.TargetZ);
    }

    [Fact]
    public void Hold_SwapsTheBallsAndReleaseBringsThemBack()
    {
        Run("click Play", "wait 30", "hold 25");

        Assert.True(Player.ballLeft.transform.position.x > 1f);
        Assert.True(Player.ballRight.transform.position.x < -1f);
        Assert.Equal(Variables.characterEasySpeed, Player.MoveSpeed);

        Run("wait 60");

        Assert.True(Player.ballLeft.transform.position.x < -1.4f);
        Assert.True(Player.ballRight.transform.position.x > 1.4f);
    }

    [Fact]
    public void Climb_GoesAtTheLevelsSpeedWithTheCameraFollowing()
    {
        Profile.Level = 5;

        Run("click Play", "wait 60");

        Assert.Equal(Variables.characterMediumSpeed, Player.MoveSpeed);
        // One second of climbing.
        Assert.Equal(Variables.characterMediumSpeed, Player.Distance, 2);
        Assert.InRange(Camera.main.transform.position.y - Player.PositionY, 0.8f, 1f);
    }

    [Fact]
    public void Coin_RaisesProfileAndRunCoinsAndTheScore()
    {
        // The first coins, at y 17 in both lanes, are met on frame 145.
        Run("click Play", "wait 144");
        Assert.Equal(0, Stats.CoinCollected);

        Run("wait 4");

        Assert.Equal(2, Stats.CoinCollected);
        Assert.Equal(2, Profile.Coin);
        Assert.Equal(6, Active<Coin>());
        Assert.Equal((int)(Player.Distance * Variables.scorePerDistance) + 2 * Variables.scorePerCoin, Stats.Score);
        Assert.Equal(new[] { "+5", "+5" }, Object.FindObjectsOfType<TextSprite>().Select(t => t.GetComponent<TextMeshPro>().text));
        Text hudCoin = Singleton<UIManager>.Instance.gameHUD.txtCoin;
        Assert.True(hudCoin.fontSize > 50);
        Run("wait 30");
        Assert.Equal(50, hudCoin.fontSize);
        Assert.Equal("2", hudCoin.text);
    }

    [Fact]
    public void Spinner_RollsTheCameraToItsAngleAndGoesBackToThePool()
    {
        // Level 1's spinner at y 12 is met on frame 103; a turn of 180 degrees takes 4 s.
        Run("click Play", "wait 99");
        Assert.Equal(0f, Camera.main.transform.eulerAngles.z, 1);

        Run("wait 130");
        Assert.Equal(1, Active<Spinner>());
        Assert.InRange(Mathf.Abs(Camera.main.transform.eulerAngles.z), 179f, 181f);

        Run("wait 120");
        Assert.Equal(0, Active<Spinner>());
        Assert.InRange(Mathf.Abs(Camera.main.transform.eulerAngles.z), 179.9f, 180.1f);
    }

    /// <summary>
    /// Also with the pool, which holds the obstacles, raised: they wake and move by where they
    /// stand.
    /// </summary>
    [Theory]
    [InlineData(0f)]
    [InlineData(10f)]
    public void MovingObstacles_StartOnlyOnceThePlayerIsNear(float poolY)
    {
        // Level 3: a Radiate at (-2.7, 21), wakes below player y + 5.5; a SineMove at (2.7, 30),
        // below player y + 6.5.
        Profile.Level = 3;
        PoolManager.Pools[Constant.POOL_OBJECTS].transform.position = new Vector3(0f, poolY, 0f);
        Run("click Play", "wait 132");
        Transform radiate = Object.FindObjectsOfType<Radiate>().Single(o => o.transform.position.y == 21f).transform;
        Transform sine = Object.FindObjectOfType<SineMove>().transform;
        Assert.Equal(-2.7f, radiate.position.x);

        Run("hold 12", "wait 20");
        Assert.True(radiate.position.x > -2.6f);
        Assert.Equal(2.7f, sine.position.x);

        // Player y 24.0: within 6.5 of the SineMove, not yet within 5.5.
        Run("wait 46");
        Assert.True(sine.position.x < 2.69f);
        Assert.Equal(21f, radiate.position.y);
        Assert.Equal(30f, sine.position.y);
        Assert.False(Player.IsDead());
    }

    [Fact]
    public void Replay_PooledCoinsAndSpinnerServeAgain()
    {
        // Level 1 takes every coin and, 4 s after meeting it, its spinner; level 2 then gets the
        // same instances back from the pool.
        Run("click Play", "wait 440", "click Continue", "wait 30", "click Play", "wait 250");

        Assert.Equal(2, Profile.Level);
        Assert.Equal(2, Stats.CoinCollected);
        Assert.Equal(0, Active<Spinner>());
    }
}
