// Stand-in for DOTween (namespace DG.Tweening): tweens that really run on the engine's frames.
// Engine.Step calls DOTween.Tick after Update. A tween waits out its delay, then reads its start value
// (plus end = start + value when relative), eases from start to end over its duration, loops
// (Restart/Yoyo, -1 = forever), runs on scaled or (SetUpdate(true)) unscaled time, applies the end
// value and calls OnComplete when it ends, and is then killed. A tween whose target was destroyed is
// killed silently; an exception inside a tween is logged and kills that tween, as DOTween's safe mode.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, InOutSine, OutQuad, InOutCubic, OutQuint, OutElastic, InBack, OutBack }

    public enum LoopType { Restart, Yoyo }

    public abstract class Tween
    {
        internal object target;
        internal float duration, delay, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool independentUpdate, relative, started, killed;
        internal TweenCallback onComplete;

        internal abstract void Startup();
        internal abstract void Apply(float easedTime);

        internal void Advance(float dt)
        {
            if (delay > 0) { delay -= dt; if (delay > 0) return; dt = -delay; delay = 0; }
            if (!started) { started = true; Startup(); }
            elapsed += dt;
            if (duration <= 0 || loops >= 0 && elapsed >= duration * loops) { Complete(); return; }
            int loop = (int)(elapsed / duration);
            Apply(Evaluate(ease, Mirror(loop, elapsed / duration - loop)));
        }

        // Sets the end value of the last loop, fires OnComplete and kills the tween.
        internal void Complete()
        {
            if (!started) { started = true; Startup(); }
            Apply(Evaluate(ease, Mirror(loops - 1, 1f)));
            killed = true;
            if (onComplete != null) onComplete();
        }

        float Mirror(int loop, float t) { return loopType == LoopType.Yoyo && loop % 2 == 1 ? 1f - t : t; }

        // The standard (Penner) easing curves, with DOTween's default overshoot 1.70158.
        internal static float Evaluate(Ease ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.OutQuad: return -t * (t - 2f);
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f + 4f * (t - 1f) * (t - 1f) * (t - 1f);
                case Ease.OutQuint: t -= 1f; return t * t * t * t * t + 1f;
                case Ease.InBack: return t * t * ((s + 1f) * t - s);
                case Ease.OutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
                case Ease.OutElastic:
                    if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
                    const float period = 0.3f;
                    double shift = period / (2 * Math.PI) * Math.Asin(1 / s);
                    return (float)(s * Math.Pow(2, -10 * t) * Math.Sin((t - shift) * (2 * Math.PI) / period) + 1);
                default: return t;
            }
        }
    }

    public abstract class Tweener : Tween { }

    // A tween of one value of type T between its start (read at startup) and its end.
    sealed class ValueTweener<T> : Tweener
    {
        readonly Func<T> get;
        readonly Action<T> set;
        readonly Func<T, T, float, T> lerp;
        readonly Func<T, T, T> add;
        readonly T endValue;
        T start, end;

        public ValueTweener(Func<T> get, Action<T> set, T endValue, Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            this.get = get; this.set = set; this.endValue = endValue; this.lerp = lerp; this.add = add;
        }

        internal override void Startup()
        {
            start = get();
            end = relative && add != null ? add(start, endValue) : endValue;
        }

        internal override void Apply(float easedTime) { set(lerp(start, end, easedTime)); }
    }

    // A shake: offsets through random points that fade out, ending back at the start value.
    sealed class ShakeTweener : Tweener
    {
        readonly Action startup;
        readonly Action<Vector3> apply;
        readonly Vector3[] points;

        public ShakeTweener(Action startup, Action<Vector3> apply, Vector3[] points)
        {
            this.startup = startup; this.apply = apply; this.points = points; ease = Ease.Linear;
        }

        internal override void Startup() { startup(); }

        internal override void Apply(float t)
        {
            float at = Mathf.Clamp01(t) * points.Length;
            int i = Math.Min((int)at, points.Length - 1);
            Vector3 from = i == 0 ? Vector3.zero : points[i - 1];
            apply(DOTween.Lerp(from, points[i], at - i));
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        // One update of every live tween: scaled ones by deltaTime, independent ones by unscaledDeltaTime.
        public static void Tick(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed) continue;
                if (t.target is UnityEngine.Object o && o == null) { t.killed = true; continue; }
                try { t.Advance(t.independentUpdate ? unscaledDeltaTime : deltaTime); }
                catch (Exception e) { t.killed = true; Debug.LogWarning("DOTween: a tween failed and was killed: " + e); }
            }
            tweens.RemoveAll(t => t.killed);
        }

        public static void Clear() { tweens.Clear(); }

        internal static int Kill(object target, bool complete)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed || !ReferenceEquals(t.target, target)) continue;
                count++;
                if (complete) t.Complete(); else t.killed = true;
            }
            return count;
        }

        internal static T Add<T>(T tween, object target, float duration) where T : Tween
        {
            tween.target = target;
            tween.duration = duration;
            tweens.Add(tween);
            return tween;
        }

        internal static Tweener To<T>(object target, Func<T> get, Action<T> set, T endValue, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            return Add(new ValueTweener<T>(get, set, endValue, lerp, add), target, duration);
        }

        internal static float Lerp(float a, float b, float t) { return a + (b - a) * t; }
        internal static Vector2 Lerp(Vector2 a, Vector2 b, float t) { return new Vector2(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t)); }
        internal static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t)); }
        internal static Color Lerp(Color a, Color b, float t) { return new Color(Lerp(a.r, b.r, t), Lerp(a.g, b.g, t), Lerp(a.b, b.b, t), Lerp(a.a, b.a, t)); }

        // Spherical interpolation, not clamped, so overshooting eases rotate past the end and back.
        internal static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            double dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, sign = dot < 0 ? -1 : 1, wa = 1 - t, wb = t;
            dot *= sign;
            if (dot < 0.9995)
            {
                double angle = Math.Acos(dot), sin = Math.Sin(angle);
                wa = Math.Sin((1 - t) * angle) / sin;
                wb = Math.Sin(t * angle) / sin;
            }
            wb *= sign;
            double x = wa * a.x + wb * b.x, y = wa * a.y + wb * b.y, z = wa * a.z + wb * b.z, w = wa * a.w + wb * b.w;
            double len = Math.Sqrt(x * x + y * y + z * z + w * w);
            return new Quaternion((float)(x / len), (float)(y / len), (float)(z / len), (float)(w / len));
        }

        internal static Quaternion Multiply(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }
    }
}
