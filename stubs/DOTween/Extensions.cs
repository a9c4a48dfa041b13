// Small working replacement of DOTween: chained settings (SetDelay, SetEase, OnComplete, SetAutoKill), control (Restart)
// and the shortcut tweens the scripts use (DOMove, DOLocalMoveX/Y/Z, DOAnchorPos, DOShakeAnchorPos, DOFade, DOFillAmount, DOKill).
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.easeType = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            t.target = target;
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Rewinds to the start (delay included) and plays.</summary>
        public static void Restart(this Tween t)
        {
            if (!t.active) return;
            t.position = 0;
            t.isComplete = false;
            t.elapsedDelay = 0;
            if (t.startupDone) t.Apply(0);
            t.isPlaying = true;
        }
    }

    public static class ShortcutExtensions
    {
        public static TweenerCore<Vector3, Vector3, NoOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.position, x => target.position = snapping ? Round(x) : x, endValue, duration).SetTarget(target);
        }

        public static TweenerCore<float, float, NoOptions> DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.localPosition.x, x => { Vector3 p = target.localPosition; p.x = x; target.localPosition = p; }, endValue, duration).SetTarget(target);
        }

        public static TweenerCore<float, float, NoOptions> DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.localPosition.y, x => { Vector3 p = target.localPosition; p.y = x; target.localPosition = p; }, endValue, duration).SetTarget(target);
        }

        public static TweenerCore<float, float, NoOptions> DOLocalMoveZ(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.localPosition.z, x => { Vector3 p = target.localPosition; p.z = x; target.localPosition = p; }, endValue, duration).SetTarget(target);
        }

        public static TweenerCore<Vector2, Vector2, NoOptions> DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.anchoredPosition, x => target.anchoredPosition = snapping ? (Vector2)Round(x) : x, endValue, duration).SetTarget(target);
        }

        /// <summary>Shakes anchoredPosition around where it was at the start: vibrato random offsets of the given strength
        /// (shrinking when fadeOut), each turned from the last by 180 degrees give or take randomness, back at the start at the end.</summary>
        public static TweenerCore<float, float, NoOptions> DOShakeAnchorPos(this RectTransform target, float duration, float strength = 100,
            int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            // This stub makes vibrato offsets in total, at least one, whatever the duration.
            // DOTween instead treats vibrato as shakes per second, multiplying it by the duration,
            // and makes at least two.
            int n = Math.Max(1, vibrato);
            var offsets = new Vector2[n + 1];
            float angle = UnityEngine.Random.Range(0f, 360f);
            for (int i = 0; i < n; i++)
            {
                float length = fadeOut ? strength * (n - i) / n : strength;
                float rad = angle * (float)Math.PI / 180;
                offsets[i] = new Vector2((float)Math.Cos(rad) * length, (float)Math.Sin(rad) * length);
                angle += 180 + UnityEngine.Random.Range(-randomness, randomness);
            }
            bool started = false;
            Vector2 origin = Vector2.zero;
            return DOTween.To(() => 0f, p =>
            {
                if (!started) { started = true; origin = target.anchoredPosition; }
                float at = Math.Min(p, 1f) * (n + 1);
                int k = Math.Min((int)at, n);
                Vector2 pos = origin + Vector2.LerpUnclamped(k == 0 ? Vector2.zero : offsets[k - 1], offsets[k], at - k);
                target.anchoredPosition = snapping ? (Vector2)Round(pos) : pos;
            }, 1f, duration).SetEase(Ease.Linear).SetTarget(target);
        }

        public static TweenerCore<float, float, NoOptions> DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.To(() => target.alpha, x => target.alpha = x, endValue, duration).SetTarget(target);
        }

        public static TweenerCore<float, float, NoOptions> DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return DOTween.To(() => target.color.a, x => { Color c = target.color; c.a = x; target.color = c; }, endValue, duration).SetTarget(target);
        }

        public static TweenerCore<float, float, NoOptions> DOFillAmount(this Image target, float endValue, float duration)
        {
            endValue = Math.Max(0f, Math.Min(1f, endValue));
            return DOTween.To(() => target.fillAmount, x => target.fillAmount = x, endValue, duration).SetTarget(target);
        }

        /// <summary>Kills the tweens whose target is this component; returns how many.</summary>
        public static int DOKill(this Component target)
        {
            return DOTween.Kill(target);
        }

        static Vector3 Round(Vector3 v)
        {
            return new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z));
        }
    }
}
