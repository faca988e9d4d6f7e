using UnityEngine.UI;

/// <summary>
/// Offered by Player.Die: a watched rewarded video revives the player; Skip ends the run.
/// </summary>
public class UIRevive : ScalePopup
{
    public Button btnRevive;
    public Button btnSkip;

    public override void FadeIn()
    {
        base.FadeIn();
        btnRevive.onClick.AddListener(BtnRevive);
        btnSkip.onClick.AddListener(BtnSkip);
        UnityAdsManager.onWatchVideoCompleted += OnWatchVideoCompleted;
    }

    public override void FadeOutEnd()
    {
        base.FadeOutEnd();
        btnRevive.onClick.RemoveListener(BtnRevive);
        btnSkip.onClick.RemoveListener(BtnSkip);
        UnityAdsManager.onWatchVideoCompleted -= OnWatchVideoCompleted;
    }

    private void BtnRevive()
    {
        Singleton<SoundManager>.Instance.PlayOneShot(SoundType.UIClick);
        Singleton<FBAnalytics>.Instance.TrackWatchVideoAds(VideoLocation.Revive.ToString());
        Singleton<UnityAdsManager>.Instance.ShowRewardedVideo(VideoLocation.Revive);
    }

    private void BtnSkip()
    {
        Singleton<SoundManager>.Instance.PlayOneShot(SoundType.UIClick);
        Singleton<UIManager>.Instance.Pop();
        Singleton<GameManager>.Instance.PushGameOver();
    }

    /// <summary>
    /// Only a finished video revives; otherwise the screen stays for another try or Skip.
    /// </summary>
    private void OnWatchVideoCompleted(bool value)
    {
        if (value)
        {
            Singleton<UIManager>.Instance.Pop();
            Singleton<Player>.Instance.Revive();
        }
    }
}
