/*
 * Fires a ring of projectiles all at once after timeCreate. They are spaced evenly around the NPC,
 * starting from the direction to the opponent taken at entry, and each is placed 5 units out along
 * its own heading. Each shot carries a 1/numProjectile share of the hit data. The charge window
 * and the reload-to-idle behaviour match the other ultimates.
 */
using Spine.Unity;
using System;
using UnityEngine;

public class NPCUltimateMoveS3State : NPCUltimateMoveState
{
	private NpcControl _parent;
	private UltimateMoveS3Data stateData;

	private float _runStateTime;
	private Vector3 atkDirection;

	private bool isSpawnProjectile;

	public NPCUltimateMoveS3State(NpcControl fighter) : base(fighter)
	{
		_stateID = StateID.UltimateMoveStateID;
		_parent = fighter;
	}

	public override void LoadData()
	{
		stateData = _parent.currentPowerData.ultimateMoveS3Data;
	}

	public override void EnterState()
	{
		_parent.ForceFacingEnemy();
		_parent.KI -= stateData.kiCost;
		_parent.audioHandle.PlaySound(SoundIndex.FINAL_SKILL_CHARGE);
		_parent.animator.Play(AnimationIndex.eAnimationIndex.ULTIMATE_SKILL, stateData.animationName);
		isSpawnProjectile = false;
		atkDirection = _parent.GetOpDirection();
		_runStateTime = 0f;

		if(stateData.chargeAuraPrefab.prefab != null)
		{
			Transform ptcl = _parent.effectSpam.SpawnPrefab(stateData.chargeAuraPrefab.prefab);
			ptcl.position = _parent.CalculatorSpawnPosition(stateData.chargeAuraPrefab.offset);
		}
	}

	public override void ReloadState(ReloadStateParam reloadData)
	{
		_parent.ChangeState(_parent.idleState);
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

		if (stateData.projectile.timeCreate < _runStateTime && !isSpawnProjectile)
		{
			isSpawnProjectile = true;
			_parent.audioHandle.PlaySound(SoundIndex.FINAL_SKILL_LAUNCH);

			// Steps by 360 / numProjectile: four shots sit at 0, 90, 180 and 270 degrees.
			float degree = 0;
			for(int i = 0; i < stateData.numProjectile; i++)
			{
				Transform ptcl = _parent.effectSpam.SpawnPrefab(stateData.projectile.prefab);
				// Rotates about the z axis, in the 2D play plane. Normalizing keeps the 5-unit
				// offset an exact distance.
				var dir = Quaternion.Euler(0f,0f,degree) * atkDirection;
				dir.Normalize();
				// The spawn point with no offset, pushed 5 units out along this shot's heading.
				ptcl.position = _parent.CalculatorSpawnPosition(Vector3.zero) + (dir * 5);
				ptcl.right = dir;
				ptcl.GetComponent<BaseSkill>().StartSkill(_parent);
				// Each shot deals a 1/numProjectile share, so the full ring adds up to one hit.
				ptcl.GetComponent<BaseSkill>().SetHitData(HitDataIndexName.ULTIMATE_MOVE_0, 1.0f / stateData.numProjectile);
				degree += (360.0f / stateData.numProjectile);
			}

			SingletonMono<CameraFxHandle>.I.ShakeShort();
		}

		_runStateTime += Time.deltaTime;
	}

	public override bool CanEnterState()
	{
		if (_parent.KI >= stateData.kiCost)
			return true;

		return false;
	}

	public override void ExitState()
	{
		_parent.canBeDashAtk = false;
		_parent.aiControl.CompleteTask();
	}

	public override void CheckNextState()
	{
		// Leaves on time alone. Unlike S1 there is no push contest, and any reload already went to
		// idle.
		if (_runStateTime > stateData.endTime)
			_parent.ChangeState(_parent.idleState);
	}
}
