/*
 * Defines a two-float range and a DOTween plugin that animates both ends of it at once. DOTween.To
 * with this plugin drives the tween through the plugin's hooks. SetChangeValue stores end minus
 * start. EvaluateAndApply runs on each update and writes start plus change times the eased factor
 * through the setter. The + and - operators on the struct are what let the plugin compute change
 * values, relative end values and relative From starts.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;

    /// <summary>
    /// A pair of values tweened together by a custom DOTween plugin.
    /// </summary>
    public struct CustomRange
    {
        /// <summary>
        /// Each end is eased on its own, and nothing keeps min at or below max.
        /// </summary>
        public float min, max;

        public CustomRange(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
        
        /// <summary>
        /// Works per component: (0,10) + (20,90) gives (20,100).
        /// </summary>
        public static CustomRange operator +(CustomRange c1, CustomRange c2)
        {
            return new CustomRange(c1.min + c2.min, c1.max + c2.max);
        }

        public static CustomRange operator -(CustomRange c1, CustomRange c2)
        {
            return new CustomRange(c1.min - c2.min, c1.max - c2.max);
        }
    }
    
    public class CustomRangePlugin : ABSTweenPlugin<CustomRange, CustomRange, NoOptions>
    {
        /// <summary>
        /// The plugin declares no fields, so there is no per-tween state to clear.
        /// </summary>
        public override void Reset(TweenerCore<CustomRange, CustomRange, NoOptions> t) { }

        /// <summary>
        /// Swaps the ends for a From tween: the configured end value becomes the start, and the
        /// current value becomes the end.
        /// </summary>
        public override void SetFrom(TweenerCore<CustomRange, CustomRange, NoOptions> t, bool isRelative)
        {
            CustomRange prevEndValue = t.endValue;
            t.endValue = t.getter();
            // With isRelative, the configured value is an offset from the current value. For
            // example, current (0,10) with value (20,100) gives start (20,110).
            t.startValue = (isRelative ? t.endValue + prevEndValue : prevEndValue);
            // Applies the start value at once, so the target jumps there before the first update.
            t.setter(t.startValue);
        }

        public override CustomRange ConvertToStartValue(TweenerCore<CustomRange, CustomRange, NoOptions> t, CustomRange value)
        {
            // Start and end share one type, so the value needs no conversion.
            return value;
        }

        public override void SetRelativeEndValue(TweenerCore<CustomRange, CustomRange, NoOptions> t)
        {
            t.endValue = t.startValue + t.changeValue;
        }

        public override void SetChangeValue(TweenerCore<CustomRange, CustomRange, NoOptions> t)
        {
            // For start (0,10) and end (20,100), the change is (20,90).
            t.changeValue = t.endValue - t.startValue;
        }

        public override float GetSpeedBasedDuration(NoOptions options, float unitsXSecond, CustomRange changeValue)
        {
            return unitsXSecond;
        }

        public override void EvaluateAndApply(NoOptions options, Tween t, bool isRelative, DOGetter<CustomRange> getter, DOSetter<CustomRange> setter, float elapsed, CustomRange startValue, CustomRange changeValue, float duration, bool usingInversePosition, UpdateNotice updateNotice)
        {
            // The factor runs from 0 at the start to 1 at the end, but overshooting eases can go
            // past 1.
            float time = EaseManager.Evaluate(t, elapsed, duration, t.easeOvershootOrAmplitude, t.easePeriod);

            // startValue is a by-value struct parameter, so adding to it leaves the tween's stored
            // start untouched. Halfway through a linear ease, (0,10) + (20,90) * 0.5 gives
            // (10,55).
            startValue.min += changeValue.min * time;
            startValue.max += changeValue.max * time;
            setter(startValue);
        }
    }
