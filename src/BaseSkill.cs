/*
 * Base for skill components: StartSkill stores the owner and builds targetMask; the other virtual
 * hooks do nothing, or return false, unless a subclass overrides them.
 */
using UnityEngine;

public class BaseSkill : MonoBehaviour
{
    public bool IsSuperSkill;
    protected BaseCharacter owner;

    public LayerMask targetMask;

    public virtual void SetHitData(HitDataIndexName hit, float multi)
    {

    }
    public virtual void StartSkill(BaseCharacter owner_)
    {
        owner = owner_;
        // The mask is the skill's own layer plus the owner's opMask.
        targetMask = 1 << gameObject.layer;
        targetMask = targetMask | owner.opMask;
    }
    public BaseCharacter GetOwner()
    {
        return owner;
    }
    public virtual void OwnerPushSpeed(float speed)
    {

    }
    public virtual void OppenentPushSpeed(float speed)
    {

    }
    public virtual bool CanHitOppenent()
    {
        return false;
    }

    public virtual void GetDestroy()
    {

    }


}
