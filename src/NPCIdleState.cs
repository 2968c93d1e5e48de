using UnityEngine;

/// <summary>
/// Computer-controlled resting state: plays idle, keeps facing the enemy and lets the AI pick the
/// next task.
/// </summary>
public class NPCIdleState : BasicState
{
    private NpcControl _parent;

    public NPCIdleState(NpcControl fighter)
    {
        _stateID = StateID.IdleStateID;
        _parent = fighter;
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
        _parent.aiControl.IdleStateThinking();
    }
}
