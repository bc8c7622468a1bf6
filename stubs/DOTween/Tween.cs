// Stand-in for DOTween (DG.Tweening): Tween/Tweener, the easing curves, SetEase/SetDelay,
// DOTween.To and the Transform shortcuts. Tweens start from the value they find when created,
// advance with the engine's frames (Engine.ticked), set their target each frame, run onComplete
// once at the end, and are dropped quietly when their target's GameObject is destroyed.
// Written from the game's calls; it is not DOTween's code.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    using DG.Tweening.Core;

    public delegate void TweenCallback();

    public enum Ease { Linear, OutQuad, OutQuart, OutBack, OutElastic }

    public class Tween
    {
        public TweenCallback onComplete;
        internal float duration, delay, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal Action<float> apply;      // sets the target at an eased factor
        internal UnityEngine.Object owner;            // the GameObject the tween works on, if any

        /// <summary>Advances by dt; returns false once the tween is over (finished or orphaned).</summary>
        internal bool Step(float dt)
        {
            if (!ReferenceEquals(owner, null) && owner == null) return false;
            elapsed += dt;
            if (elapsed < delay) return true;
            float t = duration > 0f ? Math.Min(1f, (elapsed - delay) / duration) : 1f;
            apply(Curve(ease, t));
            if (t < 1f) return true;
            if (onComplete != null) onComplete();
            return false;
        }

        /// <summary>The eased factor at time t (0..1); the default is OutQuad.</summary>
        internal static float Curve(Ease e, float t)
        {
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.OutQuart: { float u = 1f - t; return 1f - u * u * u * u; }
                case Ease.OutBack:
                    {
                        const float s = 1.70158f;
                        float u = t - 1f;
                        return 1f + (s + 1f) * u * u * u + s * u * u;
                    }
                case Ease.OutElastic:
                    if (t <= 0f) return 0f;
                    if (t >= 1f) return 1f;
                    return (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
                default: { float u = 1f - t; return 1f - u * u; }
            }
        }
    }

    public class Tweener : Tween { }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
    }

    public static class DOTween
    {
        static readonly List<Tween> running = new List<Tween>();
        static bool hooked;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float start = getter();
            return Add(f => setter(start + (endValue - start) * f), duration, null);
        }

        internal static Tweener Add(Action<float> apply, float duration, UnityEngine.Object owner)
        {
            if (!hooked)
            {
                hooked = true;
                Engine.ticked += Tick;
                Engine.resetting += running.Clear;
            }
            Tweener t = new Tweener { apply = apply, duration = duration, owner = owner };
            running.Add(t);
            return t;
        }

        static void Tick(float dt)
        {
            foreach (Tween t in running.ToArray())
            {
                bool more;
                try { more = t.Step(dt); }
                catch (Exception e)
                {
                    more = false;
                    if (!Engine.logExceptions) { running.Remove(t); throw; }
                    Debug.LogError(e);
                }
                if (!more) running.Remove(t);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform t, Vector3 to, float duration)
        {
            Vector3 start = t.localPosition;
            return DOTween.Add(f => t.localPosition = start + (to - start) * f, duration, t.gameObject);
        }

        /// <summary>Moves x only, so a DOLocalMoveY can run beside it.</summary>
        public static Tweener DOLocalMoveX(this Transform t, float to, float duration)
        {
            float start = t.localPosition.x;
            return DOTween.Add(f => { Vector3 p = t.localPosition; p.x = start + (to - start) * f; t.localPosition = p; }, duration, t.gameObject);
        }

        public static Tweener DOLocalMoveY(this Transform t, float to, float duration)
        {
            float start = t.localPosition.y;
            return DOTween.Add(f => { Vector3 p = t.localPosition; p.y = start + (to - start) * f; t.localPosition = p; }, duration, t.gameObject);
        }

        public static Tweener DOScale(this Transform t, float to, float duration)
        {
            return DOScale(t, new Vector3(to, to, to), duration);
        }

        public static Tweener DOScale(this Transform t, Vector3 to, float duration)
        {
            Vector3 start = t.localScale;
            return DOTween.Add(f => t.localScale = start + (to - start) * f, duration, t.gameObject);
        }
    }
}
