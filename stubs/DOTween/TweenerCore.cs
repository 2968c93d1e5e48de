// Stand-in for DOTween (tween library): the typed tweener. T1 is the type the getter and setter
// carry, T2 the type the start and end values are held in (a quaternion tweens through Euler
// angles), TPlugOptions tags how the value is interpolated.
using System;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        readonly DOGetter<T1> getter;
        readonly DOSetter<T1> setter;
        readonly Func<T1, T2> toStartValue;
        readonly Func<T1, T2, T2, float, T1> blend;
        readonly T2 endValue;
        T2 startValue;

        public TPlugOptions plugOptions;

        /// <summary>blend(current, start, end, position) gives the value to set; it takes the
        /// current value so that a tween of one channel or axis leaves the others as they are.</summary>
        internal TweenerCore(object target, DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration,
            Func<T1, T2> toStartValue, Func<T1, T2, T2, float, T1> blend) : base(target, duration)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.toStartValue = toStartValue;
            this.blend = blend;
        }

        internal override void Startup()
        {
            startValue = toStartValue(getter());
        }

        internal override void Apply(float position)
        {
            setter(blend(getter(), startValue, endValue, position));
        }
    }
}
