// Stand-in for DOTween (DG.Tweening): the static DOTween and DOVirtual entry points, the enums and
// delegates the scripts use. Tweens run over simulated time (see Tween.cs).
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Unset,
        Linear,
        InSine,
        OutSine,
        InOutSine,
        InQuad,
        OutQuad,
        InOutQuad,
        InCubic,
        OutCubic,
        InOutCubic,
        InQuart,
        OutQuart,
        InOutQuart
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum RotateMode
    {
        Fast
    }

    public static class DOTween
    {
        // A virtual float tween: the setter receives each value from startValue to endValue.
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            float current = startValue;
            return TweenManager.Make<float>(null, () => current, v => { current = v; setter(v); },
                endValue, duration, (a, b, t) => a + (b - a) * t);
        }

        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            TweenManager.Add(s);
            return s;
        }

        // Completes the tweens with this id or target: they jump to their end and fire OnComplete.
        // Tweens with infinite loops cannot be completed.
        public static int Complete(object targetOrId, bool withCallbacks = false)
        {
            int count = 0;
            foreach (Tween t in TweenManager.Find(targetOrId))
                if (t.DoComplete()) count++;
            return count;
        }

        public static int CompleteAll(bool withCallbacks = false)
        {
            int count = 0;
            foreach (Tween t in TweenManager.Find(null))
                if (t.DoComplete()) count++;
            return count;
        }

        // Kills the tweens with this id or target; with complete they first jump to their end.
        public static int Kill(object targetOrId, bool complete = false)
        {
            int count = 0;
            foreach (Tween t in TweenManager.Find(targetOrId))
            {
                if (!t.active) continue;
                if (complete) t.DoComplete();
                t.DoKill();
                count++;
            }
            return count;
        }

        public static bool IsTweening(object targetOrId, bool alsoCheckIfIsPlaying = false)
        {
            foreach (Tween t in TweenManager.Find(targetOrId))
                if (t.active && (!alsoCheckIfIsPlaying || t.playing)) return true;
            return false;
        }
    }

    public static class DOVirtual
    {
        // Calls back after the delay (an empty sequence of that length).
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Sequence s = DOTween.Sequence();
            s.AppendInterval(delay);
            s.onComplete = callback;
            return s;
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate void DOSetter<in T>(T pNewValue);
}
