// Stand-in for DOTween's extension methods (namespace DG.Tweening): the settings chain
// (TweenSettingsExtensions), Kill (TweenExtensions) and the DO* shortcuts that src/ calls
// (ShortcutExtensions; DOTween keeps the UI and sprite ones in its modules, the names are the same).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Each setter here reads or writes the tween directly, so a null tween throws a
    /// NullReferenceException in this stub, unlike DOTween, whose settings methods return a null
    /// tween unchanged.
    /// </summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { if (!t.started) t.delay = delay; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.independentUpdate = isIndependentUpdate; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { if (!t.started) t.relative = isRelative; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            if (!t.started) { t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; }
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t.killed) return;
            if (complete) t.Complete(); else t.killed = true;
        }
    }

    public static class ShortcutExtensions
    {
        static readonly Func<float, float, float> AddF = (a, b) => a + b;
        static readonly Func<Vector2, Vector2, Vector2> AddV2 = (a, b) => new Vector2(a.x + b.x, a.y + b.y);
        static readonly Func<Vector3, Vector3, Vector3> AddV3 = (a, b) => a + b;
        static readonly Func<Color, Color, Color> AddC = (a, b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a);

        static Tweener Float(object target, Func<float> get, Action<float> set, float end, float duration)
        {
            return DOTween.To(target, get, set, end, duration, DOTween.Lerp, AddF);
        }

        static Tweener Vector(Component target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            return DOTween.To(target, get, set, end, duration, DOTween.Lerp, AddV3);
        }

        static Tweener Colour(object target, Func<Color> get, Action<Color> set, Color end, float duration)
        {
            return DOTween.To(target, get, set, end, duration, DOTween.Lerp, AddC);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Float(target, () => target.alpha, v => target.alpha = v, endValue, duration);
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return Colour(target, () => target.color, v => target.color = v, endValue, duration);
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return Colour(target, () => target.color, v => target.color = v, endValue, duration);
        }

        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration)
        {
            return Float(target, () => target.orthographicSize, v => target.orthographicSize = v, endValue, duration);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, () => target.position, v => target.position = snapping
                ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v, endValue, duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.position.x, v => { Vector3 p = target.position; p.x = v; target.position = p; }, endValue, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.position.y, v => { Vector3 p = target.position; p.y = v; target.position = p; }, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        // From the current rotation to the given Euler angles along the shortest way.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return target.DORotateQuaternion(Quaternion.Euler(endValue.x, endValue.y, endValue.z), duration);
        }

        public static Tweener DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            return DOTween.To(target, () => target.rotation, v => target.rotation = v, endValue, duration, DOTween.Slerp, DOTween.Multiply);
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            return Float(target, () => target.anchoredPosition.x,
                v => target.anchoredPosition = new Vector2(v, target.anchoredPosition.y), endValue, duration);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return Float(target, () => target.anchoredPosition.y,
                v => target.anchoredPosition = new Vector2(target.anchoredPosition.x, v), endValue, duration);
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.To(target, () => target.sizeDelta, v => target.sizeDelta = v, endValue, duration, DOTween.Lerp, AddV2);
        }

        // Shakes the local position in the XY plane: each point turns away from the last by about
        // 180 degrees give or take `randomness`, and its distance fades from strength to 0.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90)
        {
            Vector3 start = Vector3.zero;
            Vector3[] points = ShakePoints(duration, vibrato, (i, fade) =>
            {
                float angle = (i * 180f + UnityEngine.Random.Range(-randomness, randomness)) * (float)(Math.PI / 180);
                return new Vector3((float)Math.Cos(angle), (float)Math.Sin(angle), 0) * (strength * fade);
            });
            return DOTween.Add(new ShakeTweener(() => start = target.localPosition, o => target.localPosition = start + o, points), target, duration);
        }

        // Shakes the local rotation by random Euler offsets of up to `strength` degrees, fading to 0.
        public static Tweener DOShakeRotation(this Transform target, float duration, float strength = 90, int vibrato = 10, float randomness = 90)
        {
            Quaternion start = Quaternion.identity;
            // The randomness argument is ignored in this stub: each offset gets an independent
            // random value on every axis, unlike DOTween, where randomness limits how far each
            // shake turns from the one before and 0 shakes along a single direction.
            Vector3[] points = ShakePoints(duration, vibrato, (i, fade) => new Vector3(UnityEngine.Random.Range(-1f, 1f),
                UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f)) * (strength * fade));
            return DOTween.Add(new ShakeTweener(() => start = target.localRotation,
                o => target.localRotation = DOTween.Multiply(start, Quaternion.Euler(o.x, o.y, o.z)), points), target, duration);
        }

        // vibrato shakes per second, at least two; the last point is the start (offset zero).
        static Vector3[] ShakePoints(float duration, int vibrato, Func<int, float, Vector3> point)
        {
            int count = Math.Max(2, (int)(vibrato * duration));
            Vector3[] points = new Vector3[count];
            for (int i = 0; i < count - 1; i++) points[i] = point(i, (count - 1f - i) / (count - 1f));
            points[count - 1] = Vector3.zero;
            return points;
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }
    }
}
