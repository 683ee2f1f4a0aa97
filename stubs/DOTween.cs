// Stand-in for DOTween's shortcuts: each tween moves its value from where it is to the target over
// its duration, frame by frame in the engine's loop; DOKill stops the tweens of a target.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        internal class Tween { public UnityEngine.Object target; public float duration, elapsed; public Action<float> apply; }
        internal static List<Tween> tweens = new List<Tween>();

        static void To(UnityEngine.Object target, float duration, Action<float> apply)
        {
            var tween = new Tween { target = target, duration = duration, apply = apply };
            tweens.Add(tween);
            if (duration <= 0) Advance(tween, 0);
        }

        internal static void Update()
        {
            foreach (Tween tween in tweens.ToList()) Advance(tween, Time.deltaTime);
        }

        static void Advance(Tween tween, float delta)
        {
            if (!tween.target) { tweens.Remove(tween); return; }
            tween.elapsed += delta;
            // Progress is linear here, whereas DOTween eases with OutQuad by default, so values in
            // between differ even though the end values match.
            float t = tween.duration <= 0 ? 1 : Math.Min(1, tween.elapsed / tween.duration);
            tween.apply(t);
            if (t >= 1) tweens.Remove(tween);
        }

        static float Lerp(float a, float b, float t) => a + (b - a) * t;
        static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;

        public static void DOColor(this Image target, Color endValue, float duration)
        {
            Color from = target.color;
            To(target, duration, t => target.color = new Color(Lerp(from.r, endValue.r, t), Lerp(from.g, endValue.g, t), Lerp(from.b, endValue.b, t), Lerp(from.a, endValue.a, t)));
        }

        public static void DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localScale;
            To(target, duration, t => target.localScale = Lerp(from, endValue, t));
        }

        public static void DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static void DOMoveX(this Transform target, float endValue, float duration)
        {
            float from = target.position.x;
            To(target, duration, t => target.position = new Vector3(Lerp(from, endValue, t), target.position.y, target.position.z));
        }

        public static void DOMoveY(this Transform target, float endValue, float duration)
        {
            float from = target.position.y;
            To(target, duration, t => target.position = new Vector3(target.position.x, Lerp(from, endValue, t), target.position.z));
        }

        /// <summary>
        /// The complete argument is ignored, so tweens stop where they stand, whereas DOTween with
        /// complete true first moves them to their end values.
        /// </summary>
        public static void DOKill(this Component target, bool complete = false) => tweens.RemoveAll(tween => tween.target == target);
    }
}
