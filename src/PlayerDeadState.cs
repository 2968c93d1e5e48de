/*
 * Puts the fighter into its death pose. On the ground it plays the dead animation, smash effect
 * and sound at once and sets startShowDeadOne on the in-game GUI. In the air it falls under
 * gravity with a ghost trail until it lands, then runs the same ground steps.
 */
using UnityEngine;

public class PlayerDeadState : BasicState
{
    PlayerControl _parent;
    float gravity = 900;
    float friction = 300;
    Vector2 _velocity = Vector2.zero;
    public PlayerDeadState(PlayerControl fighter)
    {
        _stateID = StateID.NullStateID;
        _parent = fighter;
    }

    public override void EnterState()
    {
        if (_parent.moveHandler.isGrounded)
        {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.DEAD, string.Empty);
            _parent.effectSpam.SpawnGroundSmashFX();
            _parent.UpdateFacingEnemy();
            _parent.audioHandle.PlaySound(SoundIndex.GROUND_SMASH);
            InGameGUI.I.startShowDeadOne = true;
        }
        else
        {
            _parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);
            _parent.animator.Play(AnimationIndex.eAnimationIndex.FALL, string.Empty);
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
        if (_parent.moveHandler.isGrounded == false)
        {
            // Gravity of 900 units per second squared lowers vertical speed each frame, by 15 per
            // frame at 60 fps; the velocity is then read back from moveHandler, so landing and
            // collisions replace it.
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
            _velocity = _parent.moveHandler.velocity;
        }

        // Landing is checked every frame, so an airborne death reaches the same ground effects as
        // a grounded one.
        if (_parent.moveHandler.becameGroundedThisFrame)
        {
            _parent.ghostEffect.StopGhostFx();
            _parent.animator.Play(AnimationIndex.eAnimationIndex.DEAD, string.Empty);
            _parent.effectSpam.SpawnGroundSmashFX();
            _parent.UpdateFacingEnemy();
            _parent.audioHandle.PlaySound(SoundIndex.GROUND_SMASH);
            InGameGUI.I.startShowDeadOne = true;
        }
    }
}
