// Stand-in for Spine.Unity.SkeletonAnimation (Spine runtime for Unity): a skeleton in the scene
// (see SkeletonComponent in SpineUpdater.cs); its starting animation is named in _animationName.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : SkeletonComponent
    {
        [SerializeField]
        string _animationName = null;

        /// <summary>Whether the starting animation loops.</summary>
        public bool loop;

        protected override string StartingAnimation => _animationName;

        protected override bool StartingLoop => loop;

        public AnimationState state => CurrentState;

        public Skeleton skeleton => CurrentSkeleton;

        /// <summary>The name of the animation on track 0 (a finished one that holds its last frame
        /// included), or null when none plays.</summary>
        public string AnimationName => state?.GetCurrent(0)?.Animation.Name;
    }
}
