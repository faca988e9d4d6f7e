// Stand-in for DOTween (DG.Tweening), an asset-store tween library: only the tweens the game makes.
// A hidden behaviour advances them every frame on scaled or unscaled time.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease
    {
        OutQuad,
        InSine,
        InOutCubic,
        InBack,
        OutBack
    }

    public delegate void TweenCallback();

    public delegate void TweenCallback<T>(T value);

    public class Tween
    {
        internal float duration;
        internal float elapsed;
        internal Ease ease = Ease.OutQuad;
        internal bool isIndependentUpdate;
        internal Action<float> setter;
        internal TweenCallback onComplete;

        /// <summary>
        /// Moves the tween on by dt and answers whether it has ended; it ends on its exact end value.
        /// </summary>
        internal bool Advance(float dt)
        {
            elapsed += dt;
            float t = duration <= 0f ? 1f : Mathf.Clamp01(elapsed / duration);
            if (setter != null)
            {
                setter(t >= 1f ? 1f : Evaluate(ease, t));
            }
            return t >= 1f;
        }

        internal static float Evaluate(Ease ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.InSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 3f) / 2f;
                case Ease.InBack: return (s + 1f) * t * t * t - s * t * t;
                case Ease.OutBack: return 1f + (s + 1f) * Mathf.Pow(t - 1f, 3f) + s * Mathf.Pow(t - 1f, 2f);
                default: return 1f - (1f - t) * (1f - t);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.ease = ease;
            return tween;
        }

        public static T SetUpdate<T>(this T tween, bool isIndependentUpdate) where T : Tween
        {
            tween.isIndependentUpdate = isIndependentUpdate;
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }
    }

    public static class DOVirtual
    {
        public static Tween Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            return TweenRunner.Add(new Tween { duration = duration, setter = t => onVirtualUpdate(from + (to - from) * t) });
        }

        /// <summary>
        /// On unscaled time, as DOTween's delayed calls are by default.
        /// </summary>
        public static Tween DelayedCall(float delay, TweenCallback callback)
        {
            return TweenRunner.Add(new Tween { duration = delay, isIndependentUpdate = true, onComplete = callback });
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOFade(this Image target, float endValue, float duration)
        {
            // The start value is read when the tween is made, here and in the other two shortcuts.
            // DOTween reads it when the tween starts on a later update, so a change made in
            // between is lost here but kept by DOTween.
            float from = target.color.a;
            return TweenRunner.Add(new Tween
            {
                duration = duration,
                setter = t =>
                {
                    Color color = target.color;
                    color.a = from + (endValue - from) * t;
                    target.color = color;
                }
            });
        }

        /// <summary>
        /// This stub ignores snapping, unlike DOTween, which rounds the tweened value to integers
        /// when snapping is true.
        /// </summary>
        public static Tween DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = target.localPosition.y;
            return TweenRunner.Add(new Tween
            {
                duration = duration,
                setter = t =>
                {
                    Vector3 position = target.localPosition;
                    position.y = from + (endValue - from) * t;
                    target.localPosition = position;
                }
            });
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localScale;
            return TweenRunner.Add(new Tween { duration = duration, setter = t => target.localScale = from + (endValue - from) * t });
        }
    }

    /// <summary>
    /// The hidden behaviour that plays the tweens; made on first use.
    /// </summary>
    public class TweenRunner : MonoBehaviour
    {
        private static TweenRunner s_Runner;
        private readonly List<Tween> m_Tweens = new List<Tween>();

        internal static T Add<T>(T tween) where T : Tween
        {
            if (s_Runner == null)
            {
                s_Runner = new GameObject("[DOTween]").AddComponent<TweenRunner>();
            }
            s_Runner.m_Tweens.Add(tween);
            return tween;
        }

        void Update()
        {
            foreach (Tween tween in m_Tweens.ToArray())
            {
                if (tween.Advance(tween.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime))
                {
                    m_Tweens.Remove(tween);
                    if (tween.onComplete != null)
                    {
                        tween.onComplete();
                    }
                }
            }
        }
    }
}
