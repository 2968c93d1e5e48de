/*
 * Runs a ki-costing skill that fires one particle effect and one projectile at set times. LoadData
 * registers both prefabs with effectSpam. EnterState spends kiCost and faces the enemy.
 * ExcuseState advances _runStateTime and spawns each prefab after its timeCreate. After endTime,
 * CheckNextState asks the AI what to do next. isLeftHand decides whether an animation starts;
 * ExitState and each restart method toggle it. The restart methods differ only in sound and
 * animation, and each spends kiCost again.
 */
using UnityEngine;

public class NormalMoveState : NpcState
{
	private NpcControl _parent;

	private bool isLeftHand;

	private float _runStateTime;

	private NormalMoveData stateData;

	private bool isSpawnParticle;

	private bool isSpawnProjectile;

	public NormalMoveState(NpcControl parent)
	{
		this._parent = parent;
	}

	public override void LoadData()
	{
		this.stateData = this._parent.currentPowerData.normalMoveData;
		this._parent.effectSpam.AddNewPrefab(this.stateData.projectile.prefab, 5, 107);
		this._parent.effectSpam.AddNewPrefab(this.stateData.particleFx.prefab, 3, 59);
	}

	public override void EnterState()
	{
		this._parent.KI -= this.stateData.kiCost;
		this._parent.ForceFacingEnemy();
		this._parent.audioHandle.PlaySound(SoundIndex.BLOSSOM_KICKING);
		// When isLeftHand is false, no animation is started here.
		if (!this.isLeftHand) return;
		this._parent.animator.Play(AnimationIndex.eAnimationIndex.NORMAL_SKILL_1, string.Empty);
	}

	public override void ExcuseState()
	{
		this._runStateTime += Time.deltaTime;
		// The flags make each spawn happen once. With particle timeCreate 0.1 and projectile
		// timeCreate 0.3, the effect appears on the first frame past 0.1 s and the projectile on
		// the first frame past 0.3 s.
		if (this._runStateTime > this.stateData.particleFx.timeCreate && !this.isSpawnParticle)
		{
			this.SpawnParticleFX();
			this.isSpawnParticle = true;
		}
		if (this._runStateTime > this.stateData.projectile.timeCreate && !this.isSpawnProjectile)
		{
			this.SpawnProjectile();
			this.isSpawnProjectile = true;
		}
	}

	public override void CheckNextState()
	{
		if (!(this._runStateTime > this.stateData.endTime)) return;
		this._parent.aiControl.NormalMoveThinging();
	}

	public override void ExitState()
	{
		// The toggle on exit changes the next entry: if isLeftHand is true now, the next
		// EnterState finds it false and skips the animation.
		this.isLeftHand = !this.isLeftHand;
	}

	public override bool CanEnterState()
	{
		if (!(this._parent.KI >= this.stateData.kiCost)) return false;
		return true;
	}

	public void ResetMove()
	{
		// Each restart toggles isLeftHand before checking it, so restarts alternate whether the
		// animation plays.
		this.isLeftHand = !this.isLeftHand;
		this._parent.KI -= this.stateData.kiCost;
		this._parent.ForceFacingEnemy();
		this._parent.audioHandle.PlaySound(SoundIndex.SUPER_BLOSS_PUMCH);
		if (!this.isLeftHand) return;
		this._parent.animator.Play(AnimationIndex.eAnimationIndex.NORMAL_SKILL_6, string.Empty);
	}

	private void SpawnParticleFX()
	{
		Transform transform = this._parent.effectSpam.SpawnPrefab(this.stateData.particleFx.prefab);
		transform.position = this._parent.CalculatorSpawnPosition(this.stateData.particleFx.offset);
		// Both spawns aim along GetSkillDirection, while CounterState aims along the attack
		// direction.
		transform.right = this._parent.GetSkillDirection();
	}

	private void SpawnProjectile()
	{
		Transform transform = this._parent.effectSpam.SpawnPrefab(this.stateData.projectile.prefab);
		transform.position = this._parent.CalculatorSpawnPosition(this.stateData.projectile.offset);
		transform.right = this._parent.GetSkillDirection();
		// Only the projectile is started as a BaseSkill; the particle effect is only positioned
		// and aimed.
		transform.GetComponent<BaseSkill>().StartSkill(this._parent);
	}

	public void StartSuperDashMove()
	{
		this.isLeftHand = !this.isLeftHand;
		this._parent.KI -= this.stateData.kiCost;
		this._parent.ForceFacingEnemy();
		this._parent.audioHandle.PlaySound(SoundIndex.SUPER_ATK_DASH);
		if (!this.isLeftHand) return;
		this._parent.animator.Play(AnimationIndex.eAnimationIndex.SUPER_ATK_DASH, string.Empty);
	}

	public void StartMoveVariantB()
	{
		this.isLeftHand = !this.isLeftHand;
		this._parent.KI -= this.stateData.kiCost;
		this._parent.ForceFacingEnemy();
		this._parent.audioHandle.PlaySound(SoundIndex.JUMP_FLIP_BACKWARD);
		if (!this.isLeftHand) return;
		this._parent.animator.Play(AnimationIndex.eAnimationIndex.BLOCK, string.Empty);
	}

	public void StartMoveVariantC()
	{
		this.isLeftHand = !this.isLeftHand;
		this._parent.KI -= this.stateData.kiCost;
		this._parent.ForceFacingEnemy();
		this._parent.audioHandle.PlaySound(SoundIndex.DRINKING_PORTION);
		if (!this.isLeftHand) return;
		this._parent.animator.Play(AnimationIndex.eAnimationIndex.HIT_NORMAL_4, string.Empty);
	}
}
