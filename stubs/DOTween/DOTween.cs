// Small working replacement of DOTween: DOTween.To/Kill/KillAll and the manager that runs every tween once a frame
// (on Engine.Tick, by Time.deltaTime, so Time.timeScale and each Tween.timeScale scale it).
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static readonly ValuePlugin<float> floatPlugin = new ValuePlugin<float>((a, b) => a + b, (a, b) => a - b, (a, f) => a * f);
        static readonly ValuePlugin<Vector2> vector2Plugin = new ValuePlugin<Vector2>((a, b) => a + b, (a, b) => a - b, (a, f) => a * f);
        static readonly ValuePlugin<Vector3> vector3Plugin = new ValuePlugin<Vector3>((a, b) => a + b, (a, b) => a - b, (a, f) => a * f);

        static DOTween()
        {
            Engine.Tick += Update;
            Engine.Resetting += () => KillAll();
        }

        public static TweenerCore<T1, T2, TPlugOptions> To<T1, T2, TPlugOptions>(ABSTweenPlugin<T1, T2, TPlugOptions> plugin,
            DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration) where TPlugOptions : struct
        {
            var t = new TweenerCore<T1, T2, TPlugOptions> { tweenPlugin = plugin, getter = getter, setter = setter, endValue = endValue, duration = duration };
            tweens.Add(t);
            return t;
        }

        public static TweenerCore<float, float, NoOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return To(floatPlugin, getter, setter, endValue, duration);
        }

        public static TweenerCore<Vector2, Vector2, NoOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return To(vector2Plugin, getter, setter, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, NoOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return To(vector3Plugin, getter, setter, endValue, duration);
        }

        /// <summary>Kills every tween without completing it; returns how many were killed.</summary>
        public static int KillAll()
        {
            int n = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.active) { Kill(t); n++; }
            }
            return n;
        }

        /// <summary>Kills the tweens whose target is the given object.</summary>
        public static int Kill(object target)
        {
            // This stub matches only by reference to the tween's target. DOTween's Kill also kills
            // tweens whose id equals the object.
            int n = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.active && ReferenceEquals(t.target, target)) { Kill(t); n++; }
            }
            return n;
        }

        internal static void Kill(Tween t)
        {
            if (!t.active) return;
            t.active = false;
            t.isPlaying = false;
            tweens.Remove(t);
            t.OnKilled();
        }

        static void Update()
        {
            if (tweens.Count == 0) return;
            float dt = Time.deltaTime;
            foreach (Tween t in tweens.ToArray())
            {
                // An error in a tween or its callback is reported and kills that tween only, as DOTween's safe mode does.
                try { Update(t, dt); }
                catch (Exception e) { Engine.Report(e); Kill(t); }
            }
        }

        static void Update(Tween t, float dt)
        {
            if (!t.active) return;
            // A tween whose target was destroyed stops, as DOTween's safe mode does.
            if (t.target is UnityEngine.Object o && o == null) { Kill(t); return; }
            if (!t.isPlaying) return;
            float step = dt * t.timeScale;
            if (t.elapsedDelay < t.delay)
            {
                t.elapsedDelay += step;
                if (t.elapsedDelay < t.delay) return;
                step = t.elapsedDelay - t.delay;
                t.elapsedDelay = t.delay;
            }
            if (!t.startupDone) { t.startupDone = true; t.Startup(); }
            t.position += step;
            bool complete = t.position >= t.duration;
            if (complete) t.position = t.duration;
            t.Apply(t.position);
            if (!complete) return;
            t.isComplete = true;
            t.isPlaying = false;
            if (t.onComplete != null) t.onComplete();
            if (t.autoKill && t.isComplete) Kill(t);
        }
    }
}
