// A plain stand-in for DOTween (DG.Tweening): tweens that really run over the engine's frames, stepped by a hidden driver object.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>The hidden driver: its Update steps every running tween by Time.deltaTime.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        void Update() { TweenManager.Update(Time.deltaTime); }
    }

    internal static class TweenManager
    {
        static readonly List<Tween> active = new List<Tween>();
        static DOTweenComponent driver;

        internal static void Add(Tween t)
        {
            if (driver == null || driver.gameObject == null)
            {
                active.Clear(); // the engine was reset (or first use): old tweens belong to a dead world
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                driver = go.AddComponent<DOTweenComponent>();
            }
            active.Add(t);
        }
        internal static void Remove(Tween t) { active.Remove(t); }
        internal static List<Tween> Active() { return new List<Tween>(active); }

        internal static void Update(float dt)
        {
            foreach (Tween t in Active())
            {
                if (t.killed) continue;
                // Safe mode: a tween whose target was destroyed, or whose setter throws, is killed.
                if (t.target is UnityEngine.Object o && o == null) { t.DoKill(); continue; }
                try { t.Step(dt * t.timeScale); }
                catch (Exception e)
                {
                    Debug.LogWarning("DOTween safe mode captured an error, the tween is killed: " + e);
                    t.DoKill();
                }
            }
            active.RemoveAll(t => t.killed);
        }

        internal static void Fire(TweenCallback cb)
        {
            if (cb == null) return;
            try { cb(); } catch (Exception e) { Debug.LogWarning("DOTween callback error: " + e); }
        }
    }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only three of DOTween's eases exist here. Evaluate gives OutQuad's curve for any value it
    /// does not know, so p = 0.5 gives 0.75.
    /// </summary>
    public enum Ease { Linear = 1, OutQuad = 6, OutQuint = 15 }
    /// <summary>
    /// DOTween also has LoopType.Incremental, which this stub lacks.
    /// </summary>
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast }

    public abstract class Tween
    {
        public float timeScale = 1f;
        internal object id, target;
        internal float delay, duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete, onKill;
        internal bool killed, started, delayDone, isComplete, sequenced;
        internal float elapsedDelay, elapsed;
        internal int lastLoop = -1;

        internal abstract void Startup();
        /// <summary>Sets the target as it is at time `position` of one loop (0..duration), after the yoyo flip.</summary>
        internal abstract void ApplyPosition(float position);

        internal void Apply(float loopTime, int loopIndex)
        {
            if (loopIndex != lastLoop) { lastLoop = loopIndex; OnNewLoop(); }
            ApplyPosition(loopType == LoopType.Yoyo && loopIndex % 2 == 1 ? duration - loopTime : loopTime);
        }
        internal virtual void OnNewLoop() { }

        /// <summary>Goes to time tt after the delay; true when the last loop has ended (the end value is then set).</summary>
        internal bool Goto(float tt, int effLoops)
        {
            if (!started) { started = true; Startup(); }
            if (effLoops >= 0 && (duration <= 0 || tt >= duration * effLoops))
            {
                Apply(duration, Math.Max(effLoops, 1) - 1);
                return true;
            }
            if (duration <= 0) { Apply(0, 0); return false; }
            int i = (int)(tt / duration);
            Apply(tt - i * duration, i);
            return false;
        }

        internal void Step(float dt)
        {
            if (killed || isComplete) return;
            if (!delayDone)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay) return;
                dt = elapsedDelay - delay;
                delayDone = true;
            }
            elapsed += dt;
            // A finished tween is always killed here right after OnComplete. DOTween keeps it
            // alive after SetAutoKill(false), which this stub does not offer.
            if (Goto(elapsed, loops))
            {
                isComplete = true;
                TweenManager.Fire(onComplete);
                DoKill();
            }
        }

        internal void CompleteNow()
        {
            if (killed || isComplete || loops < 0) return; // an endless tween has no end to jump to
            delayDone = true;
            Goto(float.MaxValue, loops);
            isComplete = true;
            TweenManager.Fire(onComplete);
        }

        internal virtual void DoKill()
        {
            if (killed) return;
            killed = true;
            TweenManager.Remove(this);
            TweenManager.Fire(onKill);
        }

        internal static float Evaluate(Ease e, float p)
        {
            p = Mathf.Clamp01(p);
            switch (e)
            {
                case Ease.Linear: return p;
                case Ease.OutQuint: return 1 - (float)Math.Pow(1 - p, 5);
                default: return p * (2 - p); // OutQuad, DOTween's default
            }
        }
    }

    public class Tweener : Tween
    {
        Action startup;
        Action<float> apply;

        internal static Tweener Make<T>(object target, Func<T> get, Action<T> set, Func<T, T> endFrom, Func<T, T, float, T> lerp, float duration)
        {
            var tw = new Tweener { target = target, duration = duration };
            T from = default(T), to = default(T);
            tw.startup = () => { from = get(); to = endFrom(from); };
            tw.apply = p => set(lerp(from, to, p));
            TweenManager.Add(tw);
            return tw;
        }

        internal override void Startup() { startup(); }
        internal override void ApplyPosition(float position) { apply(Evaluate(ease, duration > 0 ? position / duration : 1f)); }
    }

    public sealed class Sequence : Tween
    {
        internal readonly List<(Tween tween, float at)> items = new List<(Tween, float)>();

        internal Sequence() { ease = Ease.Linear; TweenManager.Add(this); }

        internal void Add(Tween t, float at)
        {
            t.sequenced = true;
            TweenManager.Remove(t);
            items.Add((t, at));
            duration = Math.Max(duration, at + t.delay + t.duration * Math.Max(t.loops, 1));
        }

        internal override void Startup() { }
        internal override void OnNewLoop() { foreach (var it in items) it.tween.isComplete = false; }
        internal override void ApplyPosition(float position)
        {
            foreach (var (t, at) in items)
            {
                float lt = position - at;
                if (t.killed || t.isComplete || lt < t.delay) continue;
                if (t.Goto(lt - t.delay, Math.Max(t.loops, 1)))
                {
                    t.isComplete = true;
                    TweenManager.Fire(t.onComplete);
                }
            }
        }
        internal override void DoKill()
        {
            if (killed) return;
            base.DoKill();
            foreach (var it in items) it.tween.DoKill();
        }
    }

    /// <summary>
    /// Unlike DOTween, this class has no global settings such as DOTween.timeScale, so only each
    /// tween's own timeScale scales its steps.
    /// </summary>
    public static class DOTween
    {
        /// <summary>A tween of a plain value from startValue to endValue, handed to the setter.</summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return Tweener.Make<float>(null, () => startValue, x => setter(x), f => endValue, (a, b, p) => a + (b - a) * p, duration);
        }

        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return Tweener.Make<Color>(null, () => getter(), c => setter(c), c => new Color(c.r, c.g, c.b, endValue),
                (a, b, p) => new Color(a.r, a.g, a.b, a.a + (b.a - a.a) * p), duration);
        }

        public static Sequence Sequence() { return new Sequence(); }

        /// <summary>Kills every running tween whose id or target is targetOrId; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (Tween t in TweenManager.Active())
            {
                if (t.killed || !(Equals(t.id, targetOrId) || ReferenceEquals(t.target, targetOrId))) continue;
                t.Kill(complete);
                n++;
            }
            return n;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }
        /// <summary>Adds the tween at the end of the sequence.</summary>
        public static Sequence Append(this Sequence s, Tween t) { if (t != null) s.Add(t, s.duration); return s; }
    }

    public static class TweenExtensions
    {
        /// <summary>Stops the tween (a null tween is ignored). With complete, a tween that has an end jumps to it and calls OnComplete first.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed) return;
            if (complete) t.CompleteNow();
            t.DoKill();
        }
    }
}
