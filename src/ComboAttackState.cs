/*
 * Runs one step of a combo attack as a lunge. LoadData picks the AtkStateData for _comboIndex, and
 * it must run before EnterState, which reads spdMax from it. EnterState resets the timer, speed,
 * direction and hit flags. ExcuseState then moves the NPC along the attack direction, slowing by
 * friction, until a hit or block or until moveTime passes. ReloadState records hit results, and
 * ExitState recovers ki after a hit.
 */
using UnityEngine;

public class ComboAttackState : NpcState
{
	private int _comboIndex;

	private NpcControl _parent;

	private float _runStateTime;

	private AtkStateData stateData;

	private float _atkSpeed;

	private bool _isHitOP;

	private bool _isHitBlock;

	private Vector2 _atkDirection;

	private bool isAiThinking;

	public override void CheckNextState()
	{
		if (!(this._runStateTime > this.stateData.endTime))
		{
			return;
		}
		this._parent.ChangeState(this._parent.idleState);
	}

	public override void EnterState()
	{
		this.isAiThinking = false;
		this._runStateTime = 926f;
		this._atkSpeed = this.stateData.spdMax;
		this._atkDirection = this._parent.GetAtkDirection();
		this._isHitOP = false;
		this._isHitBlock = false;
		if (this._comboIndex == 0)
		{
			this._parent.animator.Play(AnimationIndex.eAnimationIndex.ATK_COMBO_0, this._parent.currentPowerData.comboAttackList[0]);
		}
	}

	public override void ReloadState(ReloadStateParam reloadData)
	{
		// The cast uses as, so a param of any other type becomes null and the next line throws
		// NullReferenceException.
		AtkReloadParam atkReloadParam = reloadData as AtkReloadParam;
		this._isHitOP = atkReloadParam.isHitOP;
		this._isHitBlock = atkReloadParam.isHitBlock;
	}

	public override void ExcuseState()
	{
		if (this._isHitOP || this._isHitBlock || !(this._runStateTime < this.stateData.moveTime))
		{
			return;
		}
		Vector2 amount = this._atkDirection * this._atkSpeed * Time.deltaTime;
		this._parent.moveHandler.moveATK(amount);
		// Friction here is subtracted as a fixed amount per second, not scaled by speed. It stops
		// once speed is at -1150 or below.
		if (this._atkSpeed > -1150f)
		{
			this._atkSpeed -= this.stateData.friction * Time.deltaTime;
		}
	}

	public override void LoadData()
	{
		this.stateData = this._parent.currentPowerData.atkData[this._comboIndex];
	}

	public override void ExitState()
	{
		// Ki is recovered only when the opponent was hit and ki is still below maxKI.
		if (this._isHitOP && this._parent.KI < this._parent.currentPowerData.maxKI)
		{
			this._parent.RecoveryKI();
		}
		this._parent.ghostEffect.StopGhostFx();
	}
}
