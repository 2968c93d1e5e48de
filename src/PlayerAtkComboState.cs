/*
 * Runs one hit of a four-step melee combo, chosen by the combo index given at construction.
 * LoadData picks this step's attack data from the current power level and must run before
 * EnterState, which reads it. The fighter lunges along the attack direction at a speed that falls
 * linearly, and the lunge stops once ReloadState reports a hit on the opponent or a block. After
 * changeTime, steps 0 to 2 chain to the next combo state on attack input, and the last step can
 * branch to block, charge or a ki move. After endTime the state falls back to move or idle.
 */
using DG.Tweening;
using UnityEngine;

public class PlayerAtkComboState : BasicState
{
    int _comboIndex;
	PlayerControl _parent;
    AtkStateData stateData;
    float _runStateTime = 0f;
    Vector2 _atkDirection = Vector2.zero;
    float _atkSpeed;
    bool _isHitOP;
    bool _isHitBlock;
    public PlayerAtkComboState(PlayerControl fighter, int comboIndex)
	{
        _stateID = StateID.AtkComboStateID;
        _parent = fighter;
        _comboIndex = comboIndex;
    }
    public override void EnterState()
    {
        _runStateTime = 0;
        _atkSpeed = stateData.spdMax;
        _atkDirection = _parent.GetAtkDirection();
        _isHitOP = false;
        _isHitBlock = false;
        // Each index plays its own animation with the matching entry of comboAttackList; an index
        // outside 0 to 3 plays nothing new but still runs the rest of EnterState.
        if (_comboIndex == 0)
        {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.ATK_COMBO_0, _parent.currentPowerData.comboAttackList[0]);
        }
        else if (_comboIndex == 1)
        {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.ATK_COMBO_1, _parent.currentPowerData.comboAttackList[1]);
        }
        else if (_comboIndex == 2)
        {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.ATK_COMBO_2, _parent.currentPowerData.comboAttackList[2]);
        }
        else if (_comboIndex == 3)
        {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.ATK_COMBO_3, _parent.currentPowerData.comboAttackList[3]);
        }

        _parent.UpdateFacingEnemy();
        _parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);
        _parent.audioHandle.PlaySound(stateData.atkSound);
    }

    public override void LoadData()
    {
        stateData = _parent.currentPowerData.atkData[_comboIndex];
    }

    public override void ReloadState(ReloadStateParam reloadData )
    {
        // A parameter of any other type makes the cast yield null, and reading its fields then
        // throws.
        var atkReloadParam = reloadData as AtkReloadParam;
        _isHitOP = atkReloadParam.isHitOP;
        _isHitBlock = atkReloadParam.isHitBlock;
    }

    public override void ExcuseState()
    {
        // Movement goes on only while nothing was hit and moveTime has not passed; after that,
        // each frame stops the ghost trail.
        if (_isHitOP == false && _isHitBlock == false && _runStateTime < stateData.moveTime)
        {
            Vector2 velocity = _atkDirection * _atkSpeed * Time.deltaTime;
            _parent.moveHandler.moveATK(velocity);
            if (_atkSpeed > 0)
            {
                // The slowdown is linear: with spdMax 600 and friction 1200 the speed drops by
                // 1200 per second and reaches zero after about 0.5 s.
                _atkSpeed -= stateData.friction * Time.deltaTime;
            }
            else {
                _atkSpeed = 0;
            }
        }
        else
        {
            _parent.ghostEffect.StopGhostFx();
        }
        _runStateTime += Time.deltaTime;
    }

    public override void CheckNextState()
    {
        // endTime is checked first, so once it passes, combo input is no longer accepted.
        if (_runStateTime > stateData.endTime)
        {
            if (_parent.inputCtr.moveX != 0 || _parent.inputCtr.moveY != 0)
            {
                _parent.ChangeState(_parent.moveState);
            }
            else
            {
                _parent.ChangeState(_parent.idleState);
            }
        }
        else if (_runStateTime > stateData.changeTime)
        {
            if (_comboIndex < 3)
            {
                if (_parent.inputCtr.attack)
                {
                    _parent.ChangeState(_parent.atkComboState[_comboIndex + 1]);
                }
            }
            else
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
            }
        }
    }

    public override void ExitState()
    {
        // Landing a hit on the opponent refills ki through RecoveryKI, but only while ki is below
        // the level's maximum.
        if (_isHitOP && _parent.KI < _parent.currentPowerData.maxKI)
        {
            _parent.RecoveryKI();
        }
        _parent.ghostEffect.StopGhostFx();
    }
}
