// Stand-in for DOTween (tween library): the option types that tag a TweenerCore by the kind of
// value it interpolates.
namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions
    {
    }

    public struct VectorOptions
    {
    }

    public struct ColorOptions
    {
    }

    public struct QuaternionOptions
    {
        public RotateMode rotateMode;
    }
}
