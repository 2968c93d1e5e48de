/*
 * Runs the computer fighter's ki charge as a short timed sequence. EnterState picks one of three
 * starts: idling at full ki on the top power level, transforming to the next level, or a plain
 * wind-up. ExcuseState counts waitTime down, starts the aura, then adds ki at recoverySpd per
 * second until maxKI. CheckNextState passes isMaxKi to the AI every frame, so the AI decides when
 * the state ends, and ExitState switches both auras off however it ends.
 */
using UnityEngine;

/// <summary>
/// Computer ki charge: charges after a wind-up, or first transforms to the next power level when
/// ki is already full; the AI ends it at full ki or breaks off to react to the opponent.
/// </summary>
public class NPCChargeEnergyState : BasicState
{
    private NpcControl _parent;
    private bool isActiveCharge;
    private float waitTime;
    private bool isMaxKi;

    public NPCChargeEnergyState(NpcControl fighter)
    {
        _stateID = StateID.ChargeEnergyStateID;
        _parent = fighter;
    }

    public override void EnterState()
    {
        isMaxKi = false;
        // Full ki on the top level has nothing left to gain, so the state only idles and waits for
        // the AI.
        if (_parent.KI >= _parent.currentPowerData.maxKI)
        {
            if (_parent.isMaxPowerLevel)
            {
                isMaxKi = true;
                _parent.animator.Play(AnimationIndex.eAnimationIndex.IDLE, string.Empty);
            }
            else
            {
                // Transforming costs 50 ki; the wait is read from the new level's data.
                _parent.KI -= 50;
                _parent.PowerUpLevel();
                _parent.effectSpam.ShowAuraTranform(true, _parent.currentPowerData.kiColor);
                _parent.animator.Play(AnimationIndex.eAnimationIndex.TRANSFORM, string.Empty);
                _parent.audioHandle.PlaySound(SoundIndex.TRANSFORM);
                // Read after PowerUpLevel, so the transform time comes from the new level's data.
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
        if (!isMaxKi)
        {
            if (!isActiveCharge)
            {
                // The check comes before the decrement, so the charge starts on the first frame
                // after waitTime has dropped below zero.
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
                    // The cap is checked before adding, so KI can pass maxKI by up to one frame's
                    // gain. For example, with maxKI 100, KI 99.5, recoverySpd 30 and a 0.033 s
                    // frame, KI reaches about 100.5, and isMaxKi is set on the next frame.
                    _parent.KI += Time.deltaTime * _parent.currentPowerData.chargeEnergyData.recoverySpd;
                }
                else
                {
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
        // Called on every frame, including during the wind-up, so the AI can break off the charge
        // at any point.
        _parent.aiControl.ChargeEnergyStateThinking(isMaxKi);
    }

    public override void ExitState()
    {
        _parent.effectSpam.ShowAuraTranform(false, Color.white);
        _parent.effectSpam.ShowAura(false, true, Color.white);
    }
}
