/*
 * Runs a KI-gated ultimate that spawns a projectile plus optional prepare and aura effects from
 * stateData. EnterState spends KI, aims at the opponent, and resets the spawn indexes and flags,
 * and ExcuseState warns the opponent once during the charge window. Spawned effects that don't
 * destroy themselves are kept in prepareFxSpawn or auraFxSpawn so they can be despawned later:
 * prepare effects when the projectile fires, everything else in ExitState. ReloadState can make
 * the player take the ULTIMATE_MOVE_0 hit, and CheckNextState goes idle after endTime unless
 * hitUltimateMove is set.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using MoreMountains.NiceVibrations;
using ControlFreak2;

public class UltimateMoveState2 : BasicState
{
    private PlayerControl _parent;

	private float _runStateTime;

	private UltimateMoveData stateData;

    private List<Transform> prepareFxSpawn;

    private List<Transform> auraFxSpawn;

    private bool isSpawnProjectile;

    private int spawnPrepareFxIndex;
    private int spawnAuraFxIndex;

	private Vector3 atkDirection;

	private bool hitUltimateMove;

	BaseSkill superSkill;

    private void SpawnProjectile ()
    {
		Transform _spawn;
		_parent.audioHandle.PlaySound (SoundIndex.SUPER_KAME_1);
		_spawn = _parent.effectSpam.SpawnPrefab (stateData.projectile.prefab);
		_spawn.position = _parent.CalculatorSpawnPosition (stateData.projectile.offset);
		// Setting transform.right points the prefab's local x axis along atkDirection, so it faces
		// the opponent direction captured in EnterState.
		_spawn.right = atkDirection;
		superSkill = _spawn.GetComponent<BaseSkill> ();
		superSkill.StartSkill (_parent);
		if (superSkill as KiBlast != null)
			superSkill.SetHitData (HitDataIndexName.ULTIMATE_MOVE_0, 583f);
		// The projectile joins auraFxSpawn rather than a list of its own, so ExitState despawns it
		// along with the aura effects.
		if (!stateData.projectile.isAutoDestroy)
			auraFxSpawn.Add (_spawn);
		// Prepare effects end once the projectile fires, and clearing the list keeps ExitState
		// from despawning them a second time.
		if (prepareFxSpawn.Count <= 0)
			return;
        _parent.effectSpam.DespawnPrefabs(prepareFxSpawn);
        prepareFxSpawn.Clear();
    }

	public override void LoadData()
	{
		stateData = _parent.currentPowerData.ultimateMoveData;
		AddPrefabs();
	}

    public override void EnterState()
    {
		_parent.ForceFacingEnemy();
		_parent.KI -= stateData.kiCost;
		_parent.audioHandle.PlaySound (SoundIndex.ULTIMATE_1);
		_parent.animator.Play(AnimationIndex.eAnimationIndex.ULTIMATE_SKILL_0, stateData.animationName);
		atkDirection = _parent.GetOpDirection();
		_runStateTime = 0f;
		spawnAuraFxIndex = 0;
		spawnPrepareFxIndex = 0;
		isSpawnProjectile = false;
		hitUltimateMove = false;

		if (SingletonMono<DataManager>.I.isVibrateOn)
			MMVibrationManager.AndroidVibrate (1226, 1);
	}

	public override void ReloadState(ReloadStateParam reloadData)
	{
		SuperSkillReloadParam superSkillReloadParam;
		if (reloadData == null)
			return;
		superSkillReloadParam = reloadData as SuperSkillReloadParam;
		if (superSkillReloadParam == null || !superSkillReloadParam.isLosehitFight)
			return;
		SingletonMono<InGameGUI>.I.pushBtn.SetActive (false);
		_parent.OnGetHit(_parent.GetHitData(HitDataIndexName.ULTIMATE_MOVE_0), Vector3.zero);
	}

    private void SpawnAuraEffect (int _index)
    {
		while (true)
		{
			Transform _spawn;
			_spawn = _parent.effectSpam.SpawnPrefab (stateData.auraFx [_index].prefab);
			_spawn.position = _parent.CalculatorSpawnPosition (stateData.auraFx [_index].offset);
			_spawn.right = atkDirection;
			// Only effects that don't auto-destroy are tracked, while self-destroying ones are
			// left to finish on their own.
			if (!stateData.auraFx [_index].isAutoDestroy)
				auraFxSpawn.Add (_spawn);
			break;
		}
        
    }

    private void SpawnPrepareEffect (int _index)
    {
		while (true)
		{
			Transform _spawn;
			_spawn = _parent.effectSpam.SpawnPrefab (stateData.prepareFx [_index].prefab);
			_spawn.position = _parent.CalculatorSpawnPosition (stateData.prepareFx [_index].offset);
			_spawn.right = atkDirection;
			if (!stateData.prepareFx [_index].isAutoDestroy)
				prepareFxSpawn.Add (_spawn);
			break;
		}
    }

	public override void ExitState() {
		// Clearing canBeDashAtk lets the next ultimate's charge window warn the opponent again,
		// since ExcuseState skips the warning while it is true.
		_parent.canBeDashAtk = false;
		if (auraFxSpawn.Count > 0)
		{
			_parent.effectSpam.DespawnPrefabs (auraFxSpawn);
			auraFxSpawn.Clear();
		}
		if (prepareFxSpawn.Count > 0)
		{
			_parent.effectSpam.DespawnPrefabs (prepareFxSpawn);
			prepareFxSpawn.Clear();
		}

		MMVibrationManager.AndroidCancelVibrations ();
	}

	public override bool CanEnterState()
	{
		if (!(_parent.KI >= stateData.kiCost))
			return false;
		return true;
	}

    private void AddPrefabs ()
    {
		int _length = stateData.prepareFx.Length;
		int _index = 0;
	}

	public override void CheckNextState()
	{
		if (hitUltimateMove || !(_runStateTime > stateData.endTime))
			return;
		_parent.ChangeState(_parent.idleState);
	}

    public override void ExcuseState()
    {
		if (!(_runStateTime < stateData.chargeEnergyTime) || _parent.canBeDashAtk)
			return;
		_parent._oppenent.AlertUltimateMove();
		_parent.canBeDashAtk = true;
	}
}
