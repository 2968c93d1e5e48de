/*
 * Teleports the fighter next to its opponent for an attack and pays kiCost on entry. After
 * waitTime, a single ExcuseState pass moves the fighter to the opponent's position plus an offset
 * from CalDashPosition and picks an attack animation from that offset. Between changeTime and
 * endTime, another teleport input restarts the same state in place and charges ki again. endTime
 * returns the fighter to idle.
 */
using UnityEngine;

public class PlayerDashState : BasicState
{
    PlayerControl _parent;
    DashStateData stateData;
    float _runStateTime;
    bool isAtk;
    public PlayerDashState(PlayerControl fighter)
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
        _parent.KI -= stateData.kiCost;
    }

    public override void ExcuseState()
    {
        if (isAtk == false && _runStateTime > stateData.waitTime)
        {
            Vector3 enemyPos = _parent._oppenent._trans.position;
            Vector2 targetPos = _parent.moveHandler.CalDashPosition(enemyPos);
            enemyPos.x += targetPos.x;
            enemyPos.y += targetPos.y;
            _parent._trans.position = enemyPos;
            _parent.UpdateFacingEnemy();
            // The larger offset axis picks the animation: an offset of (-80, 20) is horizontal
            // with negative x, so it plays TELEPORT_ATK_FORWARD.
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
            _parent.ChangeState(_parent.idleState);
        }
        else if (_runStateTime > stateData.changeTime)
        {
            // The repeat resets the timer and isAtk directly instead of calling ChangeState, so it
            // checks CanEnterState but does not run EnterState.
            if (_parent.inputCtr.teleport && CanEnterState())
            {
                _parent.animator.Play(AnimationIndex.eAnimationIndex.TELEPORT, string.Empty);
                _runStateTime = 0;
                isAtk = false;
                _parent.audioHandle.PlaySound(SoundIndex.TELEPORT);
                _parent.KI -= stateData.kiCost;
            }
        }
    }

    public override bool CanEnterState()
    {
        // Entry needs the opponent's canBeDashAtk flag and ki of at least kiCost, so paying for a
        // dash never takes ki below zero.
        if(_parent._oppenent.canBeDashAtk && _parent.KI >= stateData.kiCost)
        {
            return true;
        }
        return false;
    }
}
