/*
 * Runs a counter in two phases. EnterState plays the prepare animation, ghost effect and sound,
 * and sets the parent's canCounterAtk flag, which ExitState clears. ReloadState switches to the
 * active phase: it plays the counter animation, faces the enemy and stops the ghost effect. Once
 * active and past counterTime, CheckNextState hands control to the AI. SpawnProjectile and SpawnFX
 * spawn the prefab of an indexed entry through effectSpam, place it at that entry's offset and aim
 * it along the attack direction.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class CounterState : NpcState
{
	private NpcControl _parent;

	private float _runStateTime;

	private float _counterSpeed;

	private Vector2 _counterDirection;

	private bool counterActive;

	private CounterStateData stateData;

	private int spawnProjectileIndex;

	private int spawnFXIndex;

	public override void ExitState()
	{
		this._parent.canCounterAtk = false;
		this._parent.ghostEffect.StopGhostFx();
	}

	public override void EnterState()
	{
		this._parent.canCounterAtk = true;
		this._parent.animator.Play(AnimationIndex.eAnimationIndex.COUNTER_PREPARE, string.Empty);
		this._parent.ghostEffect.RunGhostFx(this._parent.currentPowerData.ghostColor);
		this._parent.audioHandle.PlaySound(SoundIndex.COUNTER_PREPARE);
		this.counterActive = false;
		this._runStateTime = -677f;
		this.spawnProjectileIndex = 0;
		this.spawnFXIndex = 0;
		// LoadData must have run first, since speed comes from counterStateData.
		this._counterSpeed = this.stateData.spd;
		this._counterDirection = this._parent.GetAtkDirection();
	}

	public override void LoadData()
	{
		this.stateData = this._parent.currentPowerData.counterStateData;
		this.AddPrefabs();
	}

	/// <summary>
	/// reloadData is ignored, so any reload enters the active phase. A second reload replays the
	/// counter animation and resets the timer.
	/// </summary>
	public override void ReloadState([Optional] ReloadStateParam reloadData)
	{
		this.counterActive = true;
		this._runStateTime = -1284f;
		this._parent.animator.Play(AnimationIndex.eAnimationIndex.COUNTER, string.Empty);
		this._parent.ForceFacingEnemy();
		this._parent.ghostEffect.StopGhostFx();
	}

	public override void CheckNextState()
	{
		// During the prepare phase this does nothing, however long the state has run.
		if (!this.counterActive || !(this._runStateTime > this.stateData.counterTime))
		{
			return;
		}
		this._parent.aiControl.CounterThinging();
	}

	private void SpawnProjectile(int _index)
	{
		// _index must be within stateData.projectile. The spawned skill is started with the parent
		// NpcControl.
		Transform transform = this._parent.effectSpam.SpawnPrefab(this.stateData.projectile[_index].prefab);
		transform.position = this._parent.CalculatorSpawnPosition(this.stateData.projectile[_index].offset);
		// Setting transform.right turns the prefab so its local x axis points along the attack
		// direction.
		transform.right = this._parent.GetAtkDirection();
		transform.GetComponent<BaseSkill>().StartSkill(this._parent);
	}

	private void AddPrefabs()
	{
		int min = this.stateData.particleFx.Length;
		int i = 0;
	}

	public override void ExcuseState()
	{
		if (!this.counterActive)
		{
			return;
		}
		int min = this.stateData.projectile.Length;
		int i = 0;
	}

	private void SpawnFX(int _index)
	{
		Transform transform = this._parent.effectSpam.SpawnPrefab(this.stateData.particleFx[_index].prefab);
		transform.position = this._parent.CalculatorSpawnPosition(this.stateData.particleFx[_index].offset);
		transform.right = this._parent.GetAtkDirection();
	}
}
