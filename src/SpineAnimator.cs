/*
 * Drives a character's Spine skeleton animation and turns its "Hit" events into attack frames.
 * Awake caches the owner BaseCharacter, the child SkeletonAnimation and the deep child
 * ATK_COLLIDER, and Start subscribes to the animation state's Event, Start and Complete callbacks.
 * The public Play stores an animation index, which the Hit handler later maps to a hit data index
 * before enabling the attack collider. The collider is turned off whenever an animation starts or
 * completes, so it is active from a Hit event until the end of that animation or the start of the
 * next.
 */
using UnityEngine;
using Spine.Unity;
using RalraLia;

public class SpineAnimator : MonoBehaviour {

    private SkeletonAnimation mSkeAnim;
    private GameObject mTargetColider;
    private BaseCharacter owner;
    private AnimationIndex.eAnimationIndex animaIndex = AnimationIndex.eAnimationIndex.IDLE;
    private void Awake()
    {
        owner = GetComponent<BaseCharacter>();

        mSkeAnim = GetComponentInChildren<SkeletonAnimation>();

        mTargetColider = transform.FindDeepChild("ATK_COLLIDER").gameObject;
    }
    // Use this for initialization
    void Start ()
    {
        mSkeAnim.state.Event += OnHandleEvent;
        mSkeAnim.state.Start += OnStart;
        mSkeAnim.state.Complete += OnComplete;
    }

    void Play(string _name)
    {
        // Asking for the animation that is already playing does nothing, so it is not restarted.
        if (mSkeAnim.AnimationName == _name)
            return;

        // Only the idle animation loops; every other animation plays once on track 0.
        mSkeAnim.state.SetAnimation(0, _name, _name == AnimationIndex.FindAnimationName(AnimationIndex.eAnimationIndex.IDLE));
    }

    #region CallBack
    void OnComplete(Spine.TrackEntry entry)
    {
        mTargetColider.SetActive(false);
    }

    /// <summary>
    /// 修改外观
    /// </summary>
    public void ChangeSkin(string _name)
    {
        mSkeAnim.skeleton.SetSkin(_name);
        // Resetting slots to the setup pose makes the new skin's attachments show at once.
        mSkeAnim.skeleton.SetSlotsToSetupPose();
    }

    void OnHandleEvent(Spine.TrackEntry entry, Spine.Event e)
    {
        if (e.Data.Name == "Hit")
        {
            // Each animation maps to the following hit index, so ATK_COMBO_0 sets ATK_COMBO_1, and
            // all four teleport attacks share DASH_ATK; an unmapped index logs an error, and the
            // collider is still enabled below.
            switch (animaIndex)
            {
                case AnimationIndex.eAnimationIndex.ATK_COMBO_0: owner.SetHitDataIndex((HitDataIndexName.ATK_COMBO_1)); break;
                case AnimationIndex.eAnimationIndex.ATK_COMBO_1: owner.SetHitDataIndex((HitDataIndexName.ATK_COMBO_2)); break;
                case AnimationIndex.eAnimationIndex.ATK_COMBO_2: owner.SetHitDataIndex((HitDataIndexName.ATK_COMBO_3)); break;
                case AnimationIndex.eAnimationIndex.ATK_COMBO_3: owner.SetHitDataIndex((HitDataIndexName.ATK_COMBO_4)); break;

                case AnimationIndex.eAnimationIndex.SUPER_ATK: owner.SetHitDataIndex((HitDataIndexName.SUPER_ATK_1)); break;
                case AnimationIndex.eAnimationIndex.SUPER_ATK_DASH: owner.SetHitDataIndex((HitDataIndexName.SUPER_ATK_PUSH)); break;


                case AnimationIndex.eAnimationIndex.TELEPORT_ATK_UP:
                case AnimationIndex.eAnimationIndex.TELEPORT_ATK_DOWN:
                case AnimationIndex.eAnimationIndex.TELEPORT_ATK_FORWARD:
                case AnimationIndex.eAnimationIndex.TELEPORT_ATK_BACK: owner.SetHitDataIndex(HitDataIndexName.DASH_ATK); break;

                case AnimationIndex.eAnimationIndex.COUNTER_PREPARE: owner.SetHitDataIndex((HitDataIndexName.COUNTER_ATK)); break;

                default: Debug.LogError(animaIndex.ToString()); break;
            }
            mTargetColider.SetActive(true);
        }
    }

    void OnStart(Spine.TrackEntry entry)
    {
        mTargetColider.SetActive(false);
    }

    #endregion

    #region PublicMethod
    public void Play(AnimationIndex.eAnimationIndex index, string customAniName = "")
    {
        // The index is stored before playing so that a later Hit event maps this animation; a null
        // or empty custom name falls back to the name looked up for the index.
        animaIndex = index;

        Play(string.IsNullOrEmpty(customAniName) ? AnimationIndex.FindAnimationName(animaIndex) : customAniName);
    }
    #endregion
}
