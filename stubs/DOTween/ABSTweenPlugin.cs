// Small working replacement of DOTween: the plugin base class (custom plugins derive from it) and the built-in value plugin.
using System;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening.Plugins.Core
{
    public abstract class ABSTweenPlugin<T1, T2, TPlugOptions> where TPlugOptions : struct
    {
        public abstract void Reset(TweenerCore<T1, T2, TPlugOptions> t);
        public abstract void SetFrom(TweenerCore<T1, T2, TPlugOptions> t, bool isRelative);
        public abstract T2 ConvertToStartValue(TweenerCore<T1, T2, TPlugOptions> t, T1 value);
        public abstract void SetRelativeEndValue(TweenerCore<T1, T2, TPlugOptions> t);
        public abstract void SetChangeValue(TweenerCore<T1, T2, TPlugOptions> t);
        public abstract float GetSpeedBasedDuration(TPlugOptions options, float unitsXSecond, T2 changeValue);
        public abstract void EvaluateAndApply(TPlugOptions options, Tween t, bool isRelative, DOGetter<T1> getter, DOSetter<T1> setter,
            float elapsed, T2 startValue, T2 changeValue, float duration, bool usingInversePosition, UpdateNotice updateNotice);
    }

    /// <summary>Tweens a float, Vector2 or Vector3 from its start by the eased share of its change.</summary>
    internal class ValuePlugin<T> : ABSTweenPlugin<T, T, NoOptions>
    {
        readonly Func<T, T, T> add, sub;
        readonly Func<T, float, T> mul;

        public ValuePlugin(Func<T, T, T> add, Func<T, T, T> sub, Func<T, float, T> mul)
        {
            this.add = add;
            this.sub = sub;
            this.mul = mul;
        }

        public override void Reset(TweenerCore<T, T, NoOptions> t) { }

        public override void SetFrom(TweenerCore<T, T, NoOptions> t, bool isRelative)
        {
            T prevEndValue = t.endValue;
            t.endValue = t.getter();
            t.startValue = isRelative ? add(t.endValue, prevEndValue) : prevEndValue;
            t.setter(t.startValue);
        }

        public override T ConvertToStartValue(TweenerCore<T, T, NoOptions> t, T value) { return value; }

        public override void SetRelativeEndValue(TweenerCore<T, T, NoOptions> t) { t.endValue = add(t.startValue, t.changeValue); }

        public override void SetChangeValue(TweenerCore<T, T, NoOptions> t) { t.changeValue = sub(t.endValue, t.startValue); }

        /// <summary>
        /// This stub returns unitsXSecond unchanged as the duration. DOTween's value plugins
        /// instead return the absolute change divided by unitsXSecond.
        /// </summary>
        public override float GetSpeedBasedDuration(NoOptions options, float unitsXSecond, T changeValue) { return unitsXSecond; }

        public override void EvaluateAndApply(NoOptions options, Tween t, bool isRelative, DOGetter<T> getter, DOSetter<T> setter,
            float elapsed, T startValue, T changeValue, float duration, bool usingInversePosition, UpdateNotice updateNotice)
        {
            setter(add(startValue, mul(changeValue, EaseManager.Evaluate(t, elapsed, duration, t.easeOvershootOrAmplitude, t.easePeriod))));
        }
    }
}
