// Stand-in for Spine.Unity.SkeletonAnimation (Spine runtime for Unity): a skeleton in the scene
// that plays animations from its skeletonDataAsset (the default data when none is set). It builds
// its skeleton and animation state on Awake or first use, plays the starting animation named in
// its serialized fields, and advances on the engine's frame loop by
// Time.deltaTime * timeScale * state.TimeScale while enabled on an active object.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour, IAnimatedSkeleton
    {
        public SkeletonDataAsset skeletonDataAsset;

        /// <summary>The animation started on track 0 when the skeleton is built (none when empty).</summary>
        [SerializeField]
        string _animationName = null;

        /// <summary>Whether the starting animation loops.</summary>
        public bool loop;

        public float timeScale = 1f;

        Skeleton skeleton_;
        AnimationState state_;

        /// <summary>The animation state; null (with an error logged) when there is no skeleton data.</summary>
        public AnimationState state
        {
            get
            {
                Initialize();
                return state_;
            }
        }

        public Skeleton skeleton
        {
            get
            {
                Initialize();
                return skeleton_;
            }
        }

        /// <summary>The name of the animation on track 0 (a finished one that holds its last frame
        /// included), or null when none plays.</summary>
        public string AnimationName
        {
            get
            {
                TrackEntry entry = state?.GetCurrent(0);
                return entry?.Animation.Name;
            }
        }

        bool IAnimatedSkeleton.IsLive => this != null && isActiveAndEnabled;

        void IAnimatedSkeleton.Advance(float deltaTime)
        {
            AnimationState current = state;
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
            if (!string.IsNullOrEmpty(_animationName)) state_.SetAnimation(0, _animationName, loop);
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
