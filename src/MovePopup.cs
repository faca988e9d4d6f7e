/*
 * Popup that slides its content from (startX, startY) to local y 0 while fading a black backdrop
 * to 60% alpha, and FadeOut reverses both. All tweens use SetUpdate(true), so they run on unscaled
 * time and still play while the game is paused.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MovePopup : BaseUI
{
    [Header("Position settings")]
    public float startX = 0f;

    [Header("Animation settings")]
    public Ease fadeInType = Ease.InOutCubic;

    public Ease fadeOutType = Ease.InOutCubic;

    public float startY = 900.0f;

    protected RectTransform _alphaBG;

    protected RectTransform _content;

    protected override void OnEnable()
    {
        // Child 0 must be the backdrop Image and child 1 the content. Both are fetched again each
        // time the object is enabled.
        _alphaBG = transform.GetChild(0).GetComponent<RectTransform>();
        _content = transform.GetChild(1).GetComponent<RectTransform>();
    }

    public override void FadeIn()
    {
        base.FadeIn();

        _alphaBG.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
        _content.anchoredPosition = new Vector2(startX, startY);

        _alphaBG.GetComponent<Image>().DOFade(0.6f, fadeInTime).SetEase(Ease.InSine).SetUpdate(true);
        _content.DOLocalMoveY(0, fadeInTime, false).SetEase(fadeInType).SetUpdate(true);
    }

    public override void FadeOut()
    {
        base.FadeOut();

        _alphaBG.GetComponent<Image>().DOFade(0f, fadeOutTime).SetEase(Ease.InSine).SetUpdate(true);
        _content.DOLocalMoveY(startY, fadeOutTime, false).SetEase(fadeOutType).SetUpdate(true);
    }
}
