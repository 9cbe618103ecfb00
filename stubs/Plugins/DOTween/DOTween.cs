// Working replacement for the DOTween tweening plug-in (DG.Tweening): real tweens advanced each frame by a
// hidden DontDestroyOnLoad component (scaled or unscaled time), with ease, loops, delay, ids, kill,
// sequences and callbacks. Tweens play at once when created; a tween whose target was destroyed is killed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum LoopType { Restart, Yoyo, Incremental }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public abstract class Tween
    {
        const double Eps = 1e-4;
        internal object target, id;
        internal float delay, duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled, active = true, started, complete;
        internal double time; // since creation, delay included
        internal TweenCallback onUpdate, onComplete, onEnd;

        internal bool TargetDestroyed { get { UnityEngine.Object o = target as UnityEngine.Object; return target is UnityEngine.Object && o == null; } }
        internal double FullDuration { get { return delay + duration * (loops < 0 ? 1 : Math.Max(1, loops)); } }

        // Called once when the delay is over (start values are read here).
        internal virtual void Startup() { }
        // pos: seconds into the current loop (yoyo already mirrored); loop: completed loops (Incremental only).
        internal abstract void Render(double pos, int loop);

        internal void Goto(double t, bool infinite)
        {
            if (TargetDestroyed) { active = false; return; }
            time = t < 0 ? 0 : t;
            double local = t - delay;
            if (local < 0) { complete = false; return; } // not reached yet (a sequence calls with t < 0)
            if (!started) { started = true; Startup(); }
            int n = loops < 0 ? 1 : Math.Max(1, loops);
            bool done; int loop; double pos;
            if (duration <= 0) { done = true; loop = n - 1; pos = 0; }
            else if (!infinite && local >= duration * n - Eps) { done = true; loop = n - 1; pos = duration; }
            else { done = false; loop = (int)(local / duration); pos = local - loop * (double)duration; }
            if (loopType == LoopType.Yoyo && loop % 2 == 1) pos = duration - pos;
            Render(pos, loopType == LoopType.Incremental ? loop : 0);
            if (onUpdate != null) onUpdate();
            if (done && !complete)
            {
                complete = true;
                if (onEnd != null) onEnd();
                if (onComplete != null) onComplete();
            }
            else if (!done) complete = false;
        }

        internal void Advance(float dt)
        {
            if (!complete) Goto(time + dt, loops < 0);
        }

        internal void Kill(bool completeFirst)
        {
            if (!active) return;
            if (completeFirst && !complete && loops >= 0) Goto(FullDuration, false);
            active = false;
        }
    }

    public class Tweener : Tween
    {
        internal Action startup;
        internal Action<float, int> apply;

        internal override void Startup() { if (startup != null) startup(); }
        internal override void Render(double pos, int loop)
        {
            if (apply != null) apply(Easing.Evaluate(ease, duration <= 0 ? 1f : (float)(pos / duration)), loop);
        }

        // A tween of a value between its start (read at startup) and end; exact end value at the end.
        internal static Tweener Make<T>(object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            Tweener tw = new Tweener { target = target, duration = duration };
            T start = default(T);
            tw.startup = () => start = get();
            tw.apply = (e, loop) => set(loop == 0 && e == 1f ? end : loop == 0 && e == 0f ? start : lerp(start, end, e + loop));
            DOTween.Add(tw);
            return tw;
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();

        internal Sequence() { ease = Ease.Linear; }

        internal void Add(float at, Tween t)
        {
            DOTween.Remove(t);
            t.time = 0;
            items.Add(new KeyValuePair<float, Tween>(at, t));
            duration = Math.Max(duration, at + (float)t.FullDuration);
        }

        internal override void Render(double pos, int loop)
        {
            foreach (KeyValuePair<float, Tween> it in items)
                if (it.Value.active) it.Value.Goto(pos - it.Key, false);
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent runner;

        internal static void Add(Tween t)
        {
            if (runner == null)
            {
                tweens.Clear(); // a new world (or first use): tweens of the old one are gone
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(t);
        }

        internal static void Remove(Tween t) { tweens.Remove(t); }

        internal static void Update(float scaledDt, float unscaledDt)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active) continue;
                if (t.TargetDestroyed) { t.active = false; continue; }
                try { t.Advance(t.unscaled ? unscaledDt : scaledDt); }
                catch (Exception e) { Debug.LogException(e); t.active = false; }
                if (t.complete) t.active = false;
            }
            tweens.RemoveAll(t => !t.active);
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Tweener.Make<float>(null, () => getter(), v => setter(v), endValue, duration, (a, b, t) => a + (b - a) * t);
        }

        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            Add(s);
            return s;
        }

        // Kills every playing tween whose id or target is targetOrId; returns how many.
        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (Tween t in tweens.ToArray())
                if (t.active && (Equals(t.id, targetOrId) || Equals(t.target, targetOrId))) { t.Kill(complete); n++; }
            tweens.RemoveAll(t => !t.active);
            return n;
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Tweener t = new Tweener { duration = delay, ease = Ease.Linear, unscaled = ignoreTimeScale, onEnd = callback };
            DOTween.Add(t);
            return t;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static Sequence Append(this Sequence s, Tween t) { if (t != null) s.Add(s.duration, t); return s; }
        public static Sequence AppendInterval(this Sequence s, float interval) { s.duration += interval; return s; }
    }

    /// <summary>
    /// PlayForward has an empty body in this stub. In DOTween it also restarts a paused tween, or
    /// one that was rewound or played backwards, in the forward direction. This stub has no pause
    /// or rewind, so every tween is already running forward, and calling PlayForward changes
    /// nothing.
    /// </summary>
    public static class TweenExtensions
    {
        // Tweens and sequences play as soon as they are created, so this only confirms it.
        public static void PlayForward(this Tween t) { }
    }

    // The hidden runner: advances every tween each frame.
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        void Update() { DOTween.Update(Time.deltaTime, Time.unscaledDeltaTime); }
    }
}
