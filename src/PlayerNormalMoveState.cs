/*
 * Runs a fighter's normal skill: entry spends KI, turns toward the enemy and plays one of two hand
 * animations, then each frame ExcuseState advances a timer that spawns a particle effect and a
 * projectile once each at their configured times, and CheckNextState returns to idle after
 * endTime. LoadData must run first, since it sets stateData and registers both prefabs with the
 * effect pool that the spawns draw from.
 */
using UnityEngine;

public class PlayerNormalMoveState : BasicState {

	#region PRIVATE MEMBERS

	private PlayerControl _parent;
	/// <summary>
	/// Toggled on every exit, so consecutive uses alternate animations; it starts false, so the
	/// first use plays NORMAL_SKILL_1.
	/// </summary>
	private bool isLeftHand;
	private float _runStateTime;
	private NormalMoveData stateData;

	private bool isSpawnParticle;
	private bool isSpawnProjectile;

	#endregion

	public PlayerNormalMoveState(PlayerControl fighter) {
		_stateID = StateID.NormalMoveStateID;
		_parent = fighter;
	}

	public override void LoadData() {
		stateData = _parent.currentPowerData.normalMoveData;
		_parent.effectSpam.AddNewPrefab(stateData.projectile.prefab, 5, 10);
		_parent.effectSpam.AddNewPrefab(stateData.particleFx.prefab, 3, 10);
	}

	public override bool CanEnterState()
	{
		// Equal KI is enough: KI 30 with kiCost 30 may enter and leaves 0 after EnterState.
		if (_parent.KI >= stateData.kiCost) {
			return true;
		}
		return false;
	}

	public override void EnterState()
	{
		_parent.KI-=stateData.kiCost;
		_parent.ForceFacingEnemy();
		_parent.audioHandle.PlaySound(SoundIndex.NORMAL_SKILL);

		if(isLeftHand){
			_parent.animator.Play(AnimationIndex.eAnimationIndex.NORMAL_SKILL_0);
		}
		else{
			_parent.animator.Play(AnimationIndex.eAnimationIndex.NORMAL_SKILL_1);
		}

		isSpawnParticle = false;
		isSpawnProjectile = false;

		_runStateTime = 0;
	}

	private void SpawnParticleFX () {
		Transform clonePFx = _parent.effectSpam.SpawnPrefab (stateData.particleFx.prefab);
		clonePFx.position = _parent.CalculatorSpawnPosition (stateData.particleFx.offset);
		clonePFx.right = _parent.GetOpDirection ();
	}

	private void SpawnProjectile () {
		Transform cloneProjectile = _parent.effectSpam.SpawnPrefab (stateData.projectile.prefab);
		cloneProjectile.position = _parent.CalculatorSpawnPosition (stateData.projectile.offset);
		cloneProjectile.right = _parent.GetOpDirection ();
		// The projectile's BaseSkill is started with this fighter as owner only after it has been
		// placed and aimed.
		cloneProjectile.GetComponent<BaseSkill> ().StartSkill (_parent);
	}


	public override void CheckNextState () {
		if (_runStateTime > stateData.endTime) {
			_parent.ChangeState (_parent.idleState);
		}
	}


	public override void ExitState()
	{
		isLeftHand = !isLeftHand;

	}

	public override void ExcuseState ()
	{
		_runStateTime += Time.deltaTime;

		if (_runStateTime > stateData.particleFx.timeCreate && !isSpawnParticle) {
			SpawnParticleFX ();
			isSpawnParticle = true;
		}

		if (_runStateTime > stateData.projectile.timeCreate && !isSpawnProjectile) {
			SpawnProjectile ();
			isSpawnProjectile = true;
		}
	}
}
