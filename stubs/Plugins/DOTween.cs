// Stand-in for the DOTween tweening library (DG.Tweening): tweens advance on the host's frames,
// after LateUpdate, by the frame's scaled time (or its real time with SetUpdate(true)), after their
// delay; they loop or yoyo as set, and call back when they end.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType { Restart, Yoyo }

    public class Tween
    {
        static readonly List<Tween> running = new List<Tween>();
        static bool hooked;

        internal float duration, elapsed;
        internal Action<float> onProgress;
        internal object target;
        TweenCallback onComplete;
        float delay;
        int loops = 1;
        LoopType loopType;
        bool unscaled, backward;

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

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        public Tween SetUpdate(bool isIndependentUpdate)
        {
            unscaled = isIndependentUpdate;
            return this;
        }

        /// <summary>Plays it loops times; -1 loops for ever.</summary>
        public Tween SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        public Tween SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        /// <summary>Kills the tweens that run on target.</summary>
        public static void KillTarget(object target)
        {
            foreach (Tween t in running.ToArray()) if (t.target == target) t.Kill();
        }

        public void Kill(bool complete = false)
        {
            if (!active) return;
            active = false;
            running.Remove(this);
            if (complete) onComplete?.Invoke();
        }

        static void Tick()
        {
            foreach (Tween t in running.ToArray())
            {
                if (!t.active) continue;
                float dt = t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
                if (t.delay > 0f)
                {
                    t.delay -= dt;
                    continue;
                }
                t.elapsed += dt;
                float p = t.duration <= 0f ? 1f : Mathf.Clamp01(t.elapsed / t.duration);
                t.onProgress?.Invoke(t.backward ? 1f - p : p);
                if (p < 1f) continue;
                if (t.loops > 0) t.loops--;
                if (t.loops == 0)
                {
                    t.Kill(true);
                    continue;
                }
                t.elapsed = 0f;
                if (t.loopType == LoopType.Yoyo) t.backward = !t.backward;
            }
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return new Tween(delay).OnComplete(callback);
        }
    }

    /// <summary>DOTween's shortcuts on components: a tween that runs on the component.</summary>
    public static class ShortcutExtensions
    {
        public static Tween DOFade(this UnityEngine.UI.Graphic target, float endValue, float duration)
        {
            float from = target.color.a;
            Tween t = new Tween(duration) { target = target };
            t.onProgress = p => { Color c = target.color; c.a = Mathf.Lerp(from, endValue, p); target.color = c; };
            return t;
        }

        public static Tween DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 from = target.localScale;
            Tween t = new Tween(duration) { target = target };
            t.onProgress = p => target.localScale = Vector3.Lerp(from, new Vector3(endValue, endValue, endValue), p);
            return t;
        }

        public static void DOKill(this Component target)
        {
            Tween.KillTarget(target);
        }
    }
}
