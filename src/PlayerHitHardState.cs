/*
 * Knocks the fighter back after a heavy hit, using hitData that must be assigned before EnterState
 * or ReloadState. The fighter is pushed away from the opponent at a speed that decays each frame
 * and bounces off walls and the ceiling. While in this state it is marked canBeDashAtk, which the
 * dash state checks on its opponent. A further hit calls ReloadState, which restarts the push and
 * the stun timer; the state ends into dead or idle.
 */
using UnityEngine;

public class PlayerHitHardState : BasicState
{
    PlayerControl _parent;
    public HitData hitData;
    public Vector2 hitDirection;
    float _runStateTime;
    float _hitSpeed;
    public PlayerHitHardState(PlayerControl fighter)
    {
        _stateID = StateID.HitHardStateID;
        _parent = fighter;
    }
    public override void EnterState()
    {
        _parent.canBeDashAtk = true;
        _parent.ForceFacingEnemy();
        _parent.animator.Play(AnimationIndex.eAnimationIndex.HIT_HARD, string.Empty);
        _parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);
        _parent.ghostEffect.SetSprSortingOrder(0);

        _hitSpeed = hitData.pushForce;
        _runStateTime = 0f;
        // GetOpDirection is reversed so the push points the opposite way.
        hitDirection = _parent.GetOpDirection() * -1f;
    }

    public override void ReloadState(ReloadStateParam reloadData = null)
    {
        _parent.ForceFacingEnemy();
        _parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);

        _parent.animator.Play(AnimationIndex.eAnimationIndex.HIT_HARD, string.Empty);
        _parent.UpdateFacingEnemy();
        hitDirection = _parent.GetOpDirection() * -1f;
        _hitSpeed = hitData.pushForce;
        _runStateTime = 0f;
    }

    public override void ExcuseState()
    {
        if (_runStateTime < hitData.moveTime)
        {
            if (_parent.moveHandler.hitWall)
            {
                // Hitting a wall or the ceiling mirrors that axis, so the fighter bounces instead
                // of sliding along it.
                hitDirection.x = -hitDirection.x;
            }
            if (_parent.moveHandler.hitSky)
            {
                hitDirection.y = -hitDirection.y;
            }
            if (_parent.moveHandler.becameGroundedThisFrame)
            {
                // Landing stops the horizontal push, plays the down pose and clears canBeDashAtk,
                // so a fighter on the ground can no longer be dashed at.
                hitDirection.x = 0f;
                _parent.animator.Play(AnimationIndex.eAnimationIndex.DEAD, string.Empty);
                _parent.effectSpam.SpawnGroundSmashFX();
                _parent.UpdateFacingEnemy();
                _parent.canBeDashAtk = false;
                _parent.audioHandle.PlaySound(SoundIndex.GROUND_SMASH);
            }
            _parent.moveHandler.move(hitDirection * _hitSpeed * Time.deltaTime);
            if (_hitSpeed > 0)
            {
                // Speed shrinks in proportion to itself: pushForce 800, friction 5 and a 0.02 s
                // frame give 800 - 5*800*0.02 = 720.
                _hitSpeed = _hitSpeed - hitData.friction * _hitSpeed * Time.deltaTime;
            }
            else
            {
                _hitSpeed = 0;
            }
        }
        else
        {
            _parent.ghostEffect.StopGhostFx();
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
        _parent.canBeDashAtk = false;
        _parent.ghostEffect.StopGhostFx();
        _parent.ghostEffect.SetSprSortingOrder( 2);
    }
}
