/*
 * Ends a computer fighter's match. On entry, a grounded fighter smashes down at once. An airborne
 * one falls under gravity 900 per second squared, and on the frame it lands it smashes. The smash
 * plays the death animation, effect and sound, and raises the GUI's knock-out flag. CheckNextState
 * is not overridden here, so nothing moves the fighter out of this state.
 */
using UnityEngine;

/// <summary>
/// Computer terminal state: smashes to the ground (falling first if airborne) and shows the
/// knock-out screen; it never leaves.
/// </summary>
public class NPCDeadState : BasicState
{
    private NpcControl _parent;
    private float gravity = 900;
    private float friction = 300;
    private Vector2 _velocity = Vector2.zero;

    public NPCDeadState(NpcControl fighter)
    {
        _stateID = StateID.NullStateID;
        _parent = fighter;
    }

    public override void EnterState()
    {
        if (_parent.moveHandler.isGrounded)
        {
            SmashGround();
        }
        else
        {
            _parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);
            _parent.animator.Play(AnimationIndex.eAnimationIndex.FALL, string.Empty);
            // Knocked away from the side it faces.
            if (_parent.isFacingRight)
            {
                _velocity.x = -500f;
            }
            else
            {
                _velocity.x = 500f;
            }
        }
    }

    public override void ExcuseState()
    {
        if (!_parent.moveHandler.isGrounded)
        {
            _velocity.y -= gravity * Time.deltaTime;
            if (_velocity.x > 0)
            {
                _velocity.x -= friction * Time.deltaTime;
            }
            else
            {
                _velocity.x = 0;
            }
            _parent.moveHandler.move(_velocity * Time.deltaTime);
            // The next frame continues from the velocity the move handler reports after moving.
            _velocity = _parent.moveHandler.velocity;
        }

        // becameGroundedThisFrame fires on the landing frame only, so the smash runs once for a
        // fall.
        if (_parent.moveHandler.becameGroundedThisFrame)
        {
            _parent.ghostEffect.StopGhostFx();
            SmashGround();
        }
    }

    private void SmashGround()
    {
        _parent.animator.Play(AnimationIndex.eAnimationIndex.DEAD, string.Empty);
        _parent.effectSpam.SpawnGroundSmashFX();
        _parent.UpdateFacingEnemy();
        _parent.audioHandle.PlaySound(SoundIndex.GROUND_SMASH);
        // Tells the in-game GUI to start showing the knock-out.
        SingletonMono<InGameGUI>.I.startShowDeadOne = true;
    }
}
