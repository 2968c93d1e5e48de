/*
 * Fires one ring of numProjectile projectiles at projectile.timeCreate, spread evenly around the
 * direction taken on entry, each started at once with ULTIMATE_MOVE_0 hit data scaled by
 * 1/numProjectile. EnterState spends KI, starts vibration and may spawn a charge aura, ExcuseState
 * manages the charge window and the burst, CheckNextState ends at endTime, and any ReloadState
 * call sends the fighter to idle.
 */
using UnityEngine;
using MoreMountains.NiceVibrations;

public class PlayerUltimateMoveS3State : PlayerUltimateMoveState {

	#region PRIVATE MEMBERS

	private PlayerControl _parent;
	private float _runStateTime;
	private UltimateMoveS3Data stateData;

	private Vector3 atkDirection;
	private bool isSpawnProjectile;
	#endregion

	public PlayerUltimateMoveS3State(PlayerControl fighter) : base(fighter) {
		_stateID = StateID.UltimateMoveStateID;
		_parent = fighter;
	}

	public override void LoadData() {
		stateData = _parent.currentPowerData.ultimateMoveS3Data;
	}

	public override void EnterState() {
		_parent.ForceFacingEnemy();
		_parent.KI -= stateData.kiCost;
		_parent.audioHandle.PlaySound(SoundIndex.FINAL_SKILL_CHARGE);
		_parent.animator.Play(AnimationIndex.eAnimationIndex.ULTIMATE_SKILL, stateData.animationName);
		isSpawnProjectile = false;
		atkDirection = _parent.GetOpDirection();
		_runStateTime = 0;
		if (SingletonMono<DataManager>.I.isVibrateOn) {
			MMVibrationManager.AndroidVibrate (10000, 1);
		}

		if (stateData.chargeAuraPrefab.prefab != null) {
			Transform cloneAura = _parent.effectSpam.SpawnPrefab (stateData.chargeAuraPrefab.prefab);
			cloneAura.position = _parent.CalculatorSpawnPosition (stateData.chargeAuraPrefab.offset);
		}
	}


	public override void ReloadState(ReloadStateParam reloadData) {
		_parent.ChangeState (_parent.idleState);
	}

	public override void ExcuseState ()
	{
		// canBeDashAtk stays true during the first chargeEnergyTime seconds, and the opponent is
		// alerted only when it flips on.
		if (_runStateTime < stateData.chargeEnergyTime) {
			if (!_parent.canBeDashAtk) {
				_parent._oppenent.AlertUltimateMove ();
			}
			_parent.canBeDashAtk = true;
		} else {
			_parent.canBeDashAtk = false;
		}
		if ( stateData.projectile.timeCreate < _runStateTime
			&& !isSpawnProjectile) {
			// The flag is set before the loop so the ring fires only once per entry.
			isSpawnProjectile = true;
			_parent.audioHandle.PlaySound (SoundIndex.FINAL_SKILL_LAUNCH);
			float angle = 0;
			for (int index = 0; index < stateData.numProjectile; index++) {
				Transform cloneProjectile = _parent.effectSpam.SpawnPrefab (stateData.projectile.prefab);
				// Each step rotates the entry direction about the z axis by 360/numProjectile
				// degrees: 4 projectiles go out at 0, 90, 180 and 270 degrees.
				Vector3 projectileDirection  = Quaternion.Euler (0, 0, angle) * atkDirection ;
				projectileDirection.Normalize ();
				// Every projectile starts 5 units out from the zero-offset spawn point along its
				// own direction, forming a ring around that point.
				cloneProjectile.position = _parent.CalculatorSpawnPosition (Vector3.zero) + projectileDirection * 5;
				cloneProjectile.right = projectileDirection;
				cloneProjectile.GetComponent<BaseSkill> ().StartSkill (_parent);
				cloneProjectile.GetComponent<BaseSkill> ().SetHitData (HitDataIndexName.ULTIMATE_MOVE_0,1f/stateData.numProjectile);
				angle += 360f / stateData.numProjectile;
			}

			SingletonMono<CameraFxHandle>.I.ShakeShort ();
		}

		_runStateTime += Time.deltaTime;
	}

	public override bool CanEnterState()
	{
		if (_parent.KI >= stateData.kiCost) {
			return true;
		}
		return false;
	}

	public override void ExitState() {
		// The base ends the dash-attack window and the vibration.
		base.ExitState ();
	}

	public override void CheckNextState () {
		if (_runStateTime > stateData.endTime ) {
			_parent.ChangeState (_parent.idleState);
		}
	}
}
