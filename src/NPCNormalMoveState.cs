/*
 * Plays one basic attack and alternates the two hand animations between uses. Entry pays KI, faces
 * the enemy, and starts sound and animation. Each frame a timer then releases the particle effect
 * and the projectile, once each, at their configured times. After endTime the AI chooses what
 * follows. ResetMove restarts the attack in place without an exit and re-entry.
 */
using Spine.Unity;
using UnityEngine;

public class NPCNormalMoveState : BasicState
{
	private NpcControl _parent;

	/// <summary>
	/// Flipped in ExitState and ResetMove, never in EnterState. The first entry therefore sees
	/// false and plays NORMAL_SKILL_1.
	/// </summary>
	private bool isLeftHand;
	private float _runStateTime;

	private NormalMoveData stateData;

	private bool isSpawnParticle;
	private bool isSpawnProjectile;

	public NPCNormalMoveState(NpcControl fighter)
	{
		_stateID = StateID.NormalMoveStateID;
		_parent = fighter;
	}

	public override void LoadData()
	{
		stateData = _parent.currentPowerData.normalMoveData;
		// Registers both prefabs with the effect spawner, so SpawnPrefab can produce them later.
		_parent.effectSpam.AddNewPrefab(stateData.projectile.prefab, 5, 10);
		_parent.effectSpam.AddNewPrefab(stateData.particleFx.prefab, 3, 10);
	}

	public override void EnterState()
	{
		_parent.KI -= stateData.kiCost;
		_parent.ForceFacingEnemy();
		_parent.audioHandle.PlaySound(SoundIndex.NORMAL_SKILL);
		if (isLeftHand)
			_parent.animator.Play(AnimationIndex.eAnimationIndex.NORMAL_SKILL_0, string.Empty);
		else
			_parent.animator.Play(AnimationIndex.eAnimationIndex.NORMAL_SKILL_1, string.Empty);

		isSpawnParticle = false;
		isSpawnProjectile = false;
		_runStateTime = 0;
	}

	public override void ExcuseState()
	{
		_runStateTime += Time.deltaTime;

		// The timer is already advanced by this frame's deltaTime, so a timeCreate of 0 still
		// fires on the first frame.
		if(_runStateTime > stateData.particleFx.timeCreate && !isSpawnParticle)
		{
			SpawnParticleFX();
			isSpawnParticle = true;
		}

		if(_runStateTime > stateData.projectile.timeCreate && !isSpawnProjectile)
		{
			SpawnProjectile();
			isSpawnProjectile = true;
		}
	}

	public override void CheckNextState()
	{
		if (_runStateTime > stateData.endTime)
			_parent.aiControl.NormalMoveThinging();
	}

	public override void ExitState()
	{
		isLeftHand = !isLeftHand;
	}

	public override bool CanEnterState()
	{
		// Equality passes, so a cast can bring KI to exactly zero.
		if (_parent.KI >= stateData.kiCost)
			return true;

		return false;
	}

	public void ResetMove()
	{
		// Flips the hand itself because no ExitState runs between repeated attacks. The rest
		// mirrors EnterState.
		isLeftHand = !isLeftHand;
		_parent.KI -= stateData.kiCost;
		_parent.ForceFacingEnemy();
		_parent.audioHandle.PlaySound(SoundIndex.NORMAL_SKILL);
		if (isLeftHand)
			_parent.animator.Play(AnimationIndex.eAnimationIndex.NORMAL_SKILL_0, string.Empty);
		else
			_parent.animator.Play(AnimationIndex.eAnimationIndex.NORMAL_SKILL_1, string.Empty);

		isSpawnParticle = false;
		isSpawnProjectile = false;
		_runStateTime = 0;
	}

	private void SpawnParticleFX()
	{
		Transform ptcl = _parent.effectSpam.SpawnPrefab(stateData.particleFx.prefab);
		ptcl.position = _parent.CalculatorSpawnPosition(stateData.particleFx.offset);
		// Rotates the effect so its local x axis points along the skill direction.
		ptcl.right = _parent.GetSkillDirection();
	}

	private void SpawnProjectile()
	{
		Transform ptcl = _parent.effectSpam.SpawnPrefab(stateData.projectile.prefab);
		ptcl.position = _parent.CalculatorSpawnPosition(stateData.projectile.offset);
		ptcl.right = _parent.GetSkillDirection();

		// Only the projectile is started with the owner; the particle effect is purely visual.
		ptcl.GetComponent<BaseSkill>().StartSkill(_parent);
	}
}
