/*
 * Runs a KI-gated ultimate. CanEnterState requires KI of at least kiCost, and EnterState spends
 * it, faces the enemy, plays sound and animation, optionally vibrates, and spawns a charge aura if
 * its prefab is set. ExcuseState warns the opponent during the charge window, with canBeDashAtk
 * limiting this to one warning until it is cleared elsewhere.
 */
using UnityEngine;
using MoreMountains.NiceVibrations;
using ControlFreak2;

public class UltimateMoveS3State : BasicState
{
    private PlayerControl _parent;

	private float _runStateTime;

	private UltimateMoveS3Data stateData;

	private Vector3 atkDirection;

    private bool isSpawnProjectile;

	public override void LoadData()
	{
		stateData = _parent.currentPowerData.ultimateMoveS3Data;
	}

    public override void EnterState()
    {
		_parent.ForceFacingEnemy();
		_parent.KI -= stateData.kiCost;
		_parent.audioHandle.PlaySound (SoundIndex.NORMAL_BIG_1);
		_parent.animator.Play(AnimationIndex.eAnimationIndex.ULTIMATE_MOVE_2, stateData.animationName);
		isSpawnProjectile = false;
		atkDirection=_parent.GetOpDirection();
		_runStateTime = 0f;

		if (SingletonMono<DataManager>.I.isVibrateOn)
			MMVibrationManager.AndroidVibrate (-923, 1);
		// A missing aura prefab only skips the aura, because the KI cost, sound and animation
		// above have already been applied.
		if (!(stateData.chargeAuraPrefab.prefab != null))
			return;
		Transform _spawnAura = _parent.effectSpam.SpawnPrefab(stateData.chargeAuraPrefab.prefab);
		_spawnAura.position = _parent.CalculatorSpawnPosition(stateData.chargeAuraPrefab.offset);
	}

	/// <summary>
	/// Any reload, whatever its parameter, cancels the move into idle.
	/// </summary>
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

	public override void ExitState()
	{
		MMVibrationManager.AndroidCancelVibrations ();
	}

	public override void CheckNextState()
	{
		if (!(_runStateTime > stateData.endTime))
			return;
		_parent.ChangeState(_parent.idleState);
	}
}
