/*
 * Stands facing the enemy and turns input into the next state. The checks run in a fixed priority
 * of block, charge, ki, attack, movement and teleport, so only the first matching input acts in a
 * frame. Ki and teleport change state only when the target's CanEnterState allows it; otherwise
 * idle continues.
 */
using UnityEngine;

public class PlayerIdleState : BasicState
{
    PlayerControl _parent;
    public PlayerIdleState(PlayerControl fighter)
    {
        _stateID = StateID.IdleStateID;
        _parent = fighter;
    }

    public override void LoadData()
    {
    }

    public override void EnterState()
    {
        _parent.animator.Play(AnimationIndex.eAnimationIndex.IDLE, string.Empty);
    }

    public override void ExcuseState()
    {
        _parent.UpdateFacingEnemy();
    }

    public override void CheckNextState()
    {
        if (_parent.inputCtr.blockHold)
        {
            _parent.ChangeState(_parent.blockState);
        }
        else if (_parent.inputCtr.charge)
        {
            _parent.ChangeState(_parent.chargeEnergyState);
        }
        else if (_parent.inputCtr.ki)
        {
            if (_parent.normalMoveState.CanEnterState())
            {
                _parent.ChangeState(_parent.normalMoveState);
            }
        }
        else if (_parent.inputCtr.attack)
        {
            _parent.ChangeState(_parent.atkComboState[0]);
        }
        else if (_parent.inputCtr.moveX != 0 || _parent.inputCtr.moveY != 0)
        {
            // Movement is checked before teleport, so pressing teleport while moving leads to the
            // move state instead of a dash.
            _parent.ChangeState(_parent.moveState);
        }
        else if (_parent.inputCtr.teleport)
        {
            if (_parent.dashState.CanEnterState())
            {
                _parent.ChangeState(_parent.dashState);
            }
        }
    }
    public override void ExitState()
    {
    }
}
