// Stand-in for DOTween (tween library): the ease functions, mapping the elapsed share of a loop
// (0..1) to the share of the way from start to end value.
using System;

namespace DG.Tweening
{
    internal static class EaseCurves
    {
        const float BackOvershoot = 1.70158f;

        internal static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            float u = 1f - t;
            switch (ease)
            {
                case Ease.OutSine:
                    return (float)Math.Sin(t * Math.PI / 2.0);
                case Ease.OutQuad:
                    return 1f - u * u;
                case Ease.OutCubic:
                    return 1f - u * u * u;
                case Ease.OutQuart:
                    return 1f - u * u * u * u;
                case Ease.OutQuint:
                    return 1f - u * u * u * u * u;
                case Ease.OutExpo:
                    return 1f - (float)Math.Pow(2.0, -10.0 * t);
                case Ease.OutCirc:
                    return (float)Math.Sqrt(1.0 - u * u);
                case Ease.OutBack:
                    // Overshoots past the end value and settles back onto it.
                    return 1f + (BackOvershoot + 1f) * -u * u * u + BackOvershoot * u * u;
                default:
                    return t;
            }
        }
    }
}
