// Stand-in for DOTween's shortcut extensions (DG.Tweening ShortcutExtensions and its UI and audio
// modules): each one tweens a property of its target, read when the tween starts.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        private static readonly Func<float, float, float, float> LerpFloat = (a, b, t) => a + (b - a) * t;
        private static readonly Func<Vector3, Vector3, float, Vector3> LerpVector3 = (a, b, t) => a + (b - a) * t;

        private static float Snap(float v, bool snapping) { return snapping ? (float)Math.Round(v) : v; }

        private static Vector3 Snap(Vector3 v, bool snapping)
        {
            return snapping ? new Vector3(Snap(v.x, true), Snap(v.y, true), Snap(v.z, true)) : v;
        }

        // Kills the tweens on this target; with complete they first jump to their end.
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return TweenManager.Make(target, () => target.position, v => target.position = Snap(v, snapping), endValue, duration, LerpVector3);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return TweenManager.Make(target, () => target.position.x, v =>
            {
                Vector3 p = target.position;
                p.x = Snap(v, snapping);
                target.position = p;
            }, endValue, duration, LerpFloat);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return TweenManager.Make(target, () => target.position.y, v =>
            {
                Vector3 p = target.position;
                p.y = Snap(v, snapping);
                target.position = p;
            }, endValue, duration, LerpFloat);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return TweenManager.Make(target, () => target.localPosition, v => target.localPosition = Snap(v, snapping), endValue, duration, LerpVector3);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return TweenManager.Make(target, () => target.localPosition.y, v =>
            {
                Vector3 p = target.localPosition;
                p.y = Snap(v, snapping);
                target.localPosition = p;
            }, endValue, duration, LerpFloat);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return TweenManager.Make(target, () => target.localScale, v => target.localScale = v, endValue, duration, LerpVector3);
        }

        // Fast mode: each Euler angle turns the short way (at most 180 degrees) to the end value.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return TweenManager.Make(target, () => target.rotation.eulerAngles, v => target.rotation = Quaternion.Euler(v), endValue, duration,
                (a, b, t) => new Vector3(Turn(a.x, b.x, t), Turn(a.y, b.y, t), Turn(a.z, b.z, t)));
        }

        private static float Turn(float from, float to, float t)
        {
            float change = (to - from) % 360f;
            if (change > 180f) change -= 360f;
            else if (change < -180f) change += 360f;
            return from + change * t;
        }

        public static Tweener DOFieldOfView(this Camera target, float endValue, float duration)
        {
            return TweenManager.Make(target, () => target.fieldOfView, v => target.fieldOfView = v, endValue, duration, LerpFloat);
        }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            return TweenManager.Make(target, () => target.volume, v => target.volume = v, endValue, duration, LerpFloat);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return TweenManager.Make(target, () => target.alpha, v => target.alpha = v, endValue, duration, LerpFloat);
        }

        // Only the alpha changes; the colour's other channels stay as they are.
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return TweenManager.Make(target, () => target.color.a, v =>
            {
                Color c = target.color;
                c.a = v;
                target.color = c;
            }, endValue, duration, LerpFloat);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return TweenManager.Make(target, () => target.color, v => target.color = v, endValue, duration, (a, b, t) => a + (b - a) * t);
        }

        public static Tweener DOPivotY(this RectTransform target, float endValue, float duration)
        {
            return TweenManager.Make(target, () => target.pivot.y, v => target.pivot = new Vector2(target.pivot.x, v), endValue, duration, LerpFloat);
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return TweenManager.Make(target, () => target.sizeDelta, v => target.sizeDelta = snapping ? new Vector2(Snap(v.x, true), Snap(v.y, true)) : v,
                endValue, duration, (a, b, t) => a + (b - a) * t);
        }
    }
}
