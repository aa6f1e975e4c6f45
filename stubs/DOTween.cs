// Stand-in for the DOTween tweening library (DG.Tweening): DOScale and DOLocalMoveY move the value
// over the duration in scaled time, shaped by SetEase, then call onComplete. A component of its own,
// on an object kept across scenes, drives the tweens each frame, as DOTween does.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Unset, Linear, OutQuad, OutBack }

    public class Tween
    {
        public TweenCallback onComplete;
        internal Transform target;
        internal Action<float> apply;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;

        /// <summary>Advances the tween; true when it has ended.</summary>
        internal bool Advance(float dt)
        {
            if (target == null) return true;
            elapsed += dt;
            float t = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
            apply(Shape(t));
            if (t < 1) return false;
            onComplete?.Invoke();
            return true;
        }

        float Shape(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutBack:
                    const float s = 1.70158f;
                    t -= 1;
                    return t * t * ((s + 1) * t + s) + 1;
                default: return t * (2 - t);
            }
        }
    }

    public class Tweener : Tween { }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localScale;
            return TweenDriver.Add(target, duration, t => target.localScale = Vector3.LerpUnclamped(from, endValue, t));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        /// <summary>
        /// This stub ignores snapping, so Y passes through fractional values. In DOTween, true
        /// snaps the tweened values to integers.
        /// </summary>
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            // The start value is read when the tween is made. DOTween reads start values when the
            // tween first starts.
            float from = target.localPosition.y;
            return TweenDriver.Add(target, duration, t =>
                target.localPosition = new Vector3(target.localPosition.x, from + (endValue - from) * t, target.localPosition.z));
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.ease = ease;
            return tween;
        }
    }

    class TweenDriver : MonoBehaviour
    {
        static TweenDriver instance;
        readonly List<Tween> tweens = new List<Tween>();

        internal static Tweener Add(Transform target, float duration, Action<float> apply)
        {
            if (instance == null)
            {
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<TweenDriver>();
            }
            var tween = new Tweener { target = target, duration = duration, apply = apply };
            instance.tweens.Add(tween);
            return tween;
        }

        void Update()
        {
            foreach (var tween in tweens.ToArray())
                if (tween.Advance(Time.deltaTime)) tweens.Remove(tween);
        }
    }
}
