// Stand-in for DOTween (DG.Tweening): Tween, Tweener and Sequence, their settings and control
// extensions, and the manager that advances every running tween once per simulated frame
// (EngineLoop.Updated) by Time.deltaTime. A tween reads its start value when it starts (after its
// delay) and moves to its end value along its ease; a Sequence places nested tweens on a timeline.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object id;
        internal object target;
        internal Ease ease = Ease.Unset;
        internal float delay;
        internal float delayElapsed;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal bool autoKill = true;
        internal bool active = true;
        internal bool playing = true;
        internal bool started;
        internal bool complete;
        internal Sequence parent;
        internal TweenCallback onComplete;

        // Time since the start (after the delay), over all loops, and the last local time rendered.
        internal float fullPosition;
        private float lastLocal;

        // Length of one loop.
        internal abstract float Duration { get; }

        // Length of all loops (one loop when infinite, as a nested tween counts).
        internal float FullDuration { get { return loops < 0 ? Duration : Duration * loops; } }

        // Reads the start values.
        internal abstract void Startup();

        // Shows the state at local time 'to' (0..Duration) coming from local time 'from'.
        internal abstract void Render(float from, float to);

        internal bool TargetDestroyed
        {
            get
            {
                UnityEngine.Object o = target as UnityEngine.Object;
                if (ReferenceEquals(o, null)) return false;
                if (o == null) return true;
                Component c = o as Component;
                return c != null && c.gameObject == null;
            }
        }

        // One frame of a top-level tween.
        internal void Update(float dt)
        {
            if (!active || !playing || complete) return;
            if (delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay) return;
                dt = delayElapsed - delay;
            }
            Goto(fullPosition + dt);
            if (loops >= 0 && fullPosition >= FullDuration) Finish();
        }

        // Moves to a position over all loops, rendering each loop's end on the way.
        internal void Goto(float position)
        {
            if (!started)
            {
                started = true;
                Startup();
                lastLocal = 0f;
            }
            float d = Duration;
            if (loops >= 0 && position > FullDuration) position = FullDuration;
            if (position < 0f) position = 0f;
            if (d <= 0f)
            {
                fullPosition = position;
                Step(0, 0f);
                return;
            }
            int la = LoopIndex(fullPosition);
            int lb = LoopIndex(position);
            fullPosition = position;
            while (la < lb)
            {
                Step(la, d);
                la++;
                Step(la, 0f);
            }
            while (la > lb)
            {
                Step(la, 0f);
                la--;
                Step(la, d);
            }
            Step(lb, position - lb * d);
        }

        private int LoopIndex(float position)
        {
            if (loops >= 0 && position >= FullDuration) return Math.Max(loops - 1, 0);
            return (int)Math.Floor(position / Duration);
        }

        private void Step(int loop, float posInLoop)
        {
            float local = loopType == LoopType.Yoyo && loop % 2 == 1 ? Duration - posInLoop : posInLoop;
            Render(lastLocal, local);
            lastLocal = local;
        }

        internal void Finish()
        {
            complete = true;
            Invoke(onComplete);
            if (autoKill && parent == null) DoKill();
        }

        // Jumps to the end and fires OnComplete; false if it cannot (killed, done, infinite loops).
        internal bool DoComplete()
        {
            if (!active || complete || loops < 0) return false;
            if (TargetDestroyed)
            {
                DoKill();
                return false;
            }
            delayElapsed = delay;
            try
            {
                Goto(FullDuration);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                DoKill();
                return false;
            }
            Finish();
            return true;
        }

        internal virtual void DoKill()
        {
            active = false;
        }

        internal static void Invoke(TweenCallback callback)
        {
            if (callback == null) return;
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    public abstract class Tweener : Tween
    {
    }

    // A tween of one value between a start read at startup and an end value.
    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly Func<T> getter;
        private readonly Action<T> setter;
        private readonly Func<T, T, float, T> lerp;
        private readonly float duration;
        internal T startValue;
        internal T endValue;

        internal ValueTweener(Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
        }

        internal override float Duration { get { return duration; } }

        internal override void Startup()
        {
            startValue = getter();
        }

        internal override void Render(float from, float to)
        {
            float t = duration > 0f ? Easing.Evaluate(ease == Ease.Unset ? Ease.OutQuad : ease, to / duration) : 1f;
            setter(lerp(startValue, endValue, t));
        }
    }

    public sealed class Sequence : Tween
    {
        private sealed class Item
        {
            public Tween tween;
            public float start;
            public float End { get { return start + tween.FullDuration; } }
        }

        private readonly List<Item> items = new List<Item>();
        private float duration;
        private float lastInsertTime;

        internal Sequence()
        {
        }

        internal override float Duration { get { return duration; } }

        internal void Insert(float position, Tween t)
        {
            if (t == null || !t.active || t.parent != null || started) return;
            t.parent = this;
            t.autoKill = false;
            position += t.delay;
            t.delay = 0f;
            t.delayElapsed = 0f;
            Item item = new Item { tween = t, start = position };
            int i = items.Count;
            while (i > 0 && items[i - 1].start > position) i--;
            items.Insert(i, item);
            duration = Math.Max(duration, item.End);
        }

        internal void DoAppend(Tween t)
        {
            if (started) return;
            float at = duration;
            Insert(at, t);
            lastInsertTime = at;
        }

        internal void DoJoin(Tween t)
        {
            if (started) return;
            float at = lastInsertTime;
            Insert(at, t);
            lastInsertTime = at;
        }

        internal void DoAppendInterval(float interval)
        {
            if (started) return;
            lastInsertTime = duration;
            duration += interval;
        }

        internal void DoPrependInterval(float interval)
        {
            if (started) return;
            foreach (Item item in items) item.start += interval;
            lastInsertTime = 0f;
            duration += interval;
        }

        internal override void Startup()
        {
        }

        internal override void Render(float from, float to)
        {
            if (ease != Ease.Unset && ease != Ease.Linear && duration > 0f)
            {
                from = Easing.Evaluate(ease, from / duration) * duration;
                to = Easing.Evaluate(ease, to / duration) * duration;
            }
            if (to >= from)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    Item item = items[i];
                    if (to < item.start || from > item.End) continue;
                    RenderItem(item, to, true);
                }
            }
            else
            {
                for (int i = items.Count - 1; i >= 0; i--)
                {
                    Item item = items[i];
                    if (from < item.start || to > item.End) continue;
                    RenderItem(item, to, false);
                }
            }
        }

        private void RenderItem(Item item, float to, bool forward)
        {
            Tween t = item.tween;
            if (!t.active || t.TargetDestroyed) return;
            float length = t.FullDuration;
            float local = Math.Min(Math.Max(to - item.start, 0f), length);
            try
            {
                t.Goto(local);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                t.active = false;
                return;
            }
            if (forward && local >= length && !t.complete) t.Finish();
            else if (local < length) t.complete = false;
        }

        internal override void DoKill()
        {
            base.DoKill();
            foreach (Item item in items) item.tween.active = false;
        }
    }

    // Keeps the running top-level tweens and advances them once per frame.
    internal static class TweenManager
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static int lastFrame;

        internal static ValueTweener<T> Make<T>(object target, Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            ValueTweener<T> t = new ValueTweener<T>(getter, setter, endValue, duration, lerp);
            t.target = target;
            Add(t);
            return t;
        }

        internal static void Add(Tween t)
        {
            Sync();
            tweens.Add(t);
            EngineLoop.Updated -= Tick;
            EngineLoop.Updated += Tick;
        }

        // A restarted engine (frame count went back) leaves the previous run's tweens behind.
        private static void Sync()
        {
            if (Time.frameCount < lastFrame) tweens.Clear();
            lastFrame = Time.frameCount;
        }

        // The running top-level tweens with this id or target (all when null), in creation order.
        internal static List<Tween> Find(object targetOrId)
        {
            Sync();
            List<Tween> found = new List<Tween>();
            foreach (Tween t in tweens)
            {
                if (!t.active || t.parent != null) continue;
                if (targetOrId == null || Equals(t.id, targetOrId) || ReferenceEquals(t.target, targetOrId)) found.Add(t);
            }
            return found;
        }

        private static void Tick()
        {
            Sync();
            Tween[] current = tweens.ToArray();
            foreach (Tween t in current)
            {
                if (!t.active || t.parent != null) continue;
                if (t.TargetDestroyed)
                {
                    t.DoKill();
                    continue;
                }
                try
                {
                    t.Update(Time.deltaTime);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    t.DoKill();
                }
            }
            tweens.RemoveAll(t => !t.active || t.parent != null);
        }
    }

    // The ease curves: progress 0..1 in, eased progress out.
    internal static class Easing
    {
        internal static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: { float u = t - 1f; return u * u * u + 1f; }
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f + 4f * (t - 1f) * (t - 1f) * (t - 1f);
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: { float u = t - 1f; return 1f - u * u * u * u; }
                case Ease.InOutQuart: { float u = t - 1f; return t < 0.5f ? 8f * t * t * t * t : 1f - 8f * u * u * u * u; }
                default: return -t * (t - 2f);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetId<T>(this T t, object objectId) where T : Tween
        {
            if (t != null && t.active) t.id = objectId;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null && t.active) t.ease = ease;
            return t;
        }

        // Ignored once the tween has started, as in DOTween.
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null && t.active && !t.started) t.delay = delay;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t != null && t.active && !t.started)
            {
                t.loops = loops < 0 ? -1 : Math.Max(loops, 1);
                t.loopType = loopType;
            }
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && t.active) t.onComplete = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            if (s != null && s.active) s.DoAppend(t);
            return s;
        }

        public static Sequence Join(this Sequence s, Tween t)
        {
            if (s != null && s.active) s.DoJoin(t);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            if (s != null && s.active) s.DoAppendInterval(interval);
            return s;
        }

        public static Sequence PrependInterval(this Sequence s, float interval)
        {
            if (s != null && s.active) s.DoPrependInterval(interval);
            return s;
        }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && t.active && t.parent == null) t.playing = true;
            return t;
        }

        // Stops the tween; with complete it first jumps to its end (firing OnComplete). A null or
        // dead tween is ignored.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active) return;
            if (complete) t.DoComplete();
            t.DoKill();
        }
    }
}
