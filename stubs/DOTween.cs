// Stand-in for the DOTween tweening library (namespace DG.Tweening): the tweens the game's scripts
// start on transforms and UI graphics. Every tween advances once per frame by Time.deltaTime (through
// Engine.FrameHooks) and sets the value it animates: local position, rotation (Euler angles), local
// scale or a Graphic's alpha. Start values are read when a tween first plays, as the library does;
// a tween of duration 0 sets its end value at once and completes on the next frame. Loops (-1 is
// endless, Yoyo plays every other loop backwards), ChangeStartValue, onComplete/OnComplete (once per
// completion), Kill, DOKill, Restart (with a new delay) and DORestart are kept. A tween whose target
// has been destroyed is dropped.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, OutSine, InOutQuad }

    public enum LoopType { Restart, Yoyo }

    public abstract class Tween
    {
        internal static readonly List<Tween> active = new List<Tween>();
        static bool hooked;

        internal readonly UnityEngine.Object target;
        internal float duration, delay, time; // time runs from the start of the delay
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease;
        internal bool started, complete, killed;
        public TweenCallback onComplete;

        internal Tween(UnityEngine.Object target, float duration)
        {
            this.target = target;
            this.duration = duration;
            active.Add(this);
            if (!hooked) { hooked = true; Engine.FrameHooks += Tick; }
        }

        public void Kill()
        {
            killed = true;
            active.Remove(this);
        }

        /// <summary>Rewinds to the start value and plays again, after the delay if includeDelay.</summary>
        public void Restart(bool includeDelay = true, float changeDelayTo = -1)
        {
            if (killed) return;
            if (changeDelayTo >= 0) delay = changeDelayTo;
            time = includeDelay ? 0 : delay;
            complete = false;
            if (started) Apply(0);
        }

        internal abstract void Startup();
        internal abstract void Apply(float position);

        static void Tick()
        {
            foreach (var tween in active.ToList())
                if (!tween.killed) tween.Advance(Time.deltaTime);
        }

        void Advance(float dt)
        {
            if (!target) { Kill(); return; }
            time += dt;
            if (time < delay - 1e-5f) return;
            if (!started) { started = true; Startup(); }
            float played = time - delay, frac;
            int loop, count = Math.Max(loops, 1);
            if (duration <= 0 || (loops >= 0 && played >= duration * count - 1e-5f))
            {
                complete = true;
                loop = count - 1;
                frac = 1;
            }
            else
            {
                loop = (int)(played / duration);
                frac = played / duration - loop;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1) frac = 1 - frac;
            Apply(Eased(frac));
            if (!complete) return;
            var callback = onComplete;
            if (callback != null) Engine.Guard(() => callback());
            if (complete) Kill(); // a Restart from the callback keeps the tween alive
        }

        float Eased(float t)
        {
            switch (ease)
            {
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - (2 - 2 * t) * (2 - 2 * t) / 2;
                default: return t;
            }
        }
    }

    /// <summary>A tween of one value held as a Vector3 (an alpha is held in every component).</summary>
    public class Tweener : Tween
    {
        readonly Func<Vector3> get;
        readonly Action<Vector3> set;
        readonly bool angles;
        Vector3 from, to, end; // for angles, `to` is `end` reached by the shorter way round
        bool fromSet;

        internal Tweener(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, Vector3 to, float duration, bool angles = false)
            : base(target, duration)
        {
            this.get = get;
            this.set = set;
            this.to = end = to;
            this.angles = angles;
            if (duration <= 0) set(to);
        }

        internal override void Startup()
        {
            if (!fromSet) from = get();
            if (angles) to = from + new Vector3(Turn(from.x, end.x), Turn(from.y, end.y), Turn(from.z, end.z));
        }

        static float Turn(float a, float b)
        {
            float d = (b - a) % 360;
            return d > 180 ? d - 360 : d < -180 ? d + 360 : d;
        }

        internal override void Apply(float position) =>
            set(position >= 1 ? end : position <= 0 ? from : from + (to - from) * position);

        /// <summary>Sets where the tween starts (a Vector3, or a number for every component) and rewinds to it.</summary>
        public Tweener ChangeStartValue(object newStartValue, float newDuration = -1)
        {
            from = newStartValue is Vector3 v ? v : newStartValue is Vector2 v2 ? (Vector3)v2 : Vector3.one * Convert.ToSingle(newStartValue);
            fromSet = true;
            if (newDuration >= 0) duration = newDuration;
            time = 0;
            complete = false;
            if (!killed && target) set(from);
            return this;
        }
    }

    public static class TweenExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) =>
            new Tweener(t, () => t.localPosition, v => t.localPosition = v, endValue, duration);

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration) =>
            new Tweener(t, () => t.eulerAngles, v => t.eulerAngles = v, endValue, duration, true);

        public static Tweener DOScale(this Transform t, float endValue, float duration) =>
            new Tweener(t, () => t.localScale, v => t.localScale = v, Vector3.one * endValue, duration);

        public static Tweener DOFade(this Graphic g, float endValue, float duration) =>
            new Tweener(g, () => Vector3.one * g.color.a, v => g.color = new Color(g.color.r, g.color.g, g.color.b, v.x), Vector3.one * endValue, duration);

        /// <summary>Kills every live tween whose target is this component; returns how many.</summary>
        public static int DOKill(this Component target)
        {
            var mine = Tween.active.Where(t => ReferenceEquals(t.target, target)).ToList();
            foreach (var t in mine) t.Kill();
            return mine.Count;
        }

        /// <summary>Restarts every live tween whose target is this component; returns how many.</summary>
        public static int DORestart(this Component target, bool includeDelay = true)
        {
            var mine = Tween.active.Where(t => ReferenceEquals(t.target, target)).ToList();
            foreach (var t in mine) t.Restart(includeDelay);
            return mine.Count;
        }
    }
}
