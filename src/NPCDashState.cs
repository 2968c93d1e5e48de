/*
 * Runs the computer's teleport strike on one clock, _runStateTime, shared by EnterState,
 * ExcuseState, CheckNextState and ResetDash. EnterState pays kiCost and starts the teleport
 * animation. ExcuseState moves the fighter beside the opponent once waitTime has passed and picks
 * the strike animation. CheckNextState hands control to the AI. LoadData must run before entry,
 * since stateData supplies every time and cost.
 */
using UnityEngine;

/// <summary>
/// Computer teleport strike: after waitTime the fighter jumps next to the opponent and strikes; in
/// the chain window the AI may restart it (ResetDash) or follow with the ultimate move.
/// </summary>
public class NPCDashState : BasicState
{
    private NpcControl _parent;
    private DashStateData stateData;
    private float _runStateTime;
    /// <summary>
    /// Makes the move beside the opponent happen once per dash; without it the fighter would snap
    /// to the opponent on every frame after waitTime.
    /// </summary>
    private bool isAtk;

    public NPCDashState(NpcControl fighter)
    {
        _stateID = StateID.DashStateID;
        _parent = fighter;
    }

    public override void LoadData()
    {
        stateData = _parent.currentPowerData.dashStateData;
    }

    public override void EnterState()
    {
        _parent.animator.Play(AnimationIndex.eAnimationIndex.TELEPORT, string.Empty);
        _runStateTime = 0;
        isAtk = false;
        _parent.audioHandle.PlaySound(SoundIndex.TELEPORT);
        // KI is lowered here with no floor; the check that enough KI is left is in CanEnterState.
        _parent.KI -= stateData.kiCost;
    }

    public override void ExcuseState()
    {
        if (!isAtk && _runStateTime > stateData.waitTime)
        {
            // The offset from CalDashPosition is added to the opponent's position.
            Vector3 enemyPos = _parent._oppenent._trans.position;
            Vector2 targetPos = _parent.moveHandler.CalDashPosition(enemyPos);
            enemyPos.x += targetPos.x;
            enemyPos.y += targetPos.y;
            _parent._trans.position = enemyPos;
            _parent.UpdateFacingEnemy();
            // The larger part of the offset picks the animation: an offset of (-2, 1) plays
            // TELEPORT_ATK_FORWARD. When both parts have the same size, the vertical branch is
            // taken.
            if (Mathf.Abs(targetPos.x) > Mathf.Abs(targetPos.y))
            {
                if (targetPos.x > 0)
                {
                    _parent.animator.Play(AnimationIndex.eAnimationIndex.TELEPORT_ATK_BACK, string.Empty);
                }
                else
                {
                    _parent.animator.Play(AnimationIndex.eAnimationIndex.TELEPORT_ATK_FORWARD, string.Empty);
                }
            }
            else
            {
                if (targetPos.y > 0)
                {
                    _parent.animator.Play(AnimationIndex.eAnimationIndex.TELEPORT_ATK_DOWN, string.Empty);
                }
                else
                {
                    _parent.animator.Play(AnimationIndex.eAnimationIndex.TELEPORT_ATK_UP, string.Empty);
                }
            }
            isAtk = true;
        }
        _runStateTime += Time.deltaTime;
    }

    public override void CheckNextState()
    {
        if (_runStateTime > stateData.endTime)
        {
            // Past endTime the state does not change itself; leaving it is up to the AI's
            // EndCurrentTask.
            _parent.aiControl.EndCurrentTask();
        }
        else if (_runStateTime > stateData.changeTime)
        {
            // Unlike the combo state, this asks the AI on every frame between changeTime and
            // endTime, not once.
            _parent.aiControl.DashAtkThinging();
        }
    }

    public override bool CanEnterState()
    {
        return _parent._oppenent.canBeDashAtk && _parent.KI >= stateData.kiCost;
    }

    /// <summary>
    /// Restarts the dash in place, paying kiCost again; the AI checks CanEnterState first.
    /// </summary>
    public void ResetDash()
    {
        _parent.animator.Play(AnimationIndex.eAnimationIndex.TELEPORT, string.Empty);
        _runStateTime = 0;
        isAtk = false;
        _parent.audioHandle.PlaySound(SoundIndex.TELEPORT);
        _parent.KI -= stateData.kiCost;
    }
}
