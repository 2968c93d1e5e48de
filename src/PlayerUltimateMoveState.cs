/*
 * Runs the base ultimate move on a timeline: after entry spends KI and starts vibration,
 * ExcuseState spawns the prepareFx entries, the auraFx entries and the projectile at their
 * timeCreate times, while the first chargeEnergyTime seconds open the dash-attack window. Effects
 * without isAutoDestroy are kept in two lists so they can be despawned: prepare effects when the
 * projectile spawns, the rest on exit. ReloadState turns a flagged hit into a push phase in which
 * screen taps call OwnerPushSpeed and endTime no longer ends the state. LoadData must run first,
 * since it sets stateData and registers every prefab with the pool.
 */
using UnityEngine;
using System.Collections.Generic;
using MoreMountains.NiceVibrations;

public class PlayerUltimateMoveState : BasicState {

	#region PRIVATE MEMBERS

	private PlayerControl _parent;
	private float _runStateTime;
	private UltimateMoveData stateData;

	/// <summary>
	/// Prepare effects that are not auto-destroyed; despawned when the projectile spawns or on
	/// exit.
	/// </summary>
	private List<Transform> prepareFxSpawn;
	/// <summary>
	/// Aura effects, plus the projectile when not auto-destroyed; despawned only on exit.
	/// </summary>
	private List<Transform> auraFxSpawn;
	private bool isSpawnProjectile;

	private int spawnPrepareFxIndex;
	private int spawnAuraFxIndex;

	private Vector3 atkDirection;
	private bool hitUltimateMove;

	private BaseSkill superSkill;

	#endregion

	public PlayerUltimateMoveState(PlayerControl fighter) {
		_stateID = StateID.UltimateMoveStateID;
		_parent = fighter;

		prepareFxSpawn = new List<Transform> ();
		auraFxSpawn = new List<Transform> ();
	}

	public override void LoadData() {
		stateData = _parent.currentPowerData.ultimateMoveData;
		AddPrefabs();
	}

	public override void EnterState() {
		_parent.ForceFacingEnemy();
		_parent.KI -= stateData.kiCost;
		_parent.audioHandle.PlaySound(SoundIndex.FINAL_SKILL_CHARGE);
		_parent.animator.Play(AnimationIndex.eAnimationIndex.ULTIMATE_SKILL, stateData.animationName);
		atkDirection = _parent.GetOpDirection();
		_runStateTime = 0;
		spawnAuraFxIndex =0;
		spawnPrepareFxIndex =0;
		isSpawnProjectile = false;
		hitUltimateMove = false;

		if (SingletonMono<DataManager>.I.isVibrateOn) {
			MoreMountains.NiceVibrations.MMVibrationManager.AndroidVibrate (10000, 1);
		}

	}


	public override void ReloadState (ReloadStateParam reloadData) {
		if (reloadData != null) {
			SuperSkillReloadParam data = reloadData as SuperSkillReloadParam;
			// A losing result hides the push button and applies the ULTIMATE_MOVE_LOSE hit to this
			// fighter; otherwise the skill either goes to idle or, on a hit, shows the push button
			// and starts the push phase.
			if (data.isLosehitFight) {
				SingletonMono<InGameGUI>.I.pushBtn.SetActive (false);
				_parent.OnGetHit (_parent.GetHitData (HitDataIndexName.ULTIMATE_MOVE_LOSE), Vector3.zero);
			} else {
				if (data.isEndSkill) {
					_parent.ChangeState (_parent.idleState);
				} else {
					if (data.isHitSuperSkill) {
						hitUltimateMove = true;
						SingletonMono<InGameGUI>.I.pushBtn.SetActive (true);
					}
				}
			}
		}
	}

	private void SpawnAuraEffect (int _index) {
		Transform cloneAura = _parent.effectSpam.SpawnPrefab (stateData.auraFx [_index].prefab);
		cloneAura.position = _parent.CalculatorSpawnPosition (stateData.auraFx [_index].offset);
		cloneAura.right = atkDirection;

		if (!stateData.auraFx [_index].isAutoDestroy) {
			auraFxSpawn.Add (cloneAura);
		}
	}

	private void SpawnProjectile () {
		_parent.audioHandle.PlaySound(SoundIndex.FINAL_SKILL_LAUNCH);
		
		Transform clonePrepare = _parent.effectSpam.SpawnPrefab (stateData.projectile.prefab);

		clonePrepare.position = _parent.CalculatorSpawnPosition (stateData.projectile.offset);

		clonePrepare.right = atkDirection;

		superSkill = clonePrepare.GetComponent<BaseSkill> ();

		superSkill.StartSkill (_parent);

		// Only a KiBlast projectile gets its hit data set, at factor 1.
		if (superSkill as KiBlast) {
			superSkill.SetHitData (HitDataIndexName.ULTIMATE_MOVE_0, 1f);
		}

		if (!stateData.projectile.isAutoDestroy) {
			auraFxSpawn.Add (clonePrepare);
		}

		// Launching the projectile despawns the kept prepare effects.
		if (prepareFxSpawn.Count > 0) {
			_parent.effectSpam.DespawnPrefabs (prepareFxSpawn);
			prepareFxSpawn.Clear ();
		}

	}

	private void SpawnPrepareEffect (int _index) {
		Transform clonePrepare = _parent.effectSpam.SpawnPrefab (stateData.prepareFx [_index].prefab);
		clonePrepare.position = _parent.CalculatorSpawnPosition (stateData.prepareFx [_index].offset);
		clonePrepare.right = atkDirection;

		if (!stateData.prepareFx [_index].isAutoDestroy) {
			prepareFxSpawn.Add (clonePrepare);
		}
	}

	public override void ExitState() {
		// Closing the dash-attack window here covers exits during the charge time.
		_parent.canBeDashAtk = false;
		if (auraFxSpawn.Count > 0) {
			_parent.effectSpam.DespawnPrefabs (auraFxSpawn);
			auraFxSpawn.Clear ();
		}
		if (prepareFxSpawn.Count > 0) {
			_parent.effectSpam.DespawnPrefabs (prepareFxSpawn);
			prepareFxSpawn.Clear ();
		}
		MMVibrationManager.AndroidCancelVibrations ();

	}

	public override bool CanEnterState()
	{
		if (_parent.KI >= stateData.kiCost) {
			return true;
		}
		return false;
	}

	private void AddPrefabs () {
		int length = stateData.prepareFx.Length;
		for (int index = 0; index < length; index++) {
			_parent.effectSpam.AddNewPrefab (stateData.prepareFx [index].prefab, 1, 5);
		}

		length = stateData.auraFx.Length;
		for (int index = 0; index < length; index++) {
			_parent.effectSpam.AddNewPrefab (stateData.auraFx [index].prefab, 1, 5);
		}

		_parent.effectSpam.AddNewPrefab (stateData.projectile.prefab, 1, 1);

	}


	public override void CheckNextState () {
		if (!hitUltimateMove && _runStateTime > stateData.endTime ) {
			_parent.ChangeState (_parent.idleState);
		}

	}

	public override void ExcuseState ()
	{
		if (_runStateTime < stateData.chargeEnergyTime ) {
			if (!_parent.canBeDashAtk) {
				_parent._oppenent.AlertUltimateMove ();
			}
			_parent.canBeDashAtk = true;
		} else {
			_parent.canBeDashAtk = false;
		}
		int length = stateData.prepareFx.Length;
		for (int index = 0; index < length; index++) {
			// Each entry spawns once only if entries are listed in ascending timeCreate: with
			// times 0.2 and 0.5, entry 0 spawns after 0.2 s (count 0 to 1) and entry 1 after 0.5 s
			// (count 1 to 2), after which neither passes the index check.
			if (stateData.prepareFx [index].timeCreate < _runStateTime && spawnPrepareFxIndex <= index) {
				SpawnPrepareEffect (index);
				spawnPrepareFxIndex++;
			}
		}

		length = stateData.auraFx.Length;
		for (int index = 0; index < length; index++) {
			if (stateData.auraFx [index].timeCreate < _runStateTime && spawnAuraFxIndex <= index) {
				SpawnAuraEffect (index);
				spawnAuraFxIndex++;
			}
		}

		if (stateData.projectile.timeCreate < _runStateTime && !isSpawnProjectile) {
			SpawnProjectile ();
			isSpawnProjectile = true;
			SingletonMono<CameraFxHandle>.I.ShakeNormalWithFlash ();
		}


		// screenTab is a button-down value, so each tap, not a held finger, applies pushSpeed
		// once.
		if (hitUltimateMove && _parent.inputCtr.screenTab) {
			superSkill.OwnerPushSpeed (stateData.pushSpeed);
			SingletonMono<TrackingManager>.I.TrackEvent ("PUSH_BTN");
		}

		_runStateTime += Time.deltaTime;
	}
}
