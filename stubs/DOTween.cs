// Stand-in for DOTween (DG.Tweening): tweens that move a float from its value at the start to the end value
// over the duration, each frame, with the ease; on game time unless SetUpdate(true).
// Written from what the game's scripts call; not DOTween's code.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, OutQuad, OutSine }

    public class Tweener
    {
        internal Action<float> setter;
        internal float from, to, duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled;
        internal Transform target;

        public Tweener SetEase(Ease e)
        {
            ease = e;
            return this;
        }

        // true: runs on unscaled time, so also while the game is paused.
        public Tweener SetUpdate(bool isIndependentUpdate)
        {
            unscaled = isIndependentUpdate;
            return this;
        }

        // Returns false once finished or once its target is destroyed.
        internal bool Advance(float scaled, float unscaledDelta)
        {
            if (target is not null && target == null) return false;
            elapsed += unscaled ? unscaledDelta : scaled;
            float t = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
            float k = ease switch
            {
                Ease.Linear => t,
                Ease.OutSine => MathF.Sin(t * MathF.PI / 2),
                _ => 1 - (1 - t) * (1 - t),
            };
            setter(from + (to - from) * k);
            return t < 1;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tweener> tweens = new List<Tweener>();

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration) => Add(getter, setter, endValue, duration, null);

        internal static Tweener Add(Func<float> getter, Action<float> setter, float endValue, float duration, Transform target)
        {
            var t = new Tweener { setter = setter, from = getter(), to = endValue, duration = duration, target = target };
            tweens.Add(t);
            return t;
        }

        internal static void Update(float scaled, float unscaled) => tweens.RemoveAll(t => !t.Advance(scaled, unscaled));
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMoveX(this Transform t, float endValue, float duration) =>
            DOTween.Add(() => t.position.x, v => t.position = new Vector3(v, t.position.y, t.position.z), endValue, duration, t);

        public static Tweener DOMoveY(this Transform t, float endValue, float duration) =>
            DOTween.Add(() => t.position.y, v => t.position = new Vector3(t.position.x, v, t.position.z), endValue, duration, t);

        public static Tweener DOScaleX(this Transform t, float endValue, float duration) =>
            DOTween.Add(() => t.localScale.x, v => t.localScale = new Vector3(v, t.localScale.y, t.localScale.z), endValue, duration, t);

        public static Tweener DOScaleY(this Transform t, float endValue, float duration) =>
            DOTween.Add(() => t.localScale.y, v => t.localScale = new Vector3(t.localScale.x, v, t.localScale.z), endValue, duration, t);
    }
}
