using UnityEngine;

/// <summary>
/// Computer light knockback: drops any AI task, is pushed away from the opponent with an
/// animation picked by the hit's direction, and returns to idle after the stun.
/// </summary>
public class NPCHitNormalState : BasicState
{
    private NpcControl _parent;
    /// <summary>
    /// Set by NpcControl before entry or reload; push, stun and animation come from it.
    /// </summary>
    public HitData hitData;
    private Vector2 hitDirection;
    private float _runStateTime;
    private float _hitSpeed;

    public NPCHitNormalState(NpcControl fighter)
    {
        _stateID = StateID.HitNormalStateID;
        _parent = fighter;
    }

    public override void EnterState()
    {
        // Drawn behind the opponent while hit; ExitState restores the NPC's order 1.
        _parent.ghostEffect.SetSprSortingOrder(0);
        _parent.ForceFacingEnemy();
        PlayHitAnimation();
        hitDirection = _parent.GetOpDirection() * -1f;
        _hitSpeed = hitData.pushForce;
        _runStateTime = 0f;
        // A pending delayed action of the AI must not pull the fighter out of the stun.
        _parent.aiControl.ForceStopTask();
    }

    public override void ReloadState(ReloadStateParam reloadData = null)
    {
        _parent.ForceFacingEnemy();
        PlayHitAnimation();
        hitDirection = _parent.GetOpDirection() * -1f;
        _hitSpeed = hitData.pushForce;
        _runStateTime = 0f;
    }

    public override void ExcuseState()
    {
        if (_runStateTime < hitData.moveTime)
        {
            _parent.moveHandler.move(hitDirection * _hitSpeed * Time.deltaTime);
            if (_hitSpeed > 0)
            {
                _hitSpeed = _hitSpeed - hitData.friction * _hitSpeed * Time.deltaTime;
            }
            else
            {
                _hitSpeed = 0;
            }
        }
        _runStateTime += Time.deltaTime;
    }

    public override void CheckNextState()
    {
        if (_parent.isDead)
        {
            _parent.ChangeState(_parent.deadState);
        }
        else if (_runStateTime > hitData.stunTime)
        {
            _parent.ChangeState(_parent.idleState);
        }
    }

    public override void ExitState()
    {
        _parent.ghostEffect.SetSprSortingOrder(1);
    }

    /// <summary>
    /// Any hitDirection other than Vertical or Horizol keeps the animation already playing.
    /// </summary>
    private void PlayHitAnimation()
    {
        if (hitData.hitDirection == HitDirection.Vertical)
        {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.HIT_NORMAL_0, string.Empty);
        }
        else if (hitData.hitDirection == HitDirection.Horizol)
        {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.HIT_NORMAL_1, string.Empty);
        }
    }
}
