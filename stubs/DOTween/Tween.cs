// Small working replacement of DOTween: the tween types (Tween, Tweener, TweenerCore), delegates, Ease and option types.
using System;
using DG.Tweening.Core;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only two ease values exist here. DOTween's Ease enum has many more, such as InSine,
    /// OutBounce and OutElastic.
    /// </summary>
    public enum Ease
    {
        Linear, OutQuad
    }

    /// <summary>A running tween. The frame loop (DOTween's manager) advances it by scaled game time.</summary>
    public abstract class Tween
    {
        public float timeScale = 1f;
        public float easeOvershootOrAmplitude = 1.70158f;
        public float easePeriod;
        public object target { get; internal set; }

        internal Ease easeType = Ease.OutQuad;
        internal float delay, elapsedDelay, duration, position;
        internal bool autoKill = true, isPlaying = true, isComplete, startupDone, active = true;
        internal TweenCallback onComplete;

        internal abstract void Startup();
        internal abstract void Apply(float elapsed);
        internal virtual void OnKilled() { }
    }

    public abstract class Tweener : Tween
    {
        /// <summary>Sets a new end value and rewinds the tween without pausing it.</summary>
        public abstract Tweener ChangeEndValue(object newEndValue, bool snapStartValue = false);
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        public T2 startValue, endValue, changeValue;
        public TPlugOptions plugOptions;
        public DOGetter<T1> getter;
        public DOSetter<T1> setter;
        internal ABSTweenPlugin<T1, T2, TPlugOptions> tweenPlugin;

        internal override void Startup()
        {
            startValue = tweenPlugin.ConvertToStartValue(this, getter());
            tweenPlugin.SetChangeValue(this);
        }

        internal override void Apply(float elapsed)
        {
            tweenPlugin.EvaluateAndApply(plugOptions, this, false, getter, setter, elapsed, startValue, changeValue, duration, false, UpdateNotice.None);
        }

        internal override void OnKilled()
        {
            tweenPlugin.Reset(this);
        }

        public override Tweener ChangeEndValue(object newEndValue, bool snapStartValue = false)
        {
            if (!active) return this;
            if (!(newEndValue is T2))
            {
                UnityEngine.Debug.LogWarning("DOTween ChangeEndValue: the new end value is not a " + typeof(T2).Name);
                return this;
            }
            endValue = (T2)newEndValue;
            if (startupDone)
            {
                if (snapStartValue) startValue = tweenPlugin.ConvertToStartValue(this, getter());
                tweenPlugin.SetChangeValue(this);
            }
            position = 0;
            isComplete = false;
            return this;
        }
    }
}

namespace DG.Tweening.Core.Enums
{
    /// <summary>
    /// DOTween's UpdateNotice also has RewindStep, but None is the only value here.
    /// </summary>
    public enum UpdateNotice { None }
}

namespace DG.Tweening.Plugins.Options
{
    public struct NoOptions { }
}
