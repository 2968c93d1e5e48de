// Stand-in for DOTween (tween library): the tween shortcuts on UI objects (CanvasGroup alpha,
// Image/Text color alpha, RectTransform anchored position).
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class UIShortcutExtensions
    {
        public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return ShortcutExtensions.FloatTween(target, () => target.alpha, x => target.alpha = x, endValue, duration);
        }

        /// <summary>Fades the alpha of an Image's or Text's color; the other channels stay as they are.</summary>
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Graphic target, float endValue, float duration)
        {
            return ShortcutExtensions.AlphaTween(target, () => target.color, x => target.color = x, endValue, duration);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.Add(new TweenerCore<Vector2, Vector2, VectorOptions>(target, () => target.anchoredPosition, x => target.anchoredPosition = x, endValue, duration,
                v => v,
                (current, start, end, p) => start + (end - start) * p));
        }

        /// <summary>Tweens the x of the anchored position; y keeps its current value.</summary>
        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            return DOTween.Add(new TweenerCore<Vector2, Vector2, VectorOptions>(target, () => target.anchoredPosition, x => target.anchoredPosition = x, new Vector2(endValue, 0f), duration,
                v => v,
                (current, start, end, p) =>
                {
                    current.x = start.x + (end.x - start.x) * p;
                    return current;
                }));
        }
    }
}
