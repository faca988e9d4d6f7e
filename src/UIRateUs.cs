/*
 * Both buttons get their listeners on FadeIn and lose them on FadeOutEnd, and each press plays the
 * click sound and closes the screen with UIManager.Pop.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks for a rating: Rate remembers it and opens the store page; Later just closes.
/// </summary>
public class UIRateUs : ScalePopup
{
    public Button btnRate;
    public Button btnLater;

    public override void FadeIn()
    {
        base.FadeIn();
        btnRate.onClick.AddListener(BtnRate);
        btnLater.onClick.AddListener(BtnLater);
    }

    public override void FadeOutEnd()
    {
        base.FadeOutEnd();
        btnRate.onClick.RemoveListener(BtnRate);
        btnLater.onClick.RemoveListener(BtnLater);
    }

    private void BtnRate()
    {
        Singleton<SoundManager>.Instance.PlayOneShot(SoundType.UIClick);
        // The flag is set on every Rate press, before the page opens, whether or not the store is
        // reached.
        Singleton<Profile>.Instance.RateUs = true;
        Application.OpenURL(AppConfigs.GetMarketUrl());
        Singleton<UIManager>.Instance.Pop();
    }

    private void BtnLater()
    {
        Singleton<SoundManager>.Instance.PlayOneShot(SoundType.UIClick);
        Singleton<UIManager>.Instance.Pop();
    }
}
