// Part of the Spine runtime stand-in (Spine runtime for Unity): the skeleton components' common
// part, and their stepping on the engine's frame loop. A component builds its skeleton and
// animation state on Awake or first use from its skeletonDataAsset (the default data when none is
// set), plays its starting animation, and advances by Time.deltaTime * timeScale *
// AnimationState.TimeScale while enabled on an active object. The updater hooks once into
// EngineLoop.AnimationUpdate (raised each frame after the tweens); an exception from a handler is
// logged and the loop goes on.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity
{
    public abstract class SkeletonComponent : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;

        public float timeScale = 1f;

        Skeleton skeleton_;
        AnimationState state_;

        /// <summary>The animation started on track 0 when the skeleton is built (none when empty).</summary>
        protected abstract string StartingAnimation { get; }

        protected abstract bool StartingLoop { get; }

        /// <summary>The animation state; null when there is no skeleton data.</summary>
        internal AnimationState CurrentState
        {
            get
            {
                Initialize();
                return state_;
            }
        }

        internal Skeleton CurrentSkeleton
        {
            get
            {
                Initialize();
                return skeleton_;
            }
        }

        internal void Advance(float deltaTime)
        {
            AnimationState current = CurrentState;
            if (current != null) current.Update(deltaTime * timeScale);
        }

        void Initialize()
        {
            if (state_ != null) return;
            SkeletonDataAsset asset = SkeletonDataAsset.Resolve(skeletonDataAsset);
            if (asset == null) return;
            SkeletonData data = asset.GetSkeletonData();
            skeleton_ = new Skeleton();
            state_ = new AnimationState(data);
            if (!string.IsNullOrEmpty(StartingAnimation)) state_.SetAnimation(0, StartingAnimation, StartingLoop);
        }

        void Awake()
        {
            Initialize();
        }

        void OnEnable()
        {
            SpineUpdater.Add(this);
        }

        void OnDisable()
        {
            SpineUpdater.Remove(this);
        }
    }

    internal static class SpineUpdater
    {
        static readonly List<SkeletonComponent> active = new List<SkeletonComponent>();

        static SpineUpdater()
        {
            EngineLoop.AnimationUpdate += Update;
            EngineLoop.Resetting += active.Clear;
        }

        internal static void Add(SkeletonComponent skeleton)
        {
            if (!active.Contains(skeleton)) active.Add(skeleton);
        }

        internal static void Remove(SkeletonComponent skeleton)
        {
            active.Remove(skeleton);
        }

        static void Update()
        {
            float deltaTime = Time.deltaTime;
            foreach (SkeletonComponent skeleton in active.ToArray())
            {
                if (!active.Contains(skeleton) || skeleton == null || !skeleton.isActiveAndEnabled) continue;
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
