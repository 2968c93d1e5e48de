/*
 * Fires a volley of numProjectile projectiles spaced evenly between projectile.timeCreate and
 * endTime, each started at once along the direction taken on entry with ULTIMATE_MOVE_0 hit data
 * scaled by 1/numProjectile. EnterState spends KI, starts vibration and may spawn a charge aura;
 * ExcuseState handles the charge window and the shots; any ReloadState call sends the fighter to
 * idle. LoadData must run before CanEnterState or EnterState read stateData.
 */
using UnityEngine;
using MoreMountains.NiceVibrations;

public class PlayerUltimateMoveS2State : PlayerUltimateMoveState {

	#region PRIVATE MEMBERS

	private PlayerControl _parent;
	private float _runStateTime;
	private UltimateMoveS2Data stateData;

	private int mNumSpawnedProjectile;
	private float mDeltaTime;

	private Vector3 atkDirection;
	#endregion

	public PlayerUltimateMoveS2State(PlayerControl fighter) : base(fighter) {
		_stateID = StateID.UltimateMoveStateID;
		_parent = fighter;
	}

	public override void LoadData() {
		stateData = _parent.currentPowerData.ultimateMoveS2Data;
	}

	public override void EnterState() {
		_parent.ForceFacingEnemy();
		_parent.KI -= stateData.kiCost;
		_parent.audioHandle.PlaySound(SoundIndex.FINAL_SKILL_CHARGE);
		_parent.animator.Play(AnimationIndex.eAnimationIndex.ULTIMATE_SKILL, stateData.animationName);
		atkDirection = _parent.GetOpDirection();
		_runStateTime = 0;
		mNumSpawnedProjectile = 0;
		// Spacing between shots, e.g. endTime 2.5, timeCreate 0.5, 4 shots gives 0.5 s, so the
		// last shot leaves before endTime ends the state.
		mDeltaTime = (stateData.endTime - stateData.projectile.timeCreate) / stateData.numProjectile;
		if (SingletonMono<DataManager>.I.isVibrateOn) {
			MMVibrationManager.AndroidVibrate (10000, 1);
		}

		// The charge aura is optional; a null prefab skips it.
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
		if (_runStateTime < stateData.chargeEnergyTime) {
			if (!_parent.canBeDashAtk) {
				_parent._oppenent.AlertUltimateMove ();
			}
			_parent.canBeDashAtk = true;
		} else {
			_parent.canBeDashAtk = false;
		}
		// At most one shot per frame: shot n fires once runtime passes timeCreate plus n spacings,
		// and the count check stops after the last, so with numProjectile 0 nothing fires.
		if ( stateData.projectile.timeCreate + mDeltaTime * mNumSpawnedProjectile < _runStateTime
			&& mNumSpawnedProjectile < stateData.numProjectile) {
			_parent.audioHandle.PlaySound (SoundIndex.FINAL_SKILL_LAUNCH);

			Transform cloneProjectile = _parent.effectSpam.SpawnPrefab (stateData.projectile.prefab);

			if (stateData.randomPos) {
				// With randomPos only the y offset is scaled, by a random factor between -1 and 2;
				// offset.y 1.5 becomes a value from -1.5 to 3.
				cloneProjectile.position = _parent.CalculatorSpawnPosition (new Vector3(stateData.projectile.offset.x, stateData.projectile.offset.y * Random.Range(-1f, 2f),
					stateData.projectile.offset.z));
			} else {
				cloneProjectile.position = _parent.CalculatorSpawnPosition (stateData.projectile.offset);
			}
			cloneProjectile.right = atkDirection;

			cloneProjectile.GetComponent<BaseSkill> ().StartSkill (_parent);

			// Each shot's hit data is scaled by 1/numProjectile: with 4 shots the factor is 0.25.
			cloneProjectile.GetComponent<BaseSkill> ().SetHitData (HitDataIndexName.ULTIMATE_MOVE_0,1f/stateData.numProjectile);

			SingletonMono<CameraFxHandle>.I.ShakeShort ();
			mNumSpawnedProjectile++;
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
