// Stand-in for the DOTween tweening library (DG.Tweening): tweens and sequences advance on the
// host's frames, after LateUpdate, by the frame's scaled time (or its real time with
// SetUpdate(true)), after their delay; they loop or yoyo as set, and call back when they end. A
// tween eases linearly unless an ease is set.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate void TweenCallback<T>(T value);

    public enum Ease { Linear, OutBack }

    public enum LoopType { Restart, Yoyo }

    public class Tween
    {
        static readonly List<Tween> running = new List<Tween>();
        static bool hooked;

        internal float duration, elapsed, delay;
        internal Action<float> onProgress;
        internal TweenCallback onComplete;
        internal object id, target;
        internal Ease ease;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool autoKill = true, paused, completed, unscaled;

        public bool active { get; private set; }

        static Tween() { Runtime.OnReset(() => { running.Clear(); hooked = false; }); }

        internal Tween(float duration)
        {
            this.duration = duration;
            active = true;
            running.Add(this);
            if (!hooked)
            {
                hooked = true;
                Runtime.lateTick += Tick;
            }
        }

        public void Kill(bool complete = false)
        {
            if (!active) return;
            active = false;
            running.Remove(this);
            if (complete) onComplete?.Invoke();
        }

        /// <summary>Kills the running tweens whose id or target is the given one; returns how many.</summary>
        internal static int KillAll(object targetOrId, bool complete)
        {
            List<Tween> found = running.FindAll(t => (t.id != null && t.id.Equals(targetOrId)) || (t.target != null && t.target == targetOrId));
            foreach (Tween t in found) t.Kill(complete);
            return found.Count;
        }

        /// <summary>Taken out of the frames' list: a sequence runs it.</summary>
        internal void Adopt()
        {
            running.Remove(this);
        }

        internal void Resume()
        {
            paused = completed = false;
            if (!active)
            {
                active = true;
                running.Add(this);
            }
        }

        /// <summary>Shows the tween at time t of its run (delay left out); a yoyo loop runs backward.</summary>
        internal virtual void Apply(float t)
        {
            float p = duration <= 0f ? 1f : t / duration;
            int cycle = Mathf.Min((int)p, loops < 0 ? int.MaxValue : loops - 1);
            p = Mathf.Clamp01(p - cycle);
            if (loopType == LoopType.Yoyo && cycle % 2 == 1) p = 1f - p;
            onProgress?.Invoke(Eased(p));
        }

        float Eased(float p)
        {
            if (ease != Ease.OutBack) return p;
            const float c1 = 1.70158f, c3 = c1 + 1f;
            float q = p - 1f;
            return 1f + c3 * q * q * q + c1 * q * q;
        }

        /// <summary>Its run with all its loops; -1 loops for ever.</summary>
        internal float fullDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        static void Tick()
        {
            foreach (Tween t in running.ToArray())
            {
                if (!t.active || t.paused || t.completed) continue;
                t.elapsed += t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
                if (t.elapsed < t.delay) continue;
                float run = Mathf.Min(t.elapsed - t.delay, t.fullDuration);
                t.Apply(run);
                if (run < t.fullDuration) continue;
                if (t.autoKill) t.Kill(true);
                else
                {
                    t.completed = true;
                    t.onComplete?.Invoke();
                }
            }
        }
    }

    /// <summary>Tweens run one after another, with pauses between them.</summary>
    public class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> parts = new List<KeyValuePair<float, Tween>>();

        internal Sequence() : base(0f) { }

        public Sequence Append(Tween t)
        {
            t.Adopt();
            parts.Add(new KeyValuePair<float, Tween>(duration + t.delay, t));
            duration += t.delay + t.fullDuration;
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        internal override void Apply(float t)
        {
            foreach (var part in parts)
                if (part.Key <= t) part.Value.Apply(Mathf.Min(t - part.Key, part.Value.fullDuration));
        }

        /// <summary>Back to its start: the first tweens' start values are shown last.</summary>
        internal void ApplyStart()
        {
            for (int i = parts.Count - 1; i >= 0; i--) parts[i].Value.Apply(0f);
        }
    }

    public static class DOTween
    {
        /// <summary>Kills the tweens with this id or target; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            return Tween.KillAll(targetOrId, complete);
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return new Tween(delay).OnComplete(callback);
        }

        /// <summary>Runs a value from "from" to "to", handing each frame's value to the callback.</summary>
        public static Tween Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            Tween t = new Tween(duration);
            t.onProgress = p => onVirtualUpdate(from + (to - from) * p);
            return t;
        }
    }

    /// <summary>The settings set on a tween as it is made; each returns the tween.</summary>
    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            t.id = id;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        /// <summary>Plays it loops times; -1 loops for ever.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        /// <summary>A tween kept after it ends can be restarted.</summary>
        public static T SetAutoKill<T>(this T t, bool autoKill) where T : Tween
        {
            t.autoKill = autoKill;
            return t;
        }

        /// <summary>True runs it on real time, so it goes on while Time.timeScale is 0.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.unscaled = isIndependentUpdate;
            return t;
        }
    }

    /// <summary>Controls on a made tween; a null tween is let pass, as the library does.</summary>
    public static class TweenExtensions
    {
        public static void Pause(this Tween t)
        {
            if (t != null) t.paused = true;
        }

        /// <summary>Back to its start, paused.</summary>
        public static void Rewind(this Tween t, bool includeDelay = true)
        {
            if (t == null) return;
            t.elapsed = 0f;
            t.paused = true;
            t.completed = false;
            if (t is Sequence s) s.ApplyStart();
            else t.Apply(0f);
        }

        public static void Restart(this Tween t, bool includeDelay = true)
        {
            if (t == null) return;
            t.Rewind(includeDelay);
            t.Resume();
        }
    }

    /// <summary>DOTween's shortcuts on components: a tween that runs on the component, its target; an
    /// ease may carry it past the end value, as in the library.</summary>
    public static class ShortcutExtensions
    {
        public static Tween DOFade(this UnityEngine.UI.Graphic target, float endValue, float duration)
        {
            float from = target.color.a;
            Tween t = new Tween(duration) { target = target };
            t.onProgress = p => { Color c = target.color; c.a = from + (endValue - from) * p; target.color = c; };
            return t;
        }

        public static Tween DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 from = target.localScale, to = new Vector3(endValue, endValue, endValue);
            Tween t = new Tween(duration) { target = target };
            t.onProgress = p => target.localScale = from + (to - from) * p;
            return t;
        }

        public static Tween DOFade(this Material target, float endValue, float duration)
        {
            float from = target.color.a;
            Tween t = new Tween(duration) { target = target };
            t.onProgress = p => { Color c = target.color; c.a = from + (endValue - from) * p; target.color = c; };
            return t;
        }

        /// <summary>Kills the tweens that run on target.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return Tween.KillAll(target, complete);
        }
    }
}
