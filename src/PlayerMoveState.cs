/*
 * Moves the fighter from stick input with smoothed velocity and picks a movement animation
 * relative to its facing. EnterState seeds the velocity from moveHandler. Each frame the velocity
 * is eased toward the input target, handed to moveHandler and read back, so collisions and landing
 * shape the next frame. Forward and back movement on the ground spawns dust effects on a shared
 * cooldown. CheckNextState gives block, charge, ki, attack and teleport priority in that order and
 * returns to idle once both axes are zero.
 */
using UnityEngine;

public class PlayerMoveState : BasicState
{
    PlayerControl _parent;
    Vector2 _velocity = Vector2.zero;
    Vector2 moveSpeed;
    float smoothedMovementFactor = 20f;
    float timeSpamFX;
    public PlayerMoveState(PlayerControl fighter)
    {
        _stateID = StateID.MoveStateID;
        _parent = fighter;
    }

    void SpawmMoveBackFX()
    {
        // timeSpamFX is a cooldown shared by both effect kinds; a back step sets it to 0.2 s, a
        // forward step to 0.1 s, and UpdateAnimation counts it down.
        if (_parent.moveHandler.isGrounded && timeSpamFX < 0)
        {
            _parent.effectSpam.SpawnSmokeFX();
            timeSpamFX = 0.2f;
        }
    }

    void SpawmMoveForwardFX(bool isFlip)
    {
        if (_parent.moveHandler.isGrounded && timeSpamFX < 0)
        {
            _parent.effectSpam.SpawnMoveFX(isFlip);
            timeSpamFX = 0.1f;
        }
    }

    void UpdateAnimation()
    {
        // The larger input axis decides the animation; a tie such as (0.5, 0.5) counts as
        // horizontal.
        if (Mathf.Abs(_parent.inputCtr.moveX) >= Mathf.Abs(_parent.inputCtr.moveY))
        {
            if (_parent.inputCtr.moveX > 0)
            {
                // Forward or back depends on facing: input toward the facing side plays
                // MOVE_FORWARD, and input away from it plays MOVE_BACK.
                if (_parent.isFacingRight)
                {
                    _parent.animator.Play(AnimationIndex.eAnimationIndex.MOVE_FORWARD, string.Empty);
                    SpawmMoveForwardFX(false);
                }
                else
                {
                    _parent.animator.Play(AnimationIndex.eAnimationIndex.MOVE_BACK, string.Empty);
                    SpawmMoveBackFX();
                }
            }
            else if (_parent.inputCtr.moveX < 0)
            {
                if (_parent.isFacingRight == false)
                {
                    _parent.animator.Play(AnimationIndex.eAnimationIndex.MOVE_FORWARD, string.Empty);
                    SpawmMoveForwardFX(true);
                }
                else
                {
                    _parent.animator.Play(AnimationIndex.eAnimationIndex.MOVE_BACK, string.Empty);
                    SpawmMoveBackFX();
                }
            }
        }
        else
        {
            if (_parent.inputCtr.moveY > 0)
            {
                _parent.animator.Play(AnimationIndex.eAnimationIndex.MOVE_UP, string.Empty);
            }
            else if (_parent.inputCtr.moveY < 0)
            {
                // Pressing down while on the ground shows the idle pose instead of MOVE_DOWN.
                if (_parent.moveHandler.isGrounded)
                {
                    _parent.animator.Play(AnimationIndex.eAnimationIndex.IDLE, string.Empty);
                }
                else
                {
                    _parent.animator.Play(AnimationIndex.eAnimationIndex.MOVE_DOWN, string.Empty);
                }
            }
        }
        if (_parent.moveHandler.becameGroundedThisFrame)
        {
            _parent.effectSpam.SpawnJumpFX();
        }
        if (timeSpamFX >= 0)
            timeSpamFX -= Time.deltaTime;
    }

    public override void LoadData()
    {
        moveSpeed = _parent.currentPowerData.moveSpd;
    }

    public override void EnterState()
    {
        _velocity = _parent.moveHandler.velocity;
    }

    public override void ExcuseState()
    {
        // The lerp closes Time.deltaTime * 20 of the gap each frame, about 0.32 at 0.016 s per
        // frame, so speed reaches its target within a handful of frames.
        _velocity.x = Mathf.Lerp(_velocity.x, _parent.inputCtr.moveX * moveSpeed.x, Time.deltaTime * smoothedMovementFactor);
        Vector3 opDirection = _parent.GetOpDirection();
        // Vertical input with the same sign as the y of GetOpDirection gets 50 extra speed on top
        // of moveSpeed.y.
        if (opDirection.y < 0 && _parent.inputCtr.moveY < 0)
        {
            _velocity.y = Mathf.Lerp(_velocity.y, _parent.inputCtr.moveY * (moveSpeed.y + 50), Time.deltaTime * smoothedMovementFactor);
        }
        else if (opDirection.y > 0 && _parent.inputCtr.moveY > 0)
        {
            _velocity.y = Mathf.Lerp(_velocity.y, _parent.inputCtr.moveY * (moveSpeed.y + 50), Time.deltaTime * smoothedMovementFactor);
        }
        else
        {
            _velocity.y = Mathf.Lerp(_velocity.y, _parent.inputCtr.moveY * moveSpeed.y, Time.deltaTime * smoothedMovementFactor);
        }
        _parent.moveHandler.move(_velocity * Time.deltaTime);
        // Reading velocity back from moveHandler keeps the eased value in step with the movement
        // that was actually applied.
        _velocity = _parent.moveHandler.velocity;
        _parent.UpdateFacingEnemy();
        UpdateAnimation();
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
        else if (_parent.inputCtr.teleport)
        {
            if (_parent.dashState.CanEnterState())
            {
                _parent.ChangeState(_parent.dashState);
            }
        }
        else if (_parent.inputCtr.moveX == 0 && _parent.inputCtr.moveY == 0)
        {
            _parent.ChangeState(_parent.idleState);
        }
    }
    public override void ExitState()
    {
    }
}
