/*
 * Ultimate with a single projectile. The projectile is spawned and aimed at the opponent's current
 * position on the first frame, but started only after timeCreate, or on exit if that comes first.
 * While the run time is under chargeEnergyTime, the NPC is flagged as open to a dash attack, and
 * the opponent is alerted when the flag rises. ReloadState reports a clash result: a loss applies
 * the lose hit, an end returns to idle, and a hit starts a push contest that pushes the skill at
 * random intervals.
 */
using Spine.Unity;
using System;
using UnityEngine;

public class NPCUltimateMoveS1State : NPCUltimateMoveState 
{
	private NpcControl _parent;
	private UltimateMoveS1Data stateData;

	private float _runStateTime;
	private Vector3 atkDirection;

	private bool isSpawnProjectile;
	private bool hitUltimateMove;

	private BaseSkill superSkill;
	private bool mIsStartSkill;
	/// <summary>
	/// Not reset on entry. At its default of 0, the first push comes on the second contest frame:
	/// the first frame only decrements it below zero.
	/// </summary>
	private float _pushUltimateMoveSpd;

	public NPCUltimateMoveS1State(NpcControl fighter) : base(fighter)
	{
		_stateID = StateID.UltimateMoveStateID;
		_parent = fighter;
	}

	public override void LoadData()
	{
		stateData = _parent.currentPowerData.ultimateMoveS1Data;
	}

	public override void EnterState()
	{
		_parent.ForceFacingEnemy();
		_parent.KI -= stateData.kiCost;
		_parent.audioHandle.PlaySound(SoundIndex.FINAL_SKILL_CHARGE);
		_parent.animator.Play(AnimationIndex.eAnimationIndex.ULTIMATE_SKILL, stateData.animationName);
		atkDirection = _parent.GetOpDirection();
		_runStateTime = 0f;
		isSpawnProjectile = false;
		hitUltimateMove = false;
		mIsStartSkill = false;
	}

	public override void ReloadState(ReloadStateParam reloadData)
	{
		if (reloadData != null)
		{
			// Expects a SuperSkillReloadParam. The checks take priority in order: loss, then end,
			// then hit.
			SuperSkillReloadParam reloadSkill = reloadData as SuperSkillReloadParam;
			if (reloadSkill.isLosehitFight)
			{
				InGameGUI.I.pushBtn.SetActive(false);
				_parent.OnGetHit(_parent.GetHitData(HitDataIndexName.ULTIMATE_MOVE_LOSE), Vector3.zero);
			} else if (reloadSkill.isEndSkill)
			{
				_parent.ChangeState(_parent.idleState);
			} else if (reloadSkill.isHitSuperSkill)
			{
				hitUltimateMove = true;
				InGameGUI.I.pushBtn.SetActive(true);
			}
		}
	}

	public override void ExcuseState()
	{
		// Dash Atk Logic
		if(_runStateTime < stateData.chargeEnergyTime)
		{
			if(!_parent.canBeDashAtk)
			{
				// Alerts only when the flag turns on, not on every frame of the charge window.
				_parent._oppenent.AlertUltimateMove();
			}
			_parent.canBeDashAtk = true;
		}
		else
		{
			_parent.canBeDashAtk = false;
		}

		// Projectile Logic
		if (!isSpawnProjectile)
		{
			_parent.audioHandle.PlaySound(SoundIndex.FINAL_SKILL_LAUNCH);
			Transform ptcl = _parent.effectSpam.SpawnPrefab(stateData.projectile.prefab);
			ptcl.position = _parent.CalculatorSpawnPosition(stateData.projectile.offset);
			var direction = _parent._oppenent.transform.position - ptcl.position;
			ptcl.right = direction.normalized;
			superSkill = ptcl.GetComponent<BaseSkill>();
			
			isSpawnProjectile = true;
			SingletonMono<CameraFxHandle>.I.ShakeNormalWithFlash();
		}

		if (stateData.projectile.timeCreate < _runStateTime && !mIsStartSkill)
		{
			mIsStartSkill = true;
			superSkill.StartSkill(_parent);
		}

		if (hitUltimateMove)
		{
			if (_pushUltimateMoveSpd < 0)
			{
				// After each push, waits a random 0 to 0.4 s before the next one.
				_pushUltimateMoveSpd = UnityEngine.Random.Range(0, 0.4f);
				superSkill.OwnerPushSpeed(stateData.pushSpeed);
			}
			else
				_pushUltimateMoveSpd -= Time.deltaTime;
				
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
		// Makes sure the spawned skill is started even if the state is left before timeCreate.
		if (!mIsStartSkill && superSkill != null)
		{
			mIsStartSkill = true;
			superSkill.StartSkill(_parent);
		}
		_parent.canBeDashAtk = false;
		_parent.aiControl.CompleteTask();
	}

	public override void CheckNextState()
	{
		// During a push contest this check never fires, so leaving the state depends on
		// ReloadState.
		if (!hitUltimateMove && _runStateTime > stateData.endTime)
			_parent.ChangeState(_parent.idleState);
	}
}
