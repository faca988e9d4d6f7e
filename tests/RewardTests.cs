/*
 * Checks the rewards offered around a run's end: the FreeCoin video bonus on GameOver, the No Ads
 * popup when no video is ready, and the RateUs prompt after LevelCompleted. GamePlayCount and
 * RateUs are set directly so that the next Play lands on the play count under test.
 */
using Xunit;

public class RewardTests : RunScene
{
    [Fact]
    public void FreeCoin_PaysTheVideoBonusOnceWithANotice()
    {
        // Level 1 completed, then level 2 lost early: the LevelCompleted screen shown before must
        // not pay too.
        Run("click Play", "wait 400", "click Continue", "wait 30", "click Play", "wait 400");
        Assert.Contains("screen GameOver:", Run("show"));
        // Coins are read only once GameOver shows, so the expected total holds everything earned
        // before the click.
        int coins = Profile.Coin;

        string shown = Run("click FreeCoin", "wait 30", "show");

        Assert.Equal(coins + Singleton<FBRemoteConfigs>.Instance.FreeCoinBonus, Profile.Coin);
        Assert.Contains("screen Popup: \"Notice!\"", shown);
        Assert.DoesNotContain("[FreeCoin]", shown);
        Assert.DoesNotContain("screen Popup:", Run("click OK", "wait 30", "show"));
    }

    [Fact]
    public void FreeCoin_WithNoVideoReadyShowsNoAds()
    {
        Run("click Play", "wait 400");
        int coins = Profile.Coin;
        // Clearing videoReady after the run ends and before the click is what turns FreeCoin into
        // the No Ads popup.
        Singleton<UnityAdsManager>.Instance.videoReady = false;

        string shown = Run("click FreeCoin", "wait 30", "show");

        Assert.Contains("screen Popup: \"No Ads\"", shown);
        Assert.Equal(coins, Profile.Coin);
    }

    [Fact]
    public void RateUs_AskedHalfASecondAfterTheFifthPlaysLevelCompleted()
    {
        // The Play click raises this to 5.
        Profile.GamePlayCount = 4;

        // LevelCompleted's Init runs on frame 397: the prompt is due on frame 427.
        Assert.DoesNotContain("screen RateUs:", Run("click Play", "wait 422", "show"));
        Assert.Contains("screen RateUs:", Run("wait 10", "show"));
        // While RateUs is up, Continue is not clickable and the command runner answers with this
        // message.
        Assert.Contains("no button Continue is shown", Run("click Continue"));

        string shown = Run("click Rate", "wait 30", "show");

        Assert.True(Profile.RateUs);
        Assert.DoesNotContain("screen RateUs:", shown);
        Assert.Contains("screen LevelCompleted:", shown);
    }

    [Fact]
    public void RateUs_NotAskedOffEveryFifthPlayNorOnceRated()
    {
        // The Play click makes this the sixth play, off the fifth.
        Profile.GamePlayCount = 5;
        Assert.DoesNotContain("screen RateUs:", Run("click Play", "wait 460", "show"));

        // Level 1 again, which finishes untouched, as the tenth play.
        Profile.Level = 1;
        // The next Play makes this the tenth, and RateUs already set must keep the prompt away.
        Profile.GamePlayCount = 9;
        Profile.RateUs = true;
        Assert.DoesNotContain("screen RateUs:", Run("click Continue", "wait 30", "click Play", "wait 460", "show"));
        Assert.Equal(10, Profile.GamePlayCount);
        Assert.Contains("screen LevelCompleted:", Run("show"));
    }
}
