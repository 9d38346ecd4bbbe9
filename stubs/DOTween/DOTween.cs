// Plain stand-in for the DOTween tween library (DG.Tweening), written for this project.
// The static entry points, the fluent settings and the shortcut extensions that src/ calls.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static void Register(Tween tween) => tweens.Add(tween);
        internal static void Unregister(Tween tween) => tweens.Remove(tween);

        public static Tweener<float> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
            => new Tweener<float>(null, getter, setter, endValue, duration, LerpFloat);

        public static Tweener<int> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
            => new Tweener<int>(null, getter, setter, endValue, duration,
                (a, b, t) => (int)Math.Round(a + (b - a) * (double)t));

        public static Sequence Sequence() => new Sequence();

        /// <summary>Advances every live tween by one frame; called once per frame by the engine.
        /// Tweens created during this call first move on the next frame.</summary>
        public static void ManualUpdate(float deltaTime, float unscaledDeltaTime)
        {
            // Unlike DOTween, whose ManualUpdate advances only tweens set to UpdateType.Manual,
            // this stub advances every live tween that is not inside a sequence, whatever its
            // update type.
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tween.alive || tween.parent != null) continue;
                try
                {
                    tween.Step(tween.isIndependentUpdate ? unscaledDeltaTime : deltaTime);
                }
                catch (Exception e)
                {
                    tween.alive = false;
                    Debug.LogException(e);
                }
            }
            tweens.RemoveAll(t => !t.alive);
        }

        /// <summary>Kills the live tweens whose target is this object.</summary>
        internal static int KillTarget(object target, bool complete)
        {
            int killed = 0;
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.alive && tween.parent == null && ReferenceEquals(tween.target, target))
                {
                    tween.Kill(complete);
                    killed++;
                }
            }
            return killed;
        }

        internal static float LerpFloat(float a, float b, float t) => a + (b - a) * t;
        internal static Vector3 LerpVector3(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
    }

    /// <summary>The fluent settings; each returns the tween it was called on.</summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            t.easeCurve = null;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween
        {
            t.ease = ease;
            t.overshoot = overshoot;
            t.easeCurve = null;
            return t;
        }

        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
        {
            t.easeCurve = animCurve;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loopType = loopType;
            return t.SetLoops(loops);
        }

        /// <summary>true: runs on unscaled time (Time.timeScale does not slow it).</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStepComplete = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    /// <summary>Tweens of component values, targeted at the component they are called on.</summary>
    public static class ShortcutExtensions
    {
        public static int DOKill(this Component target, bool complete = false)
            => DOTween.KillTarget(target, complete);

        public static Tweener<float> DOFade(this CanvasGroup target, float endValue, float duration)
            => new Tweener<float>(target, () => target.alpha, x => target.alpha = x, endValue, duration,
                DOTween.LerpFloat);

        public static Tweener<float> DOFade(this Graphic target, float endValue, float duration)
            => new Tweener<float>(target, () => target.color.a,
                x => { Color c = target.color; c.a = x; target.color = c; }, endValue, duration,
                DOTween.LerpFloat);

        public static Tweener<Vector3> DOScale(this Transform target, Vector3 endValue, float duration)
            => new Tweener<Vector3>(target, () => target.localScale, x => target.localScale = x, endValue, duration,
                DOTween.LerpVector3);

        public static Tweener<Vector3> DOScale(this Transform target, float endValue, float duration)
            => target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener<Vector3> DOMove(this Transform target, Vector3 endValue, float duration)
            => new Tweener<Vector3>(target, () => target.position, x => target.position = x, endValue, duration,
                DOTween.LerpVector3);

        public static Tweener<Vector3> DOLocalMove(this Transform target, Vector3 endValue, float duration)
            => new Tweener<Vector3>(target, () => target.localPosition, x => target.localPosition = x, endValue,
                duration, DOTween.LerpVector3);

        public static Tweener<float> DOLocalMoveY(this Transform target, float endValue, float duration,
            bool snapping = false)
            => new Tweener<float>(target, () => target.localPosition.y,
                y =>
                {
                    Vector3 p = target.localPosition;
                    p.y = snapping ? (float)Math.Round(y) : y;
                    target.localPosition = p;
                }, endValue, duration, DOTween.LerpFloat);

        /// <summary>Moves along straight lines from the current position through the waypoints.</summary>
        public static PathTweener DOPath(this Transform target, Vector3[] path, float duration)
            => new PathTweener(target, path, duration);
    }
}
