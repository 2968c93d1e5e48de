// Stand-in for DOTween (tween library): the chained settings of a tween, set before it starts.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        /// <summary>Waits this many seconds before the tween reads its start value and runs.</summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        /// <summary>Plays the tween this many times (-1: forever).</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops < 0 ? -1 : (loops == 0 ? 1 : loops);
            t.loopType = loopType;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        /// <summary>useShortest360Route false makes a rotation tween turn through every degree to
        /// its end angles (RotateMode.FastBeyond360).</summary>
        public static Tweener SetOptions(this Core.TweenerCore<UnityEngine.Quaternion, UnityEngine.Vector3, Plugins.Options.QuaternionOptions> t, bool useShortest360Route = true)
        {
            t.plugOptions.rotateMode = useShortest360Route ? RotateMode.Fast : RotateMode.FastBeyond360;
            return t;
        }

        /// <summary>Called once the tween has set its final value (not when it is killed).</summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
