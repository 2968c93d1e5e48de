/*
 * Runs a dash attack: EnterState aims along the attack direction at spdMax speed, ExcuseState
 * moves the fighter while the speed decays, and ReloadState marks a hit, which stops the dash,
 * plays the strike animation and switches the idle timeout from endMoveTime to endAtkTime. The
 * ghost trail runs only during the dash and is stopped on a hit, after moveTime, and on exit.
 */
using UnityEngine;

public class PlayerSuperMoveState : BasicState {

	#region PRIVATE MEMBERS
	private PlayerControl _parent;
	private float _runStateTime;
	private float _pushSpeed;
	private Vector2 _atkDirection = Vector2.zero;
	private bool _isHitOP ;
	private SuperMoveData stateData;
	#endregion

	public PlayerSuperMoveState (PlayerControl fighter) {
		_stateID = StateID.SuperMoveStateID;
		_parent = fighter;
	}

	public override void ReloadState (ReloadStateParam reloadData) {
		_isHitOP = true;
		_runStateTime = 0;
		_parent.ghostEffect.StopGhostFx ();
		_parent.animator.Play (AnimationIndex.eAnimationIndex.SUPER_ATK);
		_parent.audioHandle.PlaySound (stateData.atkSound);
	}

	public override void ExitState () {
		_parent.ghostEffect.StopGhostFx ();
	}

	public override void LoadData() {
		stateData = _parent.currentPowerData.superMoveData;
	}

	public override void EnterState()
	{
		_runStateTime = 0;
		_pushSpeed = stateData.spdMax;
		_atkDirection = _parent.GetAtkDirection ();
		_isHitOP = false;
		_parent.animator.Play (AnimationIndex.eAnimationIndex.SUPER_ATK_DASH);
		_parent.ghostEffect.RunGhostFx (_parent.currentPowerData.ghostColor);
		_parent.audioHandle.PlaySound (stateData.pushSound);
		SingletonMono<CameraFxHandle>.I.ShakeShort ();
	}

	public override void ExcuseState() {
		if (!_isHitOP && _runStateTime < stateData.moveTime) {
			// This is already a per-frame displacement: direction times speed times frame time.
			Vector2 velocity = _atkDirection * _pushSpeed * Time.deltaTime;
			_parent.moveHandler.moveATK(velocity);
			if (_pushSpeed > 0) {
				// Speed decays in proportion to itself: spdMax 100, friction 5 and 0.02 s frames
				// give 100, 90, 81.
				_pushSpeed -= stateData.friction * _pushSpeed * Time.deltaTime;
			}
			else
				_pushSpeed = 0;
		}
		else {
			_parent.ghostEffect.StopGhostFx ();
		}
		_runStateTime += Time.deltaTime;
	}


	public override void CheckNextState () {
		if (_isHitOP) {
			if (_runStateTime > stateData.endAtkTime) {
				_parent.ChangeState (_parent.idleState);
			}
		} else {
			if (_runStateTime > stateData.endMoveTime) {
				_parent.ChangeState (_parent.idleState);
			}
		}
	}
}
