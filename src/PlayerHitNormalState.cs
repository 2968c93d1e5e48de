/*
 * Applies a light hit. The fighter faces the enemy, plays a hit animation chosen by
 * hitData.hitDirection and is pushed away from the opponent for moveTime, then goes to idle after
 * stunTime or to the dead state. hitData is public and must be set before EnterState or
 * ReloadState reads it. ReloadState repeats the setup, so a new hit restarts both the push and the
 * stun.
 */
using UnityEngine;

public class PlayerHitNormalState : BasicState
{
    PlayerControl _parent;
    public HitData hitData;
    public Vector2 hitDirection;
    float _runStateTime;
    float _hitSpeed;
    public PlayerHitNormalState(PlayerControl fighter)
    {
        _stateID = StateID.HitNormalStateID;
        _parent = fighter;
    }

    public override void ExcuseState()
    {
        if (_runStateTime < hitData.moveTime)
        {
            _parent.moveHandler.move(hitDirection * _hitSpeed * Time.deltaTime);
            if (_hitSpeed > 0)
            {
                // This is the same proportional slowdown as the hard hit; pushForce 400 and
                // friction 5 at 0.02 s per frame give 360.
                _hitSpeed = _hitSpeed - hitData.friction * _hitSpeed * Time.deltaTime;
            }
            else
            {
                _hitSpeed = 0;
            }
        }
        _runStateTime += Time.deltaTime;
    }

    public override void ReloadState(ReloadStateParam reloadData = null)
    {
        _parent.ForceFacingEnemy();
        // Vertical plays HIT_NORMAL_0 and Horizol plays HIT_NORMAL_1; any other value leaves the
        // current animation playing.
        if (hitData.hitDirection == HitDirection.Vertical)
        {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.HIT_NORMAL_0, string.Empty);
        }
        else if (hitData.hitDirection == HitDirection.Horizol)
        {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.HIT_NORMAL_1, string.Empty);
        }
        hitDirection = _parent.GetOpDirection() * -1f;
        _hitSpeed = hitData.pushForce;
        _runStateTime = 0f;
    }

    public override void EnterState()
    {
        _parent.ghostEffect.SetSprSortingOrder(0);
        _parent.ForceFacingEnemy();
        if (hitData.hitDirection == HitDirection.Vertical)
        {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.HIT_NORMAL_0, string.Empty);
        }
        else if (hitData.hitDirection == HitDirection.Horizol)
        {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.HIT_NORMAL_1, string.Empty);
        }
        hitDirection = _parent.GetOpDirection() * -1f;
        _hitSpeed = hitData.pushForce;
        _runStateTime = 0f;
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
        // Restores sort order 2, undoing the 0 set on entry.
        _parent.ghostEffect.SetSprSortingOrder(2);
    }
}
