using UnityEngine;

/// <summary>
/// Computer guard: holds the block for the time the AI set with SetBlockTime, turning toward the
/// enemy on each blocked hit.
/// </summary>
public class NPCBlockState : BasicState
{
    private NpcControl _parent;
    private float blockTime;

    public NPCBlockState(NpcControl fighter)
    {
        _stateID = StateID.BlockStateID;
        _parent = fighter;
    }

    /// <summary>
    /// Sets the time left in the guard, from now; called before entry and, to shorten it, while
    /// blocking.
    /// </summary>
    public void SetBlockTime(float time)
    {
        blockTime = time;
    }

    public override void ReloadState(ReloadStateParam reloadData = null)
    {
        _parent.ForceFacingEnemy();
    }

    public override void EnterState()
    {
        _parent.audioHandle.PlaySound(SoundIndex.JUMP);
        _parent.animator.Play(AnimationIndex.eAnimationIndex.BLOCK, string.Empty);
    }

    public override void ExcuseState()
    {
        blockTime -= Time.deltaTime;
    }

    public override void CheckNextState()
    {
        if (blockTime < 0f)
        {
            _parent.ChangeState(_parent.idleState);
        }
        else
        {
            _parent.aiControl.BlockStateThinking();
        }
    }
}
