using DG.Tweening;
using UnityEngine;

/// <summary>
/// A screen: FadeIn shows it and calls FadeInEnd after fadeInTime; FadeOut calls FadeOutEnd after
/// fadeOutTime and hides it. Both wait on unscaled time.
/// </summary>
public class BaseUI : MonoBehaviour
{
    [Header("Fade settings")]
    public float fadeInTime = 0.3f;
    public float fadeOutTime = 0.3f;

    public virtual void FadeIn()
    {
        gameObject.SetActive(true);
        DOVirtual.DelayedCall(fadeInTime, FadeInEnd);
    }

    public virtual void FadeOut()
    {
        DOVirtual.DelayedCall(fadeOutTime, FadeOutEnd);
    }

    public virtual void FadeInEnd()
    {
    }

    public virtual void FadeOutEnd()
    {
        gameObject.SetActive(false);
    }

    public virtual void Tick(float dt)
    {
    }

    protected virtual void OnEnable()
    {
    }
}
