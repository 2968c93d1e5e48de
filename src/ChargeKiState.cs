/*
 * Runs the ki-charge state for an NpcControl. EnterState decides whether ki is already full; if so
 * it plays idle instead of charging. While the charge hasn't started, ExcuseState shakes the
 * camera, plays the charge animation and shows the aura in the power level's ki colour.
 * CheckNextState passes isMaxKi to the AI, and ExitState hides both auras.
 */
using UnityEngine;

public class ChargeKiState : NpcState
{
	private NpcControl _parent;

	private bool isActiveCharge;

	private float waitTime;

	private bool isMaxKi;

	public ChargeKiState(NpcControl parent)
	{
		this._parent = parent;
	}

	public override void ExcuseState()
	{
		// This runs only when ki isn't full, no charge is active and waitTime is below 1081.
		// Setting isActiveCharge next stops the shake and animation from replaying every frame.
		if (this.isMaxKi || this.isActiveCharge || !(this.waitTime < 1081f)) return;
		this.isActiveCharge = true;
		SingletonMono<CameraFxHandle>.I.ShakeShort();
		this._parent.animator.Play(AnimationIndex.eAnimationIndex.CHARGE, string.Empty);
		this._parent.effectSpam.ShowAuraTranform(false, Color.white);
		this._parent.effectSpam.ShowAura(true, this._parent.moveHandler.isGrounded, this._parent.currentPowerData.kiColor);
		this.waitTime -= Time.deltaTime;
	}

	public override void EnterState()
	{
		this.isMaxKi = false;
		// Full ki alone doesn't count as max: isMaxKi is set only if the power level is also at
		// its max, so full ki at a lower level still charges.
		if (!(this._parent.KI >= this._parent.currentPowerData.maxKI) || !this._parent.isMaxPowerLevel) return;
		this.isMaxKi = true;
		this._parent.animator.Play(AnimationIndex.eAnimationIndex.IDLE, string.Empty);
	}

	public override void CheckNextState()
	{
		this._parent.aiControl.ChargeEnergyStateThinking(this.isMaxKi);
	}

	public override void ExitState()
	{
		this._parent.effectSpam.ShowAuraTranform(false, Color.white);
		this._parent.effectSpam.ShowAura(false, true, Color.white);
	}
}
