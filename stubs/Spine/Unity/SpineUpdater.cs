// Part of the Spine runtime stand-in (Spine runtime for Unity): steps the skeleton components on
// the engine's frame loop. It hooks once into EngineLoop.AnimationUpdate (raised each frame after
// the tweens) and advances every enabled component on an active object by Time.deltaTime, as
// their Update does in Unity; an exception from a handler is logged and the loop goes on.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity
{
    internal interface IAnimatedSkeleton
    {
        bool IsLive { get; }

        void Advance(float deltaTime);
    }

    internal static class SpineUpdater
    {
        static readonly List<IAnimatedSkeleton> active = new List<IAnimatedSkeleton>();

        static SpineUpdater()
        {
            EngineLoop.AnimationUpdate += Update;
            EngineLoop.Resetting += active.Clear;
        }

        internal static void Add(IAnimatedSkeleton skeleton)
        {
            if (!active.Contains(skeleton)) active.Add(skeleton);
        }

        internal static void Remove(IAnimatedSkeleton skeleton)
        {
            active.Remove(skeleton);
        }

        static void Update()
        {
            float deltaTime = Time.deltaTime;
            foreach (IAnimatedSkeleton skeleton in active.ToArray())
            {
                if (!active.Contains(skeleton) || !skeleton.IsLive) continue;
                try
                {
                    skeleton.Advance(deltaTime);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
