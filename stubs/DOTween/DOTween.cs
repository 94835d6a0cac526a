// Stand-in for the DOTween library (DG.Tweening): DOFade on a Graphic, DOLocalMoveY and DOShakeRotation on a Transform,
// SetLoops and OnComplete. Tweens run on scaled time, move the value for real, call OnComplete at the end and stop when
// their target is destroyed.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal UnityEngine.Object target;
        internal float duration, elapsed;
        internal int loops = 1, loopsDone;
        internal Action<float> apply;
        internal TweenCallback onComplete;
    }

    public sealed class Tweener : Tween { }

    public static class TweenSettingsExtensions
    {
        /// <summary>-1 loops for ever.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class DOTween
    {
        static List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            Engine.LateTick += Update;
            Engine.OnReset += () => tweens.Clear();
        }

        internal static Tweener Add(UnityEngine.Object target, float duration, Action<float> apply)
        {
            Tweener t = new Tweener { target = target, duration = duration, apply = apply };
            tweens.Add(t);
            return t;
        }

        static void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.target == null) { tweens.Remove(t); continue; }
                t.elapsed += Time.deltaTime;
                // Progress is applied linearly in this stub, while DOTween applies its default
                // OutQuad ease.
                float p = t.duration <= 0 ? 1 : Mathf.Clamp01(t.elapsed / t.duration);
                t.apply(p);
                if (p < 1) continue;
                t.loopsDone++;
                if (t.loops < 0 || t.loopsDone < t.loops) { t.elapsed = 0; continue; }
                tweens.Remove(t);
                t.onComplete?.Invoke();
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            float start = target.color.a;
            return DOTween.Add(target, duration, p => { Color c = target.color; c.a = Mathf.Lerp(start, endValue, p); target.color = c; });
        }

        /// <summary>
        /// This stub ignores snapping, while DOTween rounds the value to whole numbers when
        /// snapping is true.
        /// </summary>
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float start = target.localPosition.y;
            return DOTween.Add(target, duration, p => { Vector3 v = target.localPosition; v.y = Mathf.Lerp(start, endValue, p); target.localPosition = v; });
        }

        /// <summary>
        /// This stub swings only around the local Z axis on a sine wave and ignores randomness,
        /// while DOTween shakes on randomized axes.
        /// </summary>
        public static Tweener DOShakeRotation(this Transform target, float duration, float strength = 90, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            Quaternion start = target.localRotation;
            return DOTween.Add(target, duration, p =>
            {
                float fade = fadeOut ? 1 - p : 1;
                float angle = p >= 1 ? 0 : Mathf.Sin(p * vibrato * Mathf.PI * 2) * strength * fade;
                target.localRotation = start * Quaternion.Euler(0, 0, angle);
            });
        }
    }
}
