/*
 * Handles holding the charge input. Below full ki it plays a wind-up and then refills ki over
 * time. At full ki it either spends ki to move up a power level with a transform wind-up or, at
 * the top level, just stands idle. isActiveCharge marks that the wind-up timer has run out and the
 * aura is on, and isMaxKi stops further charging until the state is left. CheckNextState lets
 * block, ki and attack input cut the charge into a counter, ultimate or super move.
 */
using UnityEngine;

public class PlayerChargeEnergyState : BasicState
{
    PlayerControl _parent;
    bool isActiveCharge;
    float waitTime;
    bool isMaxKi;

    public PlayerChargeEnergyState(PlayerControl fighter)
    {
        _stateID = StateID.ChargeEnergyStateID;
        _parent = fighter;
    }

    public override void EnterState()
    {
        isMaxKi = false;
        if (_parent.KI >= _parent.currentPowerData.maxKI)
        {
            if (_parent.isMaxPowerLevel)
            {
                isMaxKi = true;
                _parent.animator.Play(AnimationIndex.eAnimationIndex.IDLE, string.Empty);
            }
            else
            {
                // Transforming costs a flat 50 ki; waitTime is read after PowerUpLevel, from the
                // power data that is current at that point.
                _parent.KI -= 50;
                _parent.PowerUpLevel();
                _parent.effectSpam.ShowAuraTranform(true, _parent.currentPowerData.kiColor);
                _parent.animator.Play(AnimationIndex.eAnimationIndex.TRANSFORM, string.Empty);
                _parent.audioHandle.PlaySound(SoundIndex.TRANSFORM);
                waitTime = _parent.currentPowerData.chargeEnergyData.tranformTime;
                isActiveCharge = false;
            }
        }
        else
        {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.CHARGE, string.Empty);
            waitTime = _parent.currentPowerData.chargeEnergyData.waitTime;
            isActiveCharge = false;
        }
    }

    public override void ExcuseState()
    {
        if (isMaxKi == false)
        {
            if (isActiveCharge == false)
            {
                // When the wind-up runs out, the transform aura is swapped for the charging aura
                // and the camera shakes once.
                if (waitTime < 0f)
                {
                    isActiveCharge = true;
                    SingletonMono<CameraFxHandle>.I.ShakeShort();
                    _parent.animator.Play(AnimationIndex.eAnimationIndex.CHARGE, string.Empty);
                    _parent.effectSpam.ShowAuraTranform(false, Color.white);
                    _parent.effectSpam.ShowAura(true, _parent.moveHandler.isGrounded, _parent.currentPowerData.kiColor);
                }
                waitTime -= Time.deltaTime;
            }
            else
            {
                if (_parent.KI < _parent.currentPowerData.maxKI)
                {
                    // Ki grows by recoverySpd per second; with recoverySpd 20, ki goes from 40 to
                    // a maximum of 100 in about 3 s.
                    _parent.KI += Time.deltaTime * _parent.currentPowerData.chargeEnergyData.recoverySpd;
                }
                else
                {
                    // Full ki ends charging but not the state, which waits for the input to be
                    // released.
                    isMaxKi = true;
                    _parent.effectSpam.ShowAura(false, true, Color.white);
                    _parent.animator.Play(AnimationIndex.eAnimationIndex.IDLE, string.Empty);
                }
            }
        }
        _parent.UpdateFacingEnemy();
    }

    public override void CheckNextState()
    {
        // The order of checks sets priority: a block press in the same frame wins over ki, attack
        // and release.
        if (_parent.inputCtr.blockPress)
        {
            _parent.ChangeState(_parent.counterState);
        }
        else if (_parent.inputCtr.ki)
        {
            if (_parent.ultimateMoveState.CanEnterState())
            {
                _parent.ChangeState(_parent.ultimateMoveState);
            }
        }
        else if (_parent.inputCtr.attack)
        {
            _parent.ChangeState(_parent.superMoveState);
        }
        else if (_parent.inputCtr.charge == false)
        {
            // Releasing charge only returns to idle after the wind-up, so a transform cannot be
            // cut short by letting go; a charge at full ki on the last level has no wind-up.
            if (waitTime < 0f || isMaxKi)
            {
                _parent.ChangeState(_parent.idleState);
            }
        }
    }
    public override void ExitState()
    {
        _parent.effectSpam.ShowAuraTranform(false, Color.white);
        _parent.effectSpam.ShowAura(false, true, Color.white);
    }
}
