/*
 * Level-complete popup that saves a new best score, plays a victory effect, and shows the level
 * number and its coin reward. It also advances the profile to the next level and adds that level's
 * coin bonus. Init runs at FadeInEnd and changes the profile, so each completed fade-in advances
 * the level by one. Button and ad-event handlers are added in Init and removed in FadeOutEnd. A
 * successful video grants the remotely configured bonus, and a rate prompt may be pushed on a
 * play-count interval.
 */
using Plugin;
using TMPro;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UILevelCompleted : MovePopup
{

    [Header("Components")]
    public Button btnContinue;
    public Button btnFreeCoin;
    public TextMeshProUGUI txtLevel;
    public TextMeshProUGUI txtCompleted;
    public TextMeshProUGUI txtScore;
    public TextMeshProUGUI txtCoin;
    public ParticleSystem fxVictory;


    public override void FadeIn()
    {
        base.FadeIn();
        Singleton<SoundManager>.Instance.PlaySfx(SoundType.UILevelCompleted, false);
    }

    public override void FadeInEnd()
    {
        base.FadeInEnd();
        Init();
    }

    public override void FadeOutEnd()
    {
        base.FadeOutEnd();

        btnContinue.onClick.RemoveListener(BtnContinue);
        btnFreeCoin.onClick.RemoveListener(BtnFreeCoin);
        UnityAdsManager.onWatchVideoCompleted -= OnWatchVideoCompleted;
    }

    private void Init()
    {
        AdmobController.instance.showInterstitialWithCount();
        if (Singleton<PlayerStats>.Instance.HasBestScore)
        {
            Singleton<Profile>.Instance.HighScore = Singleton<PlayerStats>.Instance.Score;
            Singleton<GameServiceController>.Instance.ReportScore(Singleton<Profile>.Instance.HighScore);
        }

        // The level data is fetched before Level is incremented below, so the coin bonus shown and
        // granted is the one for the level just finished.
        LevelData currData = Singleton<DataManager>.Instance.GetCurrentLevelData();
        // Places the effect one unit above the camera's current x and y, at a fixed z of -3.
        fxVictory.transform.position = new Vector3(Singleton<CameraFollow>.Instance.transform.position.x,
                                                    Singleton<CameraFollow>.Instance.transform.position.y + 1,
                                                    -3);
        // Stopping first restarts the effect from the beginning if it is still playing from an
        // earlier showing.
        fxVictory.Stop();
        fxVictory.Play();

        // The label reads Level before the increment, so finishing level 5 shows "Level 5" while
        // the profile moves to 6.
        txtLevel.text = "Level " + Singleton<Profile>.Instance.Level;
        txtCompleted.text = "Completed!";
        txtCoin.text = "+" + currData.coinBonus;
        txtScore.text = Singleton<PlayerStats>.Instance.Score.ToString();
        Singleton<Profile>.Instance.Level++;
        Singleton<Profile>.Instance.Coin += currData.coinBonus;
        btnContinue.onClick.AddListener(BtnContinue);
        btnFreeCoin.onClick.AddListener(BtnFreeCoin);
        UnityAdsManager.onWatchVideoCompleted += OnWatchVideoCompleted;
        btnFreeCoin.gameObject.SetActive(Singleton<UnityAdsManager>.Instance.IsRewardedReady());

        // The rate screen shows only if the player has not rated, has played at least once, and
        // the play count is a multiple of the remote interval. With an interval of 3, counts 3, 6
        // and 9 qualify.
        if (!Singleton<Profile>.Instance.RateUs && Singleton<Profile>.Instance.GamePlayCount > 0 && Singleton<Profile>.Instance.GamePlayCount % Singleton<FBRemoteConfigs>.Instance.TimeToShowRate == 0)
        {
            Singleton<SoundManager>.Instance.PlaySfx(SoundType.UIFadeIn, false);
            // The half-second delay runs on independent update, so it fires even when the time
            // scale is zero.
            DOVirtual.DelayedCall(0.5f, () =>
            {
                Singleton<UIManager>.Instance.PushScreen("RateUs");
            }).SetUpdate(isIndependentUpdate: true);
        }
    }

    private void BtnContinue()
    {
        Singleton<SoundManager>.Instance.PlayOneShot(SoundType.UIClick);
        Singleton<UIManager>.Instance.Pop();
        Singleton<GameManager>.Instance.PushMainMenu();
    }

    private void BtnFreeCoin()
    {
        // The button is hidden first, so the reward can be requested once per showing.
        btnFreeCoin.gameObject.SetActive(false);
        if (Singleton<UnityAdsManager>.Instance.IsRewardedReady())
        {
            Singleton<FBAnalytics>.Instance.TrackWatchVideoAds(VideoLocation.FreeCoinAtGameOver.ToString());
            Singleton<SoundManager>.Instance.PlayOneShot(SoundType.UIClick);
            Singleton<UnityAdsManager>.Instance.ShowRewardedVideo(VideoLocation.FreeCoinAtGameOver);
        }
        else
        {
            Singleton<SoundManager>.Instance.PlayOneShot(SoundType.UIFail);
            Singleton<UIManager>.Instance.ShowPopup("No Ads", "Sorry. No video ads avaiable!", "OK");
        }
    }

    private void OnWatchVideoCompleted(bool value)
    {
        Debug.Log("OnWatchVideoCompleted " + value);
        // Only a true result adds the bonus, on top of the coins already granted for the level.
        if (value)
        {
            int bonus = Singleton<FBRemoteConfigs>.Instance.FreeCoinBonus;
            Singleton<Profile>.Instance.Coin += bonus;

            Singleton<UIManager>.Instance.ShowPopup("Notice!", "Congrats!\nYou got " + bonus + " coins.", "OK");

            Singleton<SoundManager>.Instance.PlayOneShot(SoundType.UIReward);
        }
        else
        {
            Singleton<UIManager>.Instance.ShowPopup("Notice", "Oh no!\nPlease try again.", "OK");

            Singleton<SoundManager>.Instance.PlayOneShot(SoundType.UIFail);
        }
    }
}
