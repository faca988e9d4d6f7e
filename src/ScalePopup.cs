/*
 * Popup that grows its content from zero to full scale while fading a black backdrop to 60% alpha,
 * and FadeOut shrinks and fades both away. The tweens run on unscaled time, so they also play
 * during a pause.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ScalePopup : BaseUI
{
    [Header("Animation settings")]
    public Ease fadeInType = Ease.InBack;

    public Ease fadeOutType = Ease.InOutCubic;

    protected RectTransform _alphaBG;

    protected RectTransform _content;

    protected override void OnEnable()
    {
        // Expects the backdrop Image as child 0 and the content as child 1.
        _alphaBG = transform.GetChild(0).GetComponent<RectTransform>();
        _content = transform.GetChild(1).GetComponent<RectTransform>();
    }

    public override void FadeIn()
    {
        base.FadeIn();

        _alphaBG.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
        _content.localScale = Vector3.zero;

        _alphaBG.GetComponent<Image>().DOFade(0.6f, fadeInTime).SetEase(fadeInType).SetUpdate(true);
        _content.DOScale(Vector3.one, fadeInTime).SetEase(fadeInType).SetUpdate(true);
    }

    public override void FadeOut()
    {
        base.FadeOut();

        _alphaBG.GetComponent<Image>().DOFade(0f, fadeOutTime).SetEase(fadeOutType).SetUpdate(true);
        _content.DOScale(Vector3.zero, fadeOutTime).SetEase(fadeOutType).SetUpdate(true);
    }
}
