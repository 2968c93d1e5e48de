// Stand-in for DOTween (tween library): the tween shortcuts on engine objects (Transform scale,
// AudioSource volume, SpriteRenderer alpha) and DOKill. Each tween is bound to the object it was
// called on, which DOTween.Kill and DOKill look up.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
        {
            return Vector3Tween(target, () => target.localScale, x => target.localScale = x, new Vector3(endValue, endValue, endValue), duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleX(this Transform target, float endValue, float duration)
        {
            return Vector3AxisTween(target, () => target.localScale, x => target.localScale = x, 0, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleY(this Transform target, float endValue, float duration)
        {
            return Vector3AxisTween(target, () => target.localScale, x => target.localScale = x, 1, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleZ(this Transform target, float endValue, float duration)
        {
            return Vector3AxisTween(target, () => target.localScale, x => target.localScale = x, 2, endValue, duration);
        }

        /// <summary>Fades the volume.</summary>
        public static TweenerCore<float, float, FloatOptions> DOFade(this AudioSource target, float endValue, float duration)
        {
            // The end volume is passed on as given in this stub, unlike DOTween, which clamps the
            // DOFade end value of an AudioSource to 0–1 before tweening; the setter still goes
            // through AudioSource.volume.
            return FloatTween(target, () => target.volume, x => target.volume = x, endValue, duration);
        }

        /// <summary>Fades the alpha of the color; the other channels stay as they are.</summary>
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return AlphaTween(target, () => target.color, x => target.color = x, endValue, duration);
        }

        /// <summary>Kills the tweens bound to this component (see DOTween.Kill).</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        internal static TweenerCore<float, float, FloatOptions> FloatTween(object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return DOTween.Add(new TweenerCore<float, float, FloatOptions>(target, getter, setter, endValue, duration,
                v => v,
                (current, start, end, p) => start + (end - start) * p));
        }

        internal static TweenerCore<Color, Color, ColorOptions> AlphaTween(object target, DOGetter<Color> getter, DOSetter<Color> setter, float endAlpha, float duration)
        {
            return DOTween.Add(new TweenerCore<Color, Color, ColorOptions>(target, getter, setter, new Color(0f, 0f, 0f, endAlpha), duration,
                c => c,
                (current, start, end, p) =>
                {
                    current.a = start.a + (end.a - start.a) * p;
                    return current;
                }));
        }

        internal static TweenerCore<Vector3, Vector3, VectorOptions> Vector3Tween(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return DOTween.Add(new TweenerCore<Vector3, Vector3, VectorOptions>(target, getter, setter, endValue, duration,
                v => v,
                (current, start, end, p) => Vector3.LerpUnclamped(start, end, p)));
        }

        /// <summary>Tweens one axis (0 x, 1 y, 2 z); the other axes keep their current values.</summary>
        static TweenerCore<Vector3, Vector3, VectorOptions> Vector3AxisTween(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, int axis, float endValue, float duration)
        {
            Vector3 end = Vector3.zero;
            end[axis] = endValue;
            return DOTween.Add(new TweenerCore<Vector3, Vector3, VectorOptions>(target, getter, setter, end, duration,
                v => v,
                (current, start, finish, p) =>
                {
                    current[axis] = start[axis] + (finish[axis] - start[axis]) * p;
                    return current;
                }));
        }
    }
}
