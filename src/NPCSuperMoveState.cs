/*
 * Runs a dash attack. Entry fixes the attack direction and sets the push speed to spdMax. Each
 * frame the NPC moves along that direction while friction decays the speed, until moveTime passes
 * or a hit is reported. ReloadState marks the hit, switches to the strike animation and restarts
 * the timer. The AI is then called after endAtkTime, or the task ends after endMoveTime if nothing
 * was hit.
 */
using Spine.Unity;
using UnityEngine;

public class NPCSuperMoveState : BasicState
{
	private NpcControl _parent;
	private float _runStateTime;
	private float _pushSpeed;
	private Vector2 _atkDirection = Vector2.zero;
	private bool _isHitOP;

	private SuperMoveData stateData;

	public override void ReloadState(ReloadStateParam reloadData)
	{
		// Resetting the timer makes endAtkTime count from the moment of the hit, not from the
		// start of the dash.
		_isHitOP = true;
		_runStateTime = 0;
		_parent.ghostEffect.StopGhostFx();
		_parent.animator.Play(AnimationIndex.eAnimationIndex.SUPER_ATK, string.Empty);
		_parent.audioHandle.PlaySound(stateData.atkSound);
	}
	public override void LoadData()
	{
		stateData = _parent.currentPowerData.superMoveData;
	}

	public NPCSuperMoveState(NpcControl fighter)
	{
		_stateID = StateID.SuperMoveStateID;
		_parent = fighter;
	}

	public override void EnterState()
	{
		_runStateTime = 0;
		_pushSpeed = stateData.spdMax;
		_atkDirection = _parent.GetAtkDirection();
		_isHitOP = false;
		_parent.animator.Play(AnimationIndex.eAnimationIndex.SUPER_ATK_DASH, string.Empty);
		_parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);
		_parent.audioHandle.PlaySound(stateData.pushSound); 
		SingletonMono<CameraFxHandle>.I.ShakeShort();
	}

	public override void ExcuseState()
	{
		if(!_isHitOP && _runStateTime < stateData.moveTime)
		{
			Vector2 direction = _atkDirection * _pushSpeed * Time.deltaTime ;
			_parent.moveHandler.moveATK(direction);
			if (_pushSpeed > 0)
				_pushSpeed -= stateData.friction * _pushSpeed * Time.deltaTime;
			else
				_pushSpeed = 0;
		}else
			_parent.ghostEffect.StopGhostFx();

		_runStateTime += Time.deltaTime;
	}

	public override void CheckNextState()
	{
		if (_isHitOP)
		{
			if (_runStateTime > stateData.endAtkTime)
				_parent.aiControl.StrongAtkThinging();
		}else if (_runStateTime > stateData.endMoveTime)
				_parent.aiControl.EndCurrentTask();
	}

	public override void ExitState()
	{
		_parent.ghostEffect.StopGhostFx();
	}
}
