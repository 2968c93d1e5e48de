// Stand-in for Spine.Unity.SkeletonGraphic (Spine runtime for Unity): a skeleton drawn in the UI
// (nothing is drawn here; see SkeletonComponent in SpineUpdater.cs).
namespace Spine.Unity
{
    public class SkeletonGraphic : SkeletonComponent
    {
        /// <summary>The animation started on track 0 when the skeleton is built (none when empty).</summary>
        public string startingAnimation;

        /// <summary>Whether the starting animation loops.</summary>
        public bool startingLoop;

        protected override string StartingAnimation => startingAnimation;

        protected override bool StartingLoop => startingLoop;

        public AnimationState AnimationState => CurrentState;

        public Skeleton Skeleton => CurrentSkeleton;
    }
}
