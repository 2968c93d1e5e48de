// Stand-in for DOTween (tween library): a tween's life on the engine's frame loop. It waits out
// its delay, reads its start value from the target when it first runs, sets the eased value each
// frame, plays its loops, and on completion sets the final value and calls OnComplete. A tween
// whose target object is destroyed is killed silently.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        const float Epsilon = 1e-5f;

        internal object target;
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;

        /// <summary>True until the tween completes or is killed.</summary>
        internal bool active = true;
        internal bool completed;
        bool started;
        float delayElapsed;
        float elapsed;

        internal Tween(object target, float duration)
        {
            this.target = target;
            this.duration = duration;
        }

        /// <summary>Reads the start value from the target.</summary>
        internal abstract void Startup();

        /// <summary>Sets the target to the value at this share (eased) of the way from start to end.</summary>
        internal abstract void Apply(float position);

        internal void Update(float deltaTime)
        {
            if (!active) return;
            if (TargetDestroyed())
            {
                active = false;
                return;
            }
            if (!started)
            {
                delayElapsed += deltaTime;
                if (delayElapsed < delay - Epsilon) return;
                deltaTime = Math.Max(0f, delayElapsed - delay);
                started = true;
                if (!Guard(Startup)) return;
            }
            elapsed += deltaTime;
            if (duration <= 0f || (loops > 0 && elapsed >= duration * loops - Epsilon))
            {
                Complete();
                return;
            }
            int loop = (int)(elapsed / duration);
            float share = (elapsed - loop * duration) / duration;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) share = 1f - share;
            float position = EaseCurves.Evaluate(ease, share);
            Guard(() => Apply(position));
        }

        /// <summary>Sets the value the last loop ends on (the start value after an even number of
        /// yoyo loops), ends the tween and calls OnComplete. Infinite loops never complete.</summary>
        internal void Complete()
        {
            if (!active || loops < 0) return;
            if (TargetDestroyed())
            {
                active = false;
                return;
            }
            if (!started)
            {
                started = true;
                if (!Guard(Startup)) return;
            }
            int lastLoop = Math.Max(loops, 1) - 1;
            float position = loopType == LoopType.Yoyo && lastLoop % 2 == 1 ? 0f : 1f;
            if (!Guard(() => Apply(position))) return;
            active = false;
            completed = true;
            if (onComplete == null) return;
            try
            {
                onComplete();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        bool TargetDestroyed()
        {
            return target is UnityEngine.Object o && o == null;
        }

        /// <summary>Runs a getter/setter step; an error in it kills the tween (DOTween's safe mode).</summary>
        bool Guard(Action step)
        {
            try
            {
                step();
                return true;
            }
            catch (Exception e)
            {
                active = false;
                Debug.LogWarning("DOTween: a tween was killed after an error in its getter or setter: " + e.Message);
                return false;
            }
        }
    }

    /// <summary>A tween that drives one value from its start to an end value.</summary>
    public abstract class Tweener : Tween
    {
        internal Tweener(object target, float duration) : base(target, duration)
        {
        }
    }
}
