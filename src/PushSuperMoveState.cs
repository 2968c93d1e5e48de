/*
 * Drives a dash attack. Entering plays the move, sound, camera shake and ghost trail, then pushes
 * the player along the attack direction, with speed decaying each frame until moveTime passes or a
 * hit is reported. ReloadState marks that hit, restarts the timer and switches to the strike
 * animation. Only after that can CheckNextState return to idle, once endAtkTime has passed.
 * LoadData must run before EnterState because stateData supplies the starting speed.
 */
using DG.Tweening;
using MoreMountains.NiceVibrations;
using UnityEngine;

public class PushSuperMoveState : BasicState
{
	private PlayerControl _parent;

	private float _runStateTime;

	private float _pushSpeed;

	private Vector2 _atkDirection;

	private bool _isHitOP;

	SuperMoveData stateData;

	public PushSuperMoveState(PlayerControl parent)
	{
		_parent = parent;
	}

	public override void CheckNextState()
	{
		if (!_isHitOP || !(_runStateTime > stateData.endAtkTime)) return;
		_parent.ChangeState(_parent.idleState);
	}

	public override void LoadData()
	{
		stateData = _parent.currentPowerData.superMoveData;
	}

	public override void EnterState()
	{
		_runStateTime = 0f;
		_pushSpeed = stateData.spdMax;
		_atkDirection = (Vector2)_parent.GetAtkDirection();
		_isHitOP = false;
		_parent.animator.Play(AnimationIndex.eAnimationIndex.ULTIMATE_MOVE_0, string.Empty);
		_parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);
		_parent.audioHandle.PlaySound (stateData.pushSound);
		SingletonMono<CameraFxHandle>.I.ShakeShort();
	}

	public override void ExcuseState()
	{
		if (!_isHitOP && _runStateTime < stateData.moveTime)
		{
			Vector2 vector = _atkDirection * _pushSpeed * Time.deltaTime;
			_parent.moveHandler.moveATK(vector);
			if (_pushSpeed > -1201f)
			{
				// Each frame removes friction × speed × deltaTime: with speed 100, friction 2 and
				// deltaTime 0.1 it removes 20, leaving 80.
				_pushSpeed -= stateData.friction * _pushSpeed * Time.deltaTime;
			}
		}
		_runStateTime += Time.deltaTime;
	}

	public override void ReloadState(ReloadStateParam reloadData)
	{
		_isHitOP = true;
		_runStateTime = 0f;
		_parent.ghostEffect.StopGhostFx();
		_parent.animator.Play(AnimationIndex.eAnimationIndex.SKILL_2, string.Empty);
		_parent.audioHandle.PlaySound ( stateData.atkSound );
    }

	public override void ExitState()
	{
		_parent.ghostEffect.StopGhostFx();
	}
}
