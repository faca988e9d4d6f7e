/*
 * Shows the in-game HUD: the level progress bar, the current and next level numbers, and the coin
 * count. Init runs when the fade-in ends and subscribes to the coin event, and FadeOut
 * unsubscribes, so coin pulses play only while the HUD is shown. Each Tick refreshes the slider
 * and the coin text from the player stats and profile singletons. The touch-to-play prompt is
 * hidden in Init and toggled by ActiveTouchToPlay, and tapping it starts the player only from
 * idle.
 */
using DemoObserver;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIGameHUD : BaseUI
{

    [Header("Components")]
    public Text txtCoin;
    public Text txtCurrLevel;
    public Text txtNextLevel;
    public Slider slider;

    public Image imgNextLvlBg;
    public Image touchToPlay;

    public override void FadeIn()
    {
        base.FadeIn();
    }

    private void Init()
    {
        // The labels show the stored level and the one after it, so level 4 shows 4 and 5.
        int currLevel = Singleton<Profile>.Instance.Level;

        slider.value = 0;
        txtCurrLevel.text = "" + (currLevel);
        txtNextLevel.text = "" + (currLevel+1);
        txtCoin.text = Singleton<Profile>.Instance.Coin.ToString();

       // Both overlays start hidden, and UpdateHUD turns the next-level background on later.
       imgNextLvlBg.gameObject.SetActive(false);
       touchToPlay.gameObject.SetActive(false);

        AddListener();
    }

    public override void FadeOut()
    {
        base.FadeOut();

        RemoveListener();
    }

    public override void FadeInEnd()
    {
        base.FadeInEnd();
        Init();
    }

    public override void FadeOutEnd()
    {
        base.FadeOutEnd();
    }

    private void AddListener()
    {
        this.RegisterListener(EventID.OnPlusCoin, (param) => OnPlusCoin());
    }

    private void RemoveListener()
    {
        this.RemoveListener(EventID.OnPlusCoin);
    }

    public override void Tick(float dt)
    {
        base.Tick(dt);
        UpdateHUD();
    }

    private void UpdateHUD()
    {
        slider.value = Singleton<PlayerStats>.Instance.LevelPercentCompleted;
        txtCoin.text = Singleton<Profile>.Instance.Coin.ToString();

        // The test is strictly above 0.99, so 0.995 shows the next-level background and 0.99 does
        // not. Nothing here hides it again until the next Init.
        if (Singleton<PlayerStats>.Instance.LevelPercentCompleted > .99f)
        {
            imgNextLvlBg.gameObject.SetActive(true);
        }
    }

    public void ActiveTouchToPlay(bool visible)
    {
        touchToPlay.gameObject.SetActive(visible);
    }

    public void TouchToPlay()
    {
        // Tapping while the player is not idle does nothing and leaves the prompt visible.
        if(Singleton<Player>.Instance.IsIdle())
        {
            ActiveTouchToPlay(false);
            Singleton<Player>.Instance.ToAlive();
        }
    }

    private void OnPlusCoin()
    {
        float from = 50;
        float to = 60;
        float duration = .2f;

        // The font size goes from 50 to 60 over 0.2 s with an overshoot ease, then back to 50.
        // Independent update keeps the pulse running when Time.timeScale is zero.
        DOVirtual.Float(from, to, duration, (size) =>
        {
            txtCoin.fontSize = (int)size;
        })
        .SetEase(Ease.OutBack).SetUpdate(isIndependentUpdate: true)
        .OnComplete(() =>
        {
            DOVirtual.Float(to, from, duration, (size) =>
            {
                txtCoin.fontSize = (int)size;
            }).SetUpdate(isIndependentUpdate: true);
        });
    }
}
