// Plain stand-in for the DOTween tween library (DG.Tweening), written for this project.
// Only what src/ uses: tweens that run over frame time, eases, delay, loops, callbacks,
// sequences and Kill. The engine's frame loop drives them through DOTween.ManualUpdate.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, InBack, OutBack, InCirc, InCubic, OutCubic, InOutQuad, OutQuad, OutQuart }

    public enum LoopType { Restart, Yoyo }

    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>A running animation. Time starts after the delay; the start value is read then.</summary>
    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float delay;
        internal int loops = 1;                 // -1: endless
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal float overshoot = 1.70158f;
        internal AnimationCurve easeCurve;
        internal bool isIndependentUpdate;
        internal TweenCallback onUpdate, onStepComplete, onComplete;
        internal Sequence parent;               // set when appended to a sequence

        internal bool alive = true;
        bool started;
        float elapsed;                          // time since creation, delay included
        int completedLoops;

        protected Tween() { DOTween.Register(this); }

        /// <summary>Reads the start value(s); called once, when the delay is over.</summary>
        protected abstract void Startup();

        /// <summary>Sets the tweened value for an eased position (0 start, 1 end; may overshoot).</summary>
        protected abstract void Apply(float easedPosition);

        /// <summary>Stops the tween; with complete it first jumps to the end and calls OnComplete.</summary>
        public void Kill(bool complete = false)
        {
            if (!alive) return;
            alive = false;
            if (!complete) return;
            try
            {
                if (!started) { started = true; Startup(); }
                int lastLoop = loops > 0 ? loops - 1 : completedLoops;
                Apply(Evaluate(IsForward(lastLoop) ? 1f : 0f));
            }
            catch (Exception e) { Debug.LogException(e); }
            Invoke(onComplete);
        }

        internal float FullDuration => delay + duration * Math.Max(loops, 1);

        internal virtual bool TargetDestroyed => target is UnityEngine.Object o && o == null;

        internal void Step(float dt)
        {
            elapsed += dt;
            Goto(elapsed);
        }

        /// <summary>Renders the tween at a time (delay included) and raises the callbacks crossed.</summary>
        internal void Goto(float time)
        {
            if (!alive) return;
            if (TargetDestroyed)
            {
                if (parent == null) alive = false;
                return;
            }
            if (time < delay)
            {
                completedLoops = 0;         // not reached yet (or rewound by a sequence's loop)
                finishedFired = false;
                return;
            }
            if (!started) { started = true; Startup(); }

            float p = time - delay;
            int loopsDone;
            float inLoop;
            if (duration <= 0f)
            {
                loopsDone = loops < 0 ? completedLoops + 1 : loops;
                inLoop = 0f;
            }
            else
            {
                // The small tolerance keeps summed frame times (60 x 1/60 s) from ending a frame late.
                loopsDone = (int)Math.Floor(p / duration + 1e-5f);
                inLoop = Math.Max(0f, (p - loopsDone * duration) / duration);
            }
            bool finished = loops >= 0 && loopsDone >= loops;
            if (finished)
                Apply(Evaluate(IsForward(loops - 1) ? 1f : 0f));
            else
                Apply(Evaluate(IsForward(loopsDone) ? inLoop : 1f - inLoop));

            if (loopsDone < completedLoops) completedLoops = loopsDone;  // rewound by a sequence
            int reached = finished ? loops : loopsDone;
            Invoke(onUpdate);
            while (completedLoops < reached)
            {
                completedLoops++;
                Invoke(onStepComplete);
                if (!alive) return;
            }
            if (finished && completedLoops == loops && !finishedFired)
            {
                finishedFired = true;
                if (parent == null) alive = false;
                Invoke(onComplete);
            }
            else if (!finished) finishedFired = false;
        }
        bool finishedFired;

        bool IsForward(int loopIndex) => loopType != LoopType.Yoyo || loopIndex % 2 == 0;

        float Evaluate(float t)
        {
            if (easeCurve != null) return easeCurve.Evaluate(t);
            float s = overshoot;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InBack: return t * t * ((s + 1f) * t - s);
                case Ease.OutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
                case Ease.InCirc: return 1f - (float)Math.Sqrt(Math.Max(0f, 1f - t * t));
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: t -= 1f; return t * t * t + 1f;
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                case Ease.OutQuart: t = 1f - t; return 1f - t * t * t * t;
                default: return t * (2f - t);   // OutQuad
            }
        }

        internal static void Invoke(TweenCallback callback)
        {
            if (callback == null) return;
            try { callback(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    /// <summary>A tween of one value between a start (read at start-up) and an end value.</summary>
    public sealed class Tweener<T> : Tween
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly T endValue;
        readonly Func<T, T, float, T> lerp;
        T startValue;
        bool hasStartValue;

        internal Tweener(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerp)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
        }

        /// <summary>Uses this start value instead of reading the current one.</summary>
        public Tweener<T> ChangeStartValue(T newStartValue)
        {
            startValue = newStartValue;
            hasStartValue = true;
            return this;
        }

        protected override void Startup()
        {
            if (!hasStartValue) startValue = getter();
        }

        protected override void Apply(float easedPosition) => setter(lerp(startValue, endValue, easedPosition));
    }

    /// <summary>Moves a transform's world position along straight lines through waypoints.</summary>
    public sealed class PathTweener : Tween
    {
        readonly Transform transform;
        readonly Vector3[] waypoints;
        Vector3[] points;
        float[] lengths;    // cumulative length at each point

        internal PathTweener(Transform transform, Vector3[] waypoints, float duration)
        {
            target = transform;
            this.transform = transform;
            this.waypoints = waypoints ?? new Vector3[0];
            this.duration = duration;
        }

        protected override void Startup()
        {
            points = new Vector3[waypoints.Length + 1];
            points[0] = transform.position;
            Array.Copy(waypoints, 0, points, 1, waypoints.Length);
            lengths = new float[points.Length];
            for (int i = 1; i < points.Length; i++)
                lengths[i] = lengths[i - 1] + (points[i] - points[i - 1]).magnitude;
        }

        protected override void Apply(float easedPosition)
        {
            float total = lengths[lengths.Length - 1];
            if (points.Length == 1 || total <= 0f)
            {
                transform.position = points[points.Length - 1];
                return;
            }
            float d = Math.Max(0f, Math.Min(1f, easedPosition)) * total;
            int i = 1;
            while (i < points.Length - 1 && lengths[i] < d) i++;
            float seg = lengths[i] - lengths[i - 1];
            float f = seg > 0f ? (d - lengths[i - 1]) / seg : 1f;
            transform.position = points[i - 1] + (points[i] - points[i - 1]) * f;
        }
    }

    /// <summary>Tweens played one after another as one tween.</summary>
    public sealed class Sequence : Tween
    {
        readonly List<Tween> children = new List<Tween>();
        readonly List<float> offsets = new List<float>();

        internal Sequence() { ease = Ease.Linear; }

        /// <summary>Adds a tween to play after everything already in the sequence.</summary>
        public Sequence Append(Tween tween)
        {
            if (tween == null || tween.parent != null) return this;
            tween.parent = this;
            DOTween.Unregister(tween);
            children.Add(tween);
            offsets.Add(duration);
            duration += tween.FullDuration;
            return this;
        }

        /// <summary>A sequence stops when one of its tweens' targets has been destroyed.</summary>
        internal override bool TargetDestroyed => children.Exists(c => c.TargetDestroyed);

        protected override void Startup() { }

        protected override void Apply(float easedPosition)
        {
            float time = easedPosition * duration;
            for (int i = 0; i < children.Count; i++)
                children[i].Goto(time - offsets[i]);
        }
    }
}
