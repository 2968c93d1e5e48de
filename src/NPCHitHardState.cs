using UnityEngine;

/// <summary>
/// Computer heavy knockback: drops any AI task, bounces off walls and ceiling, smashes to the floor
/// on landing and is open to a dash strike until then.
/// </summary>
public class NPCHitHardState : BasicState
{
    private NpcControl _parent;
    /// <summary>
    /// Set by NpcControl before entry or reload; push, stun and timings come from it.
    /// </summary>
    public HitData hitData;
    private Vector2 hitDirection;
    private float _runStateTime;
    private float _hitSpeed;

    public NPCHitHardState(NpcControl fighter)
    {
        _stateID = StateID.HitHardStateID;
        _parent = fighter;
    }

    public override void EnterState()
    {
        _parent.canBeDashAtk = true;
        _parent.ForceFacingEnemy();
        _parent.animator.Play(AnimationIndex.eAnimationIndex.HIT_HARD, string.Empty);
        // Drawn behind the opponent while hit; ExitState restores the NPC's order 1.
        _parent.ghostEffect.SetSprSortingOrder(0);
        _parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);
        _hitSpeed = hitData.pushForce;
        _runStateTime = 0f;
        hitDirection = _parent.GetOpDirection() * -1f;
        // The hit overrides whatever the AI was doing, including a pending delayed action.
        _parent.aiControl.ForceStopTask();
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
                hitDirection.x = -hitDirection.x;
            }
            if (_parent.moveHandler.hitSky)
            {
                hitDirection.y = -hitDirection.y;
            }
            if (_parent.moveHandler.becameGroundedThisFrame)
            {
                hitDirection.x = 0f;
                _parent.animator.Play(AnimationIndex.eAnimationIndex.DEAD, string.Empty);
                _parent.effectSpam.SpawnGroundSmashFX();
                _parent.UpdateFacingEnemy();
                // Once grounded the fighter can no longer be dash-attacked.
                _parent.canBeDashAtk = false;
                _parent.audioHandle.PlaySound(SoundIndex.GROUND_SMASH);
            }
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
        _parent.ghostEffect.SetSprSortingOrder(1);
    }
}
