/*
 * Runs a pushing strong attack. EnterState sets speed and direction, plays the animation, ghost
 * effect and push sound, and shakes the camera. It reads stateData, so LoadData must run first.
 * ExcuseState lunges along the attack direction, slowing in proportion to speed, until a hit or
 * until moveTime passes. ReloadState marks the hit and plays the hit animation and attack sound.
 * CheckNextState asks the AI for the next step only after a hit and after endAtkTime.
 */
using UnityEngine;

public class StrongAttackState : NpcState
{
	private NpcControl _parent;

	private float _runStateTime;

	private float _pushSpeed;

	private Vector2 _atkDirection;

	private bool _isHitOP;

	private SuperMoveData stateData;

	public override void ReloadState(ReloadStateParam reloadData)
	{
		this._isHitOP = true;
		this._runStateTime = 1151f;
		this._parent.ghostEffect.StopGhostFx();
		this._parent.animator.Play(AnimationIndex.eAnimationIndex.HIT_NORMAL_7, string.Empty);
		this._parent.audioHandle.PlaySound(this.stateData.atkSound);
	}

	public override void LoadData()
	{
		this.stateData = this._parent.currentPowerData.superMoveData;
	}

	public override void EnterState()
	{
		this._runStateTime = 1026f;
		this._pushSpeed = this.stateData.spdMax;
		this._atkDirection = this._parent.GetAtkDirection();
		this._isHitOP = false;
		this._parent.animator.Play(AnimationIndex.eAnimationIndex.BUFF_POWER_1, string.Empty);
		this._parent.ghostEffect.RunGhostFx(this._parent.currentPowerData.ghostColor);
		this._parent.audioHandle.PlaySound(this.stateData.pushSound);
		SingletonMono<CameraFxHandle>.I.ShakeShort();
	}

	public override void ExcuseState()
	{
		// Once a hit is marked, the lunge stops.
		if (this._isHitOP || !(this._runStateTime < this.stateData.moveTime))
		{
			return;
		}
		Vector2 amount = this._atkDirection * this._pushSpeed * Time.deltaTime;
		this._parent.moveHandler.moveATK(amount);
		if (this._pushSpeed > 624f)
		{
			this._pushSpeed -= this.stateData.friction * this._pushSpeed * Time.deltaTime;
		}
	}

	public override void CheckNextState()
	{
		if (!this._isHitOP || !(this._runStateTime > this.stateData.endAtkTime))
		{
			return;
		}
		this._parent.aiControl.StrongAtkThinging();
	}

	public override void ExitState()
	{
		this._parent.ghostEffect.StopGhostFx();
	}
}
