/*
 * Runs a single-projectile ultimate: EnterState spends KI and starts vibration, the first
 * ExcuseState call spawns the projectile aimed at the opponent and keeps its BaseSkill, and that
 * skill is started once projectile.timeCreate passes. ReloadState can apply a losing hit, end the
 * skill or flag a hit, and while a hit is flagged CheckNextState no longer ends the state at
 * endTime. The base constructor and ExitState handle shared cleanup, while this class keeps its
 * own timer and data.
 */
using UnityEngine;
using MoreMountains.NiceVibrations;

public class PlayerUltimateMoveS1State : PlayerUltimateMoveState {

	#region PRIVATE MEMBERS

	private PlayerControl _parent;
	private float _runStateTime;
	private UltimateMoveS1Data stateData;

	private bool isSpawnProjectile;

	private BaseSkill superSkill;
	private Vector3 atkDirection;
	private bool hitUltimateMove;
	private bool mIsStartSkill;
	#endregion

	public PlayerUltimateMoveS1State(PlayerControl fighter) : base(fighter) {
		_stateID = StateID.UltimateMoveStateID;
		_parent = fighter;
	}

	public override void LoadData() {
		stateData = _parent.currentPowerData.ultimateMoveS1Data;
	}

	public override void EnterState() {
		_parent.ForceFacingEnemy();
		_parent.KI -= stateData.kiCost;
		_parent.audioHandle.PlaySound(SoundIndex.FINAL_SKILL_CHARGE);
		_parent.animator.Play(AnimationIndex.eAnimationIndex.ULTIMATE_SKILL, stateData.animationName);
		atkDirection = _parent.GetOpDirection();
		_runStateTime = 0;
		isSpawnProjectile = false;
		hitUltimateMove = false;
		mIsStartSkill = false;
		if (SingletonMono<DataManager>.I.isVibrateOn) {
			MMVibrationManager.AndroidVibrate (10000, 1);
		}

	}


	public override void ExitState () {
		// If the state is left before timeCreate, the spawned projectile is still started here,
		// and mIsStartSkill keeps it from being started twice.
		if (!mIsStartSkill && superSkill != null) {
			mIsStartSkill = true;
			superSkill.StartSkill (_parent);
		}
		// The base ends the dash-attack window and the vibration.
		base.ExitState ();
	}

	public override void ReloadState(ReloadStateParam reloadData) {
		if (reloadData != null) {
			SuperSkillReloadParam data = reloadData as SuperSkillReloadParam;

			// A losing result hides the push button and applies the ULTIMATE_MOVE_LOSE hit to this
			// fighter itself.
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

	public override bool CanEnterState()
	{
		if (_parent.KI >= stateData.kiCost) {
			return true;
		}
		return false;
	}


	public override void CheckNextState () {
		if (!hitUltimateMove && _runStateTime > stateData.endTime ) {
			_parent.ChangeState (_parent.idleState);
		}

	}

	public override void ExcuseState ()
	{
		if (_runStateTime < stateData.chargeEnergyTime) {
			// canBeDashAtk is true for the first chargeEnergyTime seconds; the opponent is alerted
			// only on the frame it turns from false to true.
			if (!_parent.canBeDashAtk) {
				_parent._oppenent.AlertUltimateMove ();
			}
			_parent.canBeDashAtk = true;
		} else {
			_parent.canBeDashAtk = false;
		}
		if (!isSpawnProjectile) {
			_parent.audioHandle.PlaySound (SoundIndex.FINAL_SKILL_LAUNCH);

			Transform cloneProjectile = _parent.effectSpam.SpawnPrefab (stateData.projectile.prefab);

			cloneProjectile.position = _parent.CalculatorSpawnPosition (stateData.projectile.offset);

			// Aims from the spawn point toward the opponent's position on the spawn frame.
			cloneProjectile.right = (_parent._oppenent.transform.position - cloneProjectile.position).normalized;

			superSkill = cloneProjectile.GetComponent<BaseSkill> ();

			isSpawnProjectile = true;
			SingletonMono<CameraFxHandle>.I.ShakeNormalWithFlash ();
		}
		if(stateData.projectile.timeCreate < _runStateTime && !mIsStartSkill){
			mIsStartSkill = true;
			superSkill.StartSkill (_parent);

		}

		_runStateTime += Time.deltaTime;
	}
}
