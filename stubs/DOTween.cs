// Stand-in for the tween library (DG.Tweening): only the members the game calls, written from its callers. Tweens
// advance on the host's frames (EngineHost.FrameUpdate) by Time.deltaTime.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>
    /// The curve a tween's time follows. Linear is the default of a new tween.
    /// </summary>
    public enum Ease
    {
        Linear,
        InOutSine,
        OutBack
    }

    /// <summary>
    /// Fast turns the shortest way to the end angles; FastBeyond360 turns the whole way, full turns included.
    /// </summary>
    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }

    /// <summary>
    /// Creates the tweens and advances the running ones once a frame.
    /// </summary>
    public static class DOTween
    {
        private static readonly List<Tween> _tweens = new List<Tween>();

        static DOTween()
        {
            EngineHost.FrameUpdate += () =>
            {
                foreach (var tween in _tweens.ToList())
                    tween.Advance(Time.deltaTime);
            };
            EngineHost.Restarted += _tweens.Clear;
        }

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return Play(null, duration, t => setter(startValue * (1 - t) + endValue * t));
        }

        internal static Tweener Play(Object target, float duration, Action<float> apply)
        {
            var tween = new Tweener(target, duration, apply);
            _tweens.Add(tween);
            return tween;
        }

        internal static void Remove(Tween tween)
        {
            _tweens.Remove(tween);
        }

        internal static int Kill(Object target)
        {
            var killed = _tweens.Where(tween => ReferenceEquals(tween.Target, target)).ToList();
            foreach (var tween in killed)
                tween.Kill();
            return killed.Count;
        }
    }

    /// <summary>
    /// An animation over a duration: eases its time, runs its loops (each from the start) and calls back when it
    /// completes. A tween whose target is destroyed is killed; one on an inactive object runs on.
    /// </summary>
    public abstract class Tween
    {
        internal readonly Object Target;
        internal int LoopCount = 1;
        internal Ease EaseType = Ease.Linear;
        internal TweenCallback OnCompleteCallback;
        private readonly float _duration;
        private readonly Action<float> _apply;
        private float _elapsed;
        private bool _killed;

        internal Tween(Object target, float duration, Action<float> apply)
        {
            Target = target;
            _duration = duration;
            _apply = apply;
        }

        /// <summary>
        /// Stops the tween; with complete, it first jumps to its end value and calls OnComplete.
        /// </summary>
        public void Kill(bool complete = false)
        {
            if (_killed)
                return;
            _killed = true;
            DOTween.Remove(this);
            if (!complete)
                return;
            _apply(Evaluate(1));
            if (OnCompleteCallback != null)
                OnCompleteCallback();
        }

        internal void Advance(float deltaTime)
        {
            if (_killed)
                return;
            if (!ReferenceEquals(Target, null) && !Target)
            {
                Kill();
                return;
            }
            _elapsed += deltaTime;
            if (LoopCount < 0 || _elapsed < _duration * LoopCount)
                _apply(Evaluate(_duration > 0 ? _elapsed % _duration / _duration : 1));
            else
                Kill(true);
        }

        private float Evaluate(float t)
        {
            switch (EaseType)
            {
                case Ease.InOutSine:
                    return (float)(1 - Math.Cos(Math.PI * t)) / 2;
                case Ease.OutBack:
                    const float overshoot = 1.70158f;
                    t -= 1;
                    return t * t * ((overshoot + 1) * t + overshoot) + 1;
                default:
                    return t;
            }
        }
    }

    /// <summary>
    /// A tween that drives one value.
    /// </summary>
    public class Tweener : Tween
    {
        internal Tweener(Object target, float duration, Action<float> apply) : base(target, duration, apply)
        {
        }
    }

    /// <summary>
    /// The settings chained on a tween; each returns the tween itself.
    /// </summary>
    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// The tween runs loops times (0 counts as 1); -1 repeats it until it is killed.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.LoopCount = loops == 0 ? 1 : loops;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.EaseType = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.OnCompleteCallback = action;
            return t;
        }
    }

    /// <summary>
    /// Tweens on a transform, from its values at the call; DOKill stops them.
    /// </summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            var start = target.localPosition;
            return DOTween.Play(target, duration, t => target.localPosition = Lerp(start, endValue, t));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            var start = target.localScale;
            return DOTween.Play(target, duration, t => target.localScale = Lerp(start, endValue, t));
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var start = target.localEulerAngles;
            var turn = endValue - start;
            if (mode == RotateMode.Fast)
                turn = new Vector3(Shortest(turn.x), Shortest(turn.y), Shortest(turn.z));
            var end = start + turn;
            return DOTween.Play(target, duration, t => target.localEulerAngles = Lerp(start, end, t));
        }

        /// <summary>
        /// Swings the scale towards start + punch and back vibrato times, each swing smaller, the backward swings
        /// scaled by elasticity; it ends exactly on the start scale.
        /// </summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            var start = target.localScale;
            return DOTween.Play(target, duration, t =>
            {
                var swing = (float)Math.Sin(Math.PI * vibrato * t) * (1 - t);
                target.localScale = start + punch * (swing < 0 ? swing * elasticity : swing);
            });
        }

        public static int DOKill(this Transform target)
        {
            return DOTween.Kill(target);
        }

        private static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a * (1 - t) + b * t;
        }

        private static float Shortest(float angle)
        {
            angle %= 360;
            return angle > 180 ? angle - 360 : angle < -180 ? angle + 360 : angle;
        }
    }
}
