/*
 * Drives a beam attack that stretches forward from a start point each frame. Its length grows at
 * the owner's speed minus any push from a clashing beam. StartSkill caches sprite sizes and resets
 * state, and then InitBeam lays out the shortest beam. Update first runs ChacheMidPoint to resize
 * the end point, collider and middle sprite, and then runs CheckColliding, which box-casts over
 * the beam. Ki blasts in the box are destroyed, another beam starts a clash in which one beam
 * pushes the other, and hitboxes take repeated damage until a finishing hit sets destroy_ and
 * stops Update.
 */
using System;
using UnityEngine;
using Spine.Unity;

using PathologicalGames;

public class Kameha : BaseSkill
{
    /// <summary>
    /// Units per second the beam grows; copied into _ownerMoveSpeed on each StartSkill.
    /// </summary>
    public float moveSpeed = 1;
    Transform mTransform;
    /// <summary>
    /// Sign of localScale.x at start (+1 or -1), which reverses the beam direction when the object
    /// is flipped.
    /// </summary>
    float spawnScale = 1;
    Vector2 vecScale = new Vector2(1f, 1);
    Vector2 textureOffset = new Vector2(0f, 0);

    public Transform startPoint;
    public Transform midPoint;
    public Transform endPoint;
    public float height;

    /// <summary>
    /// These three are sprite rect widths in pixels divided by 4, read on the first StartSkill.
    /// </summary>
    float initMidPointSize;
    float initEndPointSize;
    float initStartPointSize;

    BoxCollider2D targetBox;

    /// <summary>
    /// Current beam length in local units; it starts at the start size plus the end size.
    /// </summary>
    private float _distance;
    private float _ownerMoveSpeed;
    private float _oppenentMoveSpeed;

    private SpriteRenderer _midPointSprite;

    private SpawnPool _pool;

    private HitData _hitdata;

    private HitData _hitdata1;

    private float cacheTime;
    /// <summary>
    /// hitCounter and cacheTime limit regular hits to five, each at least 0.15 s after the last.
    /// </summary>
    private int hitCounter;
    /// <summary>
    /// _hitOppenent marks the first beam contact, and _effectOppenent marks that the clash took
    /// effect, so the reach test runs only once per cast.
    /// </summary>
    private bool _hitOppenent;
    private bool _effectOppenent;
    /// <summary>
    /// Set by the finishing hit; once it is true, Update does no growth or collision.
    /// </summary>
    private bool destroy_;

    void Start()
    {
        mTransform = transform;
    }

    void Update()
    {
        if (destroy_)
        {
            return;
        }
        ChacheMidPoint();
        CheckColliding();
    }

    void OnSpawned(SpawnPool pool)
    {
        _pool = pool;
    }

    public override void StartSkill(BaseCharacter _owner)
    {

        base.StartSkill(_owner);

        _hitdata1 = owner.GetHitData(HitDataIndexName.ULTIMATE_MOVE_0);
        _hitdata = owner.GetHitData(HitDataIndexName.ULTIMATE_MOVE_1);
        // targetBox is null only on the first use of a pooled instance, so the component lookups
        // and size reads run once.
        if (targetBox == null)
        {
            _midPointSprite = midPoint.GetComponent<SpriteRenderer>();
            // Example: a start sprite 400 pixels wide gives initStartPointSize 100.
            initStartPointSize = startPoint.GetComponent<SpriteRenderer>().sprite.rect.size.x / 4;
            initMidPointSize = midPoint.GetComponent<SpriteRenderer>().sprite.rect.size.x / 4;
            initEndPointSize = endPoint.GetComponent<SpriteRenderer>().sprite.rect.size.x / 4;
            targetBox = GetComponent<BoxCollider2D>();
        }
        // Push speeds from earlier casts are discarded, so each cast starts again from moveSpeed.
        _ownerMoveSpeed = this.moveSpeed;
        _oppenentMoveSpeed = 0;

        hitCounter = 0;
        cacheTime = 0;
        destroy_ = false;
        _effectOppenent = false;
        _hitOppenent = false;
        InitBeam();
    }

    public override void OwnerPushSpeed(float speed)
    {
        // Adds rather than sets, so repeated calls accumulate until the next StartSkill.
        _ownerMoveSpeed += speed;
    }

    public override void OppenentPushSpeed(float speed)
    {
        // Replaces the push value, which ChacheMidPoint clears every frame, so a clashing beam
        // must call this every frame to keep pushing.
        _oppenentMoveSpeed = speed;
    }

    public override bool CanHitOppenent()
    {

        // Casts a box 2000 units long centred 1000 units ahead of the start point, so it covers
        // the line in front whatever the current beam length.
        Vector3 dir = startPoint.right * spawnScale;
        Vector3 sPoint = startPoint.position;
        Vector3 ePoint = sPoint + dir * 1000;
        Vector2 targetv = new Vector2(2000, height);

        RaycastHit2D[] hits = Physics2D.BoxCastAll(ePoint, targetv, startPoint.eulerAngles.z, Vector2.zero, 0, targetMask);
        int length = hits.Length;
        if (length > 0)
        {
            for (int i = 0; i < length; i++)
            {
                // Returns true on the first hitbox that is not this beam, a blast or another beam.
                if (hits[i].transform.Equals(mTransform)) continue;

                if (hits[i].collider.CompareTag("KI_BLAST")) continue;

                if (hits[i].collider.CompareTag("KI_BEAM")) continue;

                HitboxArea hitbox = hits[i].collider.GetComponent<HitboxArea>();
                if (hitbox != null)
                {
                    return true;
                }
            }
        }
        return false;
    }

    void OnDrawGizmos()
    {
        // Draws in red the same rotated box that CheckColliding casts, centred between the start
        // and end points.
        Vector2 targetDir = (startPoint.position + endPoint.position) / 2;
        float targetDistance = Vector3.Distance(startPoint.position, endPoint.position);
        Vector2 targetv = new Vector2(targetDistance, height);
        Gizmos.color = Color.red;
        Gizmos.matrix = Matrix4x4.TRS(targetDir, startPoint.rotation, Vector3.one);
        Gizmos.DrawWireCube(Vector2.zero, targetv);
    }
    private void CheckColliding()
    {
        Vector3 targetDir = (startPoint.position + endPoint.position) / 2;
        float targetDistance = Vector3.Distance(startPoint.position, endPoint.position);
        Vector2 targetv = new Vector2(targetDistance, height);

        // A cast with zero distance and Vector2.zero as direction works as an overlap test of the
        // box where it stands.
        RaycastHit2D[] hits = Physics2D.BoxCastAll(targetDir, targetv, startPoint.eulerAngles.z, Vector2.zero, 0, targetMask);

        int length = hits.Length;
        if (length > 0)
        {
            for (int i = 0; i < length; i++)
            {
                if (hits[i].transform.Equals(mTransform)) continue;

                if (hits[i].collider.CompareTag("KI_BLAST"))
                {
                    hits[i].collider.GetComponent<BaseSkill>().GetDestroy();
                    continue;
                }
                if (hits[i].collider.CompareTag("KI_BEAM"))
                {
                    BaseSkill skill = hits[i].collider.GetComponent<BaseSkill>();
                    PowerOrb orb = skill as PowerOrb;
                    // PowerOrb beams take no part in the clash, but they still reach the hitbox
                    // check below.
                    if (skill != null && orb == null)
                    {
                        // After the first contact, pushing goes on only if the clash took effect.
                        if (_hitOppenent)
                        {
                            if (_effectOppenent)
                            {
                                skill.OppenentPushSpeed(_ownerMoveSpeed);
                                break;
                            }
                        }
                        else
                        {
                            _hitOppenent = true;
                            // The clash takes effect only when both beams have an opponent hitbox
                            // ahead, and the break ends this frame's hit processing.
                            if (skill.CanHitOppenent() && CanHitOppenent())
                            {
                                _effectOppenent = true;
                                skill.OppenentPushSpeed(_ownerMoveSpeed);
                                SuperSkillReloadParam param = new SuperSkillReloadParam(false, true, false);
                                owner.currentState.ReloadState(param);
                                break;
                            }
                        }
                    }
                }
                HitboxArea hitbox = hits[i].collider.GetComponent<HitboxArea>();
                if (hitbox != null)
                {
                    // Example: with hitCounter 0 through 4, each contact more than 0.15 s after
                    // the last adds one regular hit, five in all; the next contact, at hitCounter
                    // 5, lands the finishing hit with no time gate.
                    if ((hitCounter) < 5)
                    {
                        if ((Time.time - cacheTime) > 0.15f)
                        {
                            hitCounter++;
                            cacheTime = Time.time;
                            hitbox.parent.OnGetHit(_hitdata, hits[i].point);
                            Transform fxhit = owner.effectSpam.SpawnPrefab(_hitdata.hitFx);
                            fxhit.position = hits[i].point;
                        }
                    }
                    else if ((hitCounter) == 5)
                    {
                        // Only the finishing hit uses _hitdata1, and setting destroy_ keeps it
                        // from landing again.
                        destroy_ = true;
                        hitbox.parent.OnGetHit(_hitdata1, hits[i].point);
                        Transform fxhit = owner.effectSpam.SpawnPrefab(_hitdata1.hitFx);
                        fxhit.position = hits[i].point;
                        SuperSkillReloadParam param = new SuperSkillReloadParam(true, false, false);
                        owner.currentState.ReloadState(param);
                    }
                }
            }
        }

    }

    void ChacheMidPoint()
    {
        // dir points along the start point's right axis, reversed by spawnScale.
        Vector3 dir = startPoint.right * spawnScale;

        // Beam length in local units, so the push speed is divided by the size of lossyScale.x. The
        // owner's speed minus the opponent's push sets the net growth; a negative net shrinks the beam.
        _distance += (_ownerMoveSpeed - _oppenentMoveSpeed) * Time.deltaTime / Mathf.Abs(transform.lossyScale.x);

        Vector3 endP = endPoint.position;
        // The end point sits one local unit short of the full length, scaled to world units by the
        // absolute lossy scale.
        endP = startPoint.position + dir * (_distance - 1) * Mathf.Abs(transform.lossyScale.x);
        endPoint.position = endP;


        Vector2 size = targetBox.size;
        // The collider spans the full length, and an offset of half that length makes it reach
        // forward from the object's origin instead of being centred on it.
        size.x = _distance;
        targetBox.size = size;

        size.y = 0;
        size.x /= 2;
        targetBox.offset = size;

        Vector3 midPointSize = midPoint.localScale;
        // Example: with start and end sizes of 25, a middle size of 50 and a length of 150, the
        // middle scale x is (150 − 25 − 25) / 50 = 2.
        midPointSize.x = (_distance - initEndPointSize - initStartPointSize) / initMidPointSize;
        midPoint.localScale = midPointSize;

        vecScale.x = midPointSize.x;
        // Setting the texture scale to the sprite scale makes the texture repeat instead of
        // stretching.
        _midPointSprite.material.mainTextureScale = vecScale;
        textureOffset.x = Time.time * -5f;
        // A push set during this frame's CheckColliding is used in the next ChacheMidPoint and
        // then cleared here.
        _oppenentMoveSpeed = 0;
        // Once the beam is pushed back below the start and end sizes combined, ReloadState is
        // called.
        if (_distance < initStartPointSize + initEndPointSize)
        {
            SuperSkillReloadParam param = new SuperSkillReloadParam(true, true, true);
            owner.currentState.ReloadState(param);
        }
    }
    private void InitBeam()
    {
        spawnScale = transform.localScale.x > 0 ? 1 : -1;
        // At this starting length the middle scale formula in ChacheMidPoint gives zero, and the
        // collapse check fires only once the length drops below it.
        _distance = initEndPointSize + initStartPointSize;
        Vector3 endP = endPoint.position;
        endP = startPoint.position + startPoint.right * spawnScale * _distance * Mathf.Abs(transform.lossyScale.x);
        endPoint.position = endP;

        Vector2 size = targetBox.size;
        size.x = _distance;
        targetBox.size = size;

        size.y = 0;
        size.x /= 2;
        targetBox.offset = size;

        Vector3 midPointSize = midPoint.localScale;
        // The middle scale is reset to 1 here, and ChacheMidPoint sets the real value on the next
        // Update.
        midPointSize.x = 1;

        midPoint.localScale = midPointSize;
    }


}
