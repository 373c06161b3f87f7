// Stand-in for DOTween (DG.Tweening): Transform tweens that run over the frames in scaled time.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        readonly Transform target;
        readonly float duration;
        internal float delay;
        float elapsed;
        readonly Action begin;          // reads the start value when the tween starts
        readonly Action<float> apply;   // sets the value at progress 0..1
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
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
    }

    public static class ShortcutExtensions
    {
        // Moves a vector from its value at the start to end, easing out (DOTween's default ease).
        static Tween Move(Transform t, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end)
        {
            Vector3 from = Vector3.zero;
            return new Tween(t, duration, () => from = get(), p => set(from + (end - from) * (1 - (1 - p) * (1 - p))));
        }

        public static Tween DOScale(this Transform t, float endValue, float duration)
        {
            return Move(t, duration, () => t.localScale, v => t.localScale = v, new Vector3(endValue, endValue, endValue));
        }

        public static Tween DOLocalMove(this Transform t, Vector3 endValue, float duration)
        {
            return Move(t, duration, () => t.localPosition, v => t.localPosition = v, endValue);
        }

        // Shakes the rotation at random by up to strength degrees, dying out, then puts it back.
        public static Tween DOShakeRotation(this Transform t, float duration, float strength)
        {
            Vector3 from = Vector3.zero;
            return new Tween(t, duration, () => from = t.localEulerAngles, p =>
            {
                float s = strength * (1 - p);
                t.localEulerAngles = p >= 1 ? from : from + new Vector3(UnityEngine.Random.Range(-s, s), UnityEngine.Random.Range(-s, s), UnityEngine.Random.Range(-s, s));
            });
        }
    }
}
