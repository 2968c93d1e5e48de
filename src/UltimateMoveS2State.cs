/*
 * Runs a KI-gated ultimate. EnterState spends KI, faces the enemy, plays sound and animation,
 * optionally vibrates, and spawns a charge aura at its offset if a prefab is set. ExcuseState
 * warns the opponent once during the charge window, and CheckNextState goes idle after endTime.
 * Any ReloadState call ends the move at once by switching to idle.
 */
using UnityEngine;
using MoreMountains.NiceVibrations;
using ControlFreak2;

public class UltimateMoveS2State : BasicState
{
    private PlayerControl _parent;

	private float _runStateTime;

	private UltimateMoveS2Data stateData;

	private int mNumSpawnedProjectile;

	private float mDeltaTime;

	private Vector3 atkDirection;

	public override void EnterState()
	{
		_parent.ForceFacingEnemy();
		_parent.KI -= stateData.kiCost;
		_parent.audioHandle.PlaySound (SoundIndex.SUPER_KAME_1);
		_parent.animator.Play(AnimationIndex.eAnimationIndex.NORMAL_SKILL_0, stateData.animationName);
		atkDirection = _parent.GetOpDirection();
		_runStateTime = 0f;
		mNumSpawnedProjectile = 0;
		// Spaces projectile spawns evenly between timeCreate and endTime: endTime 2, timeCreate
		// 0.5 and 4 projectiles give spawns 0.5 apart. numProjectile must exceed 1, because 1
		// makes the divisor zero.
		mDeltaTime = (stateData.endTime - stateData.projectile.timeCreate) / (stateData.numProjectile - 1);

		if (SingletonMono<DataManager>.I.isVibrateOn)
			MMVibrationManager.AndroidVibrate (1069, 1);
		if (!(stateData.chargeAuraPrefab.prefab != null))
			return;
		Transform _spawnAura = _parent.effectSpam.SpawnPrefab(stateData.chargeAuraPrefab.prefab);
		_spawnAura.position = _parent.CalculatorSpawnPosition(stateData.chargeAuraPrefab.offset);
	}

	public override void LoadData()
	{
		stateData = _parent.currentPowerData.ultimateMoveS2Data;
	}

	public override void ReloadState(ReloadStateParam reloadData)
	{
		_parent.ChangeState(_parent.idleState);
	}

    public override void ExcuseState()
    {
		if (!(_runStateTime < stateData.chargeEnergyTime) || _parent.canBeDashAtk)
			return;
		_parent._oppenent.AlertUltimateMove();
		_parent.canBeDashAtk = true;
	}

	public override bool CanEnterState()
	{
		if (!(_parent.KI >= stateData.kiCost))
			return false;
		return true;
	}

	public override void ExitState() {
		MMVibrationManager.AndroidCancelVibrations ();
	}

	public override void CheckNextState()
	{
		if (!(_runStateTime > stateData.endTime))
			return;
		_parent.ChangeState(_parent.idleState);
	}
}
