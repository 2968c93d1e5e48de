/*
 * Holds a guard pose with a sound on entry, turns to face the enemy whenever ReloadState is
 * called, and returns to idle as soon as block is no longer held.
 */
using UnityEngine;

public class PlayerBlockState : BasicState
{
	PlayerControl _parent;
	public PlayerBlockState(PlayerControl fighter)
	{
        _stateID = StateID.BlockStateID;
        _parent = fighter;
    }

    public override void ReloadState(ReloadStateParam reloadData = null )
    {
        _parent.ForceFacingEnemy();
    }

    public override void EnterState()
    {
        _parent.audioHandle.PlaySound(SoundIndex.JUMP);
        _parent.animator.Play(AnimationIndex.eAnimationIndex.BLOCK, string.Empty);
    }

    public override void CheckNextState()
    {
        if (_parent.inputCtr.blockHold == false)
        {
            _parent.ChangeState(_parent.idleState);
        }
    }

    public override void ExitState()
    {
    }
}
