// Stand-in for Spine.Unity.SkeletonGraphic (Spine runtime for Unity): a skeleton drawn in the UI
// (nothing is drawn here) that plays animations from its skeletonDataAsset (the default data when
// none is set). It builds its skeleton and animation state on Awake or first use, plays the
// starting animation named in its serialized fields, and advances on the engine's frame loop by
// Time.deltaTime * timeScale * AnimationState.TimeScale while enabled on an active object.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonGraphic : MonoBehaviour, IAnimatedSkeleton
    {
        public SkeletonDataAsset skeletonDataAsset;

        /// <summary>The animation started on track 0 when the skeleton is built (none when empty).</summary>
        public string startingAnimation;

        /// <summary>Whether the starting animation loops.</summary>
        public bool startingLoop;

        public float timeScale = 1f;

        Skeleton skeleton_;
        AnimationState state_;

        /// <summary>The animation state; null (with an error logged) when there is no skeleton data.</summary>
        public AnimationState AnimationState
        {
            get
            {
                Initialize();
                return state_;
            }
        }

        public Skeleton Skeleton
        {
            get
            {
                Initialize();
                return skeleton_;
            }
        }

        bool IAnimatedSkeleton.IsLive => this != null && isActiveAndEnabled;

        void IAnimatedSkeleton.Advance(float deltaTime)
        {
            AnimationState current = AnimationState;
            if (current != null) current.Update(deltaTime * timeScale);
        }

        void Initialize()
        {
            if (state_ != null) return;
            SkeletonDataAsset asset = SkeletonDataAsset.Resolve(skeletonDataAsset);
            if (asset == null) return;
            SkeletonData data = asset.GetSkeletonData();
            skeleton_ = new Skeleton(data);
            state_ = new AnimationState(data);
            if (!string.IsNullOrEmpty(startingAnimation)) state_.SetAnimation(0, startingAnimation, startingLoop);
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
}
