// Stand-in for the DOTween tweening library (DG.Tweening): tweens advance on the host's frames,
// after LateUpdate, by the frame's scaled time (or real time with SetUpdate(true)), linearly, and
// call back when they end; a looping one starts again, or back (Yoyo), until it is killed.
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
        internal object target;
        TweenCallback onComplete;
        object id;
        bool unscaled;
        int loops = 1;
        LoopType loopType;
        bool backward;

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

        public Tween SetUpdate(bool ignoreTimeScale)
        {
            unscaled = ignoreTimeScale;
            return this;
        }

        public Tween SetId(object id)
        {
            this.id = id;
            return this;
        }

        public Tween SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        /// <summary>Kills the running tweens with that id or target; returns how many.</summary>
        internal static int KillAll(object idOrTarget, bool complete)
        {
            int count = 0;
            foreach (Tween t in running.ToArray())
            {
                if (Equals(t.id, idOrTarget) || Equals(t.target, idOrTarget))
                {
                    t.Kill(complete);
                    count++;
                }
            }
            return count;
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
                t.elapsed += t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
                float p = t.duration <= 0f ? 1f : Mathf.Clamp01(t.elapsed / t.duration);
                t.onProgress?.Invoke(t.backward ? 1f - p : p);
                if (p < 1f) continue;
                if (t.loops > 1 || t.loops == -1)
                {
                    if (t.loops > 1) t.loops--;
                    t.elapsed = 0f;
                    if (t.loopType == LoopType.Yoyo) t.backward = !t.backward;
                }
                else t.Kill(true);
            }
        }
    }

    public enum LoopType { Restart, Yoyo, Incremental }

    public static class DOTween
    {
        public static int Kill(object targetOrId, bool complete = false) { return Tween.KillAll(targetOrId, complete); }
    }

    public static class DOVirtual
    {
        public static Tween Float(float from, float to, float duration, Action<float> onVirtualUpdate)
        {
            return new Tween(duration) { onProgress = p => onVirtualUpdate(Mathf.Lerp(from, to, p)) };
        }

        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return new Tween(delay).OnComplete(callback);
        }
    }

    /// <summary>The shortcut tweens on components; each has its component as target.</summary>
    public static class ShortcutExtensions
    {
        static Tween To(Component target, float duration, Action<float> onProgress)
        {
            return new Tween(duration) { target = target, onProgress = onProgress };
        }

        public static Tween DOScale(this Transform transform, float endValue, float duration)
        {
            Vector3 from = transform.localScale;
            return To(transform, duration, p => transform.localScale = Vector3.Lerp(from, Vector3.one * endValue, p));
        }

        public static Tween DOFade(this UnityEngine.UI.Graphic graphic, float endValue, float duration)
        {
            float from = graphic.color.a;
            return To(graphic, duration, p => { Color c = graphic.color; c.a = Mathf.Lerp(from, endValue, p); graphic.color = c; });
        }

        public static Tween DOFade(this Material material, float endValue, float duration)
        {
            float from = material.color.a;
            return new Tween(duration) { target = material, onProgress = p => { Color c = material.color; c.a = Mathf.Lerp(from, endValue, p); material.color = c; } };
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return Tween.KillAll(target, complete);
        }
    }
}
