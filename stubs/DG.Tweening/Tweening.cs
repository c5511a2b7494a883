// A small working replacement for DOTween (DG.Tweening): the Transform shortcuts the game calls,
// OnComplete, SetEase (Linear, InOutBack, InOutElastic, OutElastic, out-quad by default), Pause and
// IsPlaying. Tweens tick once a frame (EnginePlayer), read their start value at their first tick
// and stop when their object is destroyed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Unset, Linear, OutQuad, InOutBack, InOutElastic, OutElastic }

    public abstract class Tween
    {
        internal Transform target;
        internal float duration, elapsed;
        internal bool started, paused, finished;
        internal Ease ease = Ease.OutQuad;
        internal float overshoot = 1.70158f;
        internal TweenCallback onComplete;
        internal abstract void Begin();
        internal abstract void Apply(float k);
    }

    public class Tweener : Tween
    {
        internal Func<Vector3> get;
        internal Action<Vector3> set;
        internal Vector3 start, end;
        internal bool[] axes = { true, true, true };

        internal override void Begin() => start = get();

        internal override void Apply(float k)
        {
            var v = get();
            for (int i = 0; i < 3; i++)
                if (axes[i]) v[i] = start[i] + (end[i] - start[i]) * k;
            set(v);
        }
    }

    internal static class TweenRunner
    {
        static readonly List<Tween> running = new List<Tween>();
        static readonly List<Tween> added = new List<Tween>();

        public static void Add(Tween t) => added.Add(t);

        public static void Clear() { running.Clear(); added.Clear(); }

        /// <summary>One tick; tweens made during it start at the next.</summary>
        public static void Tick(float dt)
        {
            running.AddRange(added);
            added.Clear();
            foreach (var t in running.ToList())
            {
                if (t.finished || t.paused) continue;
                if (t.target == null) { t.finished = true; continue; }
                if (!t.started) { t.started = true; t.Begin(); }
                t.elapsed += dt;
                bool done = t.duration <= 0 || t.elapsed >= t.duration - 1e-4f;
                t.Apply(done ? 1 : Evaluate(t.ease, t.elapsed / t.duration, t.overshoot));
                if (done)
                {
                    t.finished = true;
                    t.onComplete?.Invoke();
                }
            }
            running.RemoveAll(t => t.finished);
        }

        static float Evaluate(Ease ease, float t, float s)
        {
            const float TwoPi = (float)(Math.PI * 2);
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InOutBack:
                    s *= 1.525f;
                    t *= 2;
                    if (t < 1) return 0.5f * (t * t * ((s + 1) * t - s));
                    t -= 2;
                    return 0.5f * (t * t * ((s + 1) * t + s) + 2);
                case Ease.OutElastic:
                case Ease.InOutElastic:
                {
                    float p = ease == Ease.OutElastic ? 0.3f : 0.45f, a = s, sh;
                    if (a < 1) { a = 1; sh = p / 4; } else sh = p / TwoPi * (float)Math.Asin(1 / a);
                    if (ease == Ease.OutElastic)
                        return a * (float)Math.Pow(2, -10 * t) * (float)Math.Sin((t - sh) * TwoPi / p) + 1;
                    t = t * 2 - 1;
                    if (t < 0) return -0.5f * a * (float)Math.Pow(2, 10 * t) * (float)Math.Sin((t - sh) * TwoPi / p);
                    return 0.5f * a * (float)Math.Pow(2, -10 * t) * (float)Math.Sin((t - sh) * TwoPi / p) + 1;
                }
                default: return -t * (t - 2);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        /// <summary>The overshoot of a Back ease, or the amplitude of an Elastic one.</summary>
        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween { t.ease = ease; t.overshoot = overshoot; return t; }
    }

    public static class TweenExtensions
    {
        public static bool IsPlaying(this Tween t) => !t.paused && !t.finished;
        public static T Pause<T>(this T t) where T : Tween { t.paused = true; return t; }
    }

    public static class ShortcutExtensions
    {
        static Tweener To(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration, params int[] axes)
        {
            var t = new Tweener { target = target, get = get, set = set, end = end, duration = duration };
            if (axes.Length > 0) t.axes = new[] { axes.Contains(0), axes.Contains(1), axes.Contains(2) };
            TweenRunner.Add(t);
            return t;
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration) => DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) => To(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        public static Tweener DOScaleX(this Transform target, float endValue, float duration) => To(target, () => target.localScale, v => target.localScale = v, new Vector3(endValue, 0, 0), duration, 0);
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) => To(target, () => target.position, v => target.position = v, endValue, duration);
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) => To(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration) => To(target, () => target.localPosition, v => target.localPosition = v, new Vector3(endValue, 0, 0), duration, 0);
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) => To(target, () => target.localPosition, v => target.localPosition = v, new Vector3(0, endValue, 0), duration, 1);
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration) => To(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration);
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration) => To(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration);
    }
}
