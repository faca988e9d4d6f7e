/*
 * Game-over popup that shows the run's score, best score and completion percentage, and offers a
 * rewarded video for free coins. It also saves and reports a new best score. Init runs from
 * FadeIn, so values and listeners are set as the popup starts to appear. FadeOutEnd removes the
 * same button and ad-event handlers, which keeps one subscription per showing. The free-coin
 * button only starts the video; the coins are granted later in OnWatchVideoCompleted, when the ads
 * manager raises its static completion event.
 */
using Plugin;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIGameOver : MovePopup
{

    [Header("Components")]
    public Button btnContinue;
    public Button btnFreeCoin;
    public TextMeshProUGUI txtScore;
    public TextMeshProUGUI txtBestScore;
    public TextMeshProUGUI txtCompleted;


    public override void FadeIn()
    {
        base.FadeIn();
        Singleton<SoundManager>.Instance.PlaySfx(SoundType.UIGameOver, false); 
        Init();
    }

    public override void FadeInEnd()
    {
        base.FadeInEnd();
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
        // Requests an interstitial ad through the counting helper each time the popup opens.
        AdmobController.instance.showInterstitialWithCount();
        // When the run beat the record, the score is stored as the high score before the labels
        // read it, so the best-score label shows the new value.
        if (Singleton<PlayerStats>.Instance.HasBestScore)
        {
            Singleton<Profile>.Instance.HighScore = Singleton<PlayerStats>.Instance.Score;
            Singleton<GameServiceController>.Instance.ReportScore(Singleton<Profile>.Instance.HighScore);
        }

        txtScore.text = Singleton<PlayerStats>.Instance.Score.ToString();
        txtBestScore.text = Singleton<Profile>.Instance.HighScore.ToString();
        txtCompleted.text = Singleton<PlayerStats>.Instance.LevelPercentageCompleted + "% Completed";

        btnContinue.onClick.AddListener(BtnContinue);
        btnFreeCoin.onClick.AddListener(BtnFreeCoin);
        UnityAdsManager.onWatchVideoCompleted += OnWatchVideoCompleted;
        // The free-coin button appears only if a rewarded video is ready at the moment the popup
        // opens.
        btnFreeCoin.gameObject.SetActive(Singleton<UnityAdsManager>.Instance.IsRewardedReady());
    }

    private void BtnContinue()
    {
        Singleton<SoundManager>.Instance.PlayOneShot(SoundType.UIClick);
        // Closes this popup before the main menu is pushed.
        Singleton<UIManager>.Instance.Pop();
        Singleton<GameManager>.Instance.PushMainMenu();
    }

    private void BtnFreeCoin()
    {
        // The button is hidden before readiness is checked, so each showing offers one try whether
        // or not the ad plays.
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
        // A false result grants nothing and asks the player to try again. A true result adds the
        // remotely configured bonus, so a bonus of 50 on 120 coins gives 170.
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
