using UnityEngine;

/// <summary>
/// One hit of the computer's four-step combo; _comboIndex (0 to 3) picks the animation and the
/// atkData entry, and the AI decides once per hit, inside the chain window, how to go on.
/// </summary>
public class NPCAtkComboState : BasicState
{
    private int _comboIndex;
    private NpcControl _parent;
    private AtkStateData stateData;
    private float _runStateTime;
    private Vector2 _atkDirection = Vector2.zero;
    private float _atkSpeed;
    private bool _isHitOP;
    private bool _isHitBlock;
    private bool isAiThinking;

    public NPCAtkComboState(NpcControl fighter, int comboIndex)
    {
        _stateID = StateID.AtkComboStateID;
        _parent = fighter;
        _comboIndex = comboIndex;
    }

    public override void LoadData()
    {
        stateData = _parent.currentPowerData.atkData[_comboIndex];
    }

    public override void EnterState()
    {
        isAiThinking = false;
        _runStateTime = 0f;
        _atkSpeed = stateData.spdMax;
        _atkDirection = _parent.GetAtkDirection();
        _isHitOP = false;
        _isHitBlock = false;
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

    /// <summary>
    /// Told by hitOpponent whether the hit landed or was blocked (an AtkReloadParam).
    /// </summary>
    public override void ReloadState(ReloadStateParam reloadData)
    {
        AtkReloadParam atkReloadParam = reloadData as AtkReloadParam;
        _isHitOP = atkReloadParam.isHitOP;
        _isHitBlock = atkReloadParam.isHitBlock;
    }

    public override void ExcuseState()
    {
        // The lunge stops once the hit lands or is blocked.
        if (!_isHitOP && !_isHitBlock && _runStateTime < stateData.moveTime)
        {
            Vector2 velocity = _atkDirection * _atkSpeed * Time.deltaTime;
            _parent.moveHandler.moveATK(velocity);
            if (_atkSpeed > 0)
            {
                _atkSpeed -= stateData.friction * Time.deltaTime;
            }
            else
            {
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
        if (_runStateTime > stateData.endTime)
        {
            _parent.ChangeState(_parent.idleState);
        }
        else if (_runStateTime > stateData.changeTime)
        {
            // The AI is asked once per hit; a delayed follow-up it starts may land after endTime.
            if (!isAiThinking)
            {
                isAiThinking = true;
                _parent.aiControl.AtkComboThinking(_comboIndex, _isHitOP, _isHitBlock);
            }
        }
    }

    public override void ExitState()
    {
        // A landed hit refills ki on exit, unless ki is already at the power level's cap.
        if (_isHitOP && _parent.KI < _parent.currentPowerData.maxKI)
        {
            _parent.RecoveryKI();
        }
        _parent.ghostEffect.StopGhostFx();
    }
}
