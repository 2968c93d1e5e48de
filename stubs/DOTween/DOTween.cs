// Stand-in for DOTween (tween library): the static entry point and the tween manager. It hooks
// once into the engine's frame loop (EngineLoop.TweenUpdate, raised each frame after coroutines),
// advances every live tween by Time.deltaTime, and drops all tweens when the loop is reset.
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            EngineLoop.TweenUpdate += Update;
            EngineLoop.Resetting += Clear;
        }

        /// <summary>Starts the tween manager. Recycling is not modelled; tweens always run in safe
        /// mode (an error in a getter or setter, or a destroyed target, kills the tween).</summary>
        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
        }

        /// <summary>Tweens a rotation through Euler angles from the getter's current angles to
        /// endValue: by the shortest route (RotateMode.Fast, the default), or through every turn
        /// to it once SetOptions(false) asks for RotateMode.FastBeyond360.</summary>
        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> To(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Vector3 endValue, float duration)
        {
            TweenerCore<Quaternion, Vector3, QuaternionOptions> tween = null;
            tween = new TweenerCore<Quaternion, Vector3, QuaternionOptions>(null, getter, setter, endValue, duration,
                q => q.eulerAngles,
                (current, start, end, p) => Quaternion.Euler(Vector3.LerpUnclamped(start, tween.plugOptions.rotateMode == RotateMode.Fast
                    ? start + new Vector3(Turn(start.x, end.x), Turn(start.y, end.y), Turn(start.z, end.z))
                    : end, p)));
            return Add(tween);
        }

        /// <summary>The shortest signed turn from one angle to another, within half a turn.</summary>
        static float Turn(float from, float to)
        {
            return ((to - from) % 360f + 540f) % 360f - 180f;
        }

        /// <summary>Kills the tweens bound to this target; with complete they first jump to their
        /// end and call OnComplete. Answers how many were killed.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active || t.target == null || !ReferenceEquals(t.target, targetOrId)) continue;
                if (complete) t.Complete();
                t.active = false;
                count++;
            }
            tweens.RemoveAll(t => !t.active);
            return count;
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            tweens.Add(tween);
            return tween;
        }

        static void Update()
        {
            float deltaTime = Time.deltaTime;
            // Tweens made during this pass (by a callback) first run on the next frame.
            foreach (Tween t in tweens.ToArray()) t.Update(deltaTime);
            tweens.RemoveAll(t => !t.active);
        }

        static void Clear()
        {
            foreach (Tween t in tweens) t.active = false;
            tweens.Clear();
        }
    }
}
