using UnityEngine;

/// <summary>
/// Computer victory pose, falling to the ground first if airborne; records that the player lost.
/// </summary>
public class NPCWinState : BasicState
{
    private NpcControl _parent;
    private float gravity = 500f;
    private Vector2 _velocity = Vector2.zero;

    public NPCWinState(NpcControl fighter)
    {
        _stateID = StateID.NullStateID;
        _parent = fighter;
    }

    public override void EnterState()
    {
        // The result flag is the player's: the computer winning means the player lost.
        SingletonMono<GameManager>.I.isWin = false;
        _parent.StopFacingEnemy();
        if (_parent.moveHandler.isGrounded)
        {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.WIN);
        }
        else
        {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.MOVE_DOWN);
        }
    }

    public override void ExcuseState()
    {
        if (!_parent.moveHandler.isGrounded)
        {
            _velocity.y -= gravity * Time.deltaTime;
            _parent.moveHandler.move(_velocity * Time.deltaTime);
            _velocity = _parent.moveHandler.velocity;
        }
        if (_parent.moveHandler.becameGroundedThisFrame)
        {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.WIN);
        }
    }
}
