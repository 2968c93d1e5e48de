/*
 * Ultimate that fires numProjectile shots spaced evenly from timeCreate toward endTime. Each shot
 * carries a 1/numProjectile share of the hit data and can take a random vertical offset. It keeps
 * the same charge window as the other ultimates, and any reload sends the NPC straight to idle.
 */
using Spine.Unity;
using System;
using UnityEngine;


public class NPCUltimateMoveS2State : NPCUltimateMoveState
{
	private NpcControl _parent;
	private UltimateMoveS2Data stateData;

	private float _runStateTime;
	private Vector3 atkDirection;

	private int mNumSpawnedProjectile;
	private float mDeltaTime;

	public NPCUltimateMoveS2State(NpcControl fighter) : base(fighter)
	{
		_stateID = StateID.UltimateMoveStateID;
		_parent = fighter;
	}

	public override void LoadData()
	{
		stateData = _parent.currentPowerData.ultimateMoveS2Data;
	}

	public override void EnterState()
	{
		_parent.ForceFacingEnemy();
		_parent.KI -= stateData.kiCost;
		_parent.audioHandle.PlaySound(SoundIndex.FINAL_SKILL_CHARGE);
		_parent.animator.Play(AnimationIndex.eAnimationIndex.ULTIMATE_SKILL, stateData.animationName);
		atkDirection = _parent.GetOpDirection();
		_runStateTime = 0f;

		mNumSpawnedProjectile = 0;
		// Gap between shots; e.g. create 1, end 3, 4 shots gives 0.5 s, the last before endTime.
		mDeltaTime = ((stateData.endTime - stateData.projectile.timeCreate) / stateData.numProjectile);

		if(stateData.chargeAuraPrefab.prefab != null)
		{
			Transform ptcl = _parent.effectSpam.SpawnPrefab(stateData.chargeAuraPrefab.prefab);
			ptcl.position = _parent.CalculatorSpawnPosition(stateData.chargeAuraPrefab.offset);
		}
	}

	public override bool CanEnterState()
	{
		if (_parent.KI >= stateData.kiCost)
			return true;

		return false;
	}

	public override void ExcuseState()
	{
		// Dash Atk Logic
		if (_runStateTime < stateData.chargeEnergyTime)
		{
			if (!_parent.canBeDashAtk)
			{
				_parent._oppenent.AlertUltimateMove();
			}
			_parent.canBeDashAtk = true;
		}
		else
		{
			_parent.canBeDashAtk = false;
		}

		// Projectile Logic
		if (stateData.projectile.timeCreate + mDeltaTime * mNumSpawnedProjectile < _runStateTime && mNumSpawnedProjectile < stateData.numProjectile)
		{
			_parent.audioHandle.PlaySound(SoundIndex.FINAL_SKILL_LAUNCH);
			Transform ptcl = _parent.effectSpam.SpawnPrefab(stateData.projectile.prefab);
			if(stateData.randomPos)
				ptcl.position = _parent.CalculatorSpawnPosition(new Vector3(stateData.projectile.offset.x, stateData.projectile.offset.y * UnityEngine.Random.Range(-1f, 2f), stateData.projectile.offset.z));
			else
				ptcl.position = _parent.CalculatorSpawnPosition(stateData.projectile.offset);
			// Uses the direction taken at entry, so later shots do not follow the opponent.
			ptcl.right = atkDirection;

			ptcl.GetComponent<BaseSkill>().StartSkill(_parent);
			// Splits the hit data so all shots together add up to one full hit.
			ptcl.GetComponent<BaseSkill>().SetHitData(HitDataIndexName.ULTIMATE_MOVE_0, 1.0f / stateData.numProjectile);
			SingletonMono<CameraFxHandle>.I.ShakeShort();
			mNumSpawnedProjectile++;
		}

		_runStateTime += Time.deltaTime;
	}

	public override void ReloadState(ReloadStateParam reloadData)
	{
		_parent.ChangeState(_parent.idleState);
	}

	public override void ExitState()
	{
		_parent.canBeDashAtk = false;
		_parent.aiControl.CompleteTask();
	}

	public override void CheckNextState()
	{
		// Shots still pending when endTime passes are not fired, because the state leaves for
		// idle.
		if (_runStateTime > stateData.endTime)
			_parent.ChangeState(_parent.idleState);
	}
}
