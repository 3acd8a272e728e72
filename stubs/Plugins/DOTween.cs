// Stand-in for the DOTween tweening library (DG.Tweening): tweens advance on the host's frames,
// after LateUpdate, by the frame's scaled time, and call back when they end.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        static readonly List<Tween> running = new List<Tween>();
        static bool hooked;

        internal float duration, elapsed;
        internal Action<float> onProgress;
        TweenCallback onComplete;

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
                t.elapsed += Time.deltaTime;
                float p = t.duration <= 0f ? 1f : Mathf.Clamp01(t.elapsed / t.duration);
                t.onProgress?.Invoke(p);
                if (p >= 1f) t.Kill(true);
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
}
