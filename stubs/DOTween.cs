// Stand-in for DOTween (DG.Tweening), which NuGet does not serve: a small working replacement that
// really tweens over the frames: DOScale, DOFade, DOValue, SetEase (Linear, OutCubic, OutBack), SetDelay.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// This stub has only three ease types; DOTween itself offers many more, such as InOutSine.
    /// </summary>
    public enum Ease { Linear, OutCubic, OutBack }

    public class Tweener
    {
        readonly UnityEngine.Object target;
        readonly Func<Action<float>> begin;   // reads the start value, gives the setter for progress 0..1
        readonly float created, duration;
        float delay;
        /// <summary>
        /// A tween without SetEase runs linearly in this stub, unlike DOTween, whose default ease
        /// is OutQuad.
        /// </summary>
        Ease ease = Ease.Linear;
        Action<float> apply;

        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            this.target = target; this.duration = duration; this.begin = begin;
            created = Time.time;
            if (duration <= 0f) begin()(1f);
            else DOTween.tweens.Add(this);
        }

        public Tweener SetEase(Ease e) { ease = e; return this; }
        public Tweener SetDelay(float d) { delay = d; return this; }

        // False once the tween is over.
        internal bool Update()
        {
            if (target == null) return false;
            float start = created + delay;
            if (Time.time < start) return true;
            if (apply == null) apply = begin();
            bool done = Time.time >= start + duration;
            float t = done ? 1f : (Time.time - start) / duration;
            apply(Eval(t));
            return !done;
        }

        float Eval(float t)
        {
            switch (ease)
            {
                case Ease.OutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
                case Ease.OutBack:
                    const float c1 = 1.70158f, c3 = c1 + 1f;
                    return 1f + c3 * (t - 1f) * (t - 1f) * (t - 1f) + c1 * (t - 1f) * (t - 1f);
                default: return t;
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tweener> tweens = new List<Tweener>();
        internal static void Update() => tweens.RemoveAll(t => !t.Update());
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            new Tweener(t, duration, () => { var from = t.localScale; return p => t.localScale = Vector3.Lerp(from, endValue, p); });

        public static Tweener DOFade(this Graphic g, float endValue, float duration) =>
            new Tweener(g, duration, () => { var c = g.color; return p => g.color = new Color(c.r, c.g, c.b, c.a + (endValue - c.a) * p); });

        public static Tweener DOValue(this Slider s, float endValue, float duration) =>
            new Tweener(s, duration, () => { var from = s.value; return p => s.value = from + (endValue - from) * p; });
    }
}
