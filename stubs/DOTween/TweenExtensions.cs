// Stand-in for DOTween (tween library): waiting on a tween from a coroutine. The wait is a
// CustomYieldInstruction (the engine stand-in's coroutines poll it each frame) rather than
// DOTween's YieldInstruction; `yield return tween.WaitForCompletion()` reads the same.
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenExtensions
    {
        /// <summary>Holds a coroutine until the tween completes or is killed.</summary>
        public static CustomYieldInstruction WaitForCompletion(this Tween t)
        {
            return new TweenWait(t);
        }

        sealed class TweenWait : CustomYieldInstruction
        {
            readonly Tween tween;

            public TweenWait(Tween tween) { this.tween = tween; }

            public override bool keepWaiting => tween.active;
        }
    }
}
