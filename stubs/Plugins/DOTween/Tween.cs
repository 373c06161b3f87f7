// Stand-in for DOTween (DG.Tweening): Transform tweens that run over the frames in scaled time.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Unset, Linear, InQuad, OutQuad, InOutQuad, OutBack }

    public class Tween
    {
        internal Transform target;
        internal float duration, delay, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal Action begin;          // reads the start value when the tween starts
        internal Action<float> apply;   // sets the value at progress 0..1
        internal TweenCallback onComplete;
        bool started;

        internal Tween(Transform target, float duration, Action begin, Action<float> apply)
        {
            this.target = target; this.duration = duration; this.begin = begin; this.apply = apply;
            PluginRunner.Every(() => Tick(Time.deltaTime));
        }

        // One frame; true once the tween has ended (or its target is gone).
        bool Tick(float dt)
        {
            if (target == null) return true;
            elapsed += dt;
            if (elapsed < delay) return false;
            if (!started) { started = true; begin(); }
            float t = duration > 0 ? (elapsed - delay) / duration : 1;
            apply(t < 1 ? t : 1);
            if (t < 1) return false;
            if (onComplete != null) onComplete();
            return true;
        }

        internal float Eased(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
                case Ease.OutBack: { float s = 1.70158f, u = t - 1; return u * u * ((s + 1) * u + s) + 1; }
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(Transform target, float duration, Action begin, Action<float> apply)
            : base(target, duration, begin, apply) { }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
    }

    public static class ShortcutExtensions
    {
        static Tweener Move(Transform t, float duration, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end)
        {
            Vector3 from = Vector3.zero, to = Vector3.zero;
            Tweener tw = null;
            tw = new Tweener(t, duration, () => { from = get(); to = end(from); },
                p => set(from + (to - from) * tw.Eased(p)));
            return tw;
        }

        public static Tweener DOScale(this Transform t, float endValue, float duration)
        {
            return Move(t, duration, () => t.localScale, v => t.localScale = v, v => new Vector3(endValue, endValue, endValue));
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration)
        {
            return Move(t, duration, () => t.localPosition, v => t.localPosition = v, v => endValue);
        }

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration)
        {
            return Move(t, duration, () => t.localPosition, v => t.localPosition = v, v => new Vector3(endValue, v.y, v.z));
        }

        // Swings the rotation by punch and back, dying out over the duration.
        public static Tweener DOPunchRotation(this Transform t, Vector3 punch, float duration)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(t, duration, () => from = t.localEulerAngles,
                p => t.localEulerAngles = from + punch * (Mathf.Sin(p * Mathf.PI * 6) * (1 - p)));
        }

        // Shakes the rotation at random by up to strength degrees, dying out, then puts it back.
        public static Tweener DOShakeRotation(this Transform t, float duration, float strength)
        {
            Vector3 from = Vector3.zero;
            return new Tweener(t, duration, () => from = t.localEulerAngles, p =>
            {
                float s = strength * (1 - p);
                t.localEulerAngles = p >= 1 ? from : from + new Vector3(UnityEngine.Random.Range(-s, s), UnityEngine.Random.Range(-s, s), UnityEngine.Random.Range(-s, s));
            });
        }
    }
}
