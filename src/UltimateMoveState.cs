/*
 * Runs an ultimate move. On entry it spends kiCost and plays the configured animation. Once under
 * chargeEnergyTime, it alerts the opponent and opens the parent to dash attacks. ReloadState
 * reacts to a SuperSkillReloadParam with isLosehitFight set by hiding the push button and applying
 * the special-attack hit. ExitState starts superSkill if it is set, clears canBeDashAtk and
 * completes the AI task.
 */
using UnityEngine;

public class UltimateMoveState : NpcState
{
	private NpcControl _parent;

	private float _runStateTime;

	private UltimateMoveS1Data stateData;

	private bool isSpawnProjectile;

	private BaseSkill superSkill;

	private Vector3 atkDirection;

	private bool hitUltimateMove;

	private bool mIsStartSkill;

	private float _pushUltimateMoveSpd;

	public UltimateMoveState(NpcControl parent)
	{
		this._parent = parent;
	}

	public override void LoadData()
	{
		this.stateData = this._parent.currentPowerData.ultimateMoveS1Data;
	}

	public override void EnterState()
	{
		this._parent.ForceFacingEnemy();
		this._parent.KI -= this.stateData.kiCost;
		this._parent.audioHandle.PlaySound(SoundIndex.SUPER_ATK_1_READY);
		this._parent.animator.Play(AnimationIndex.eAnimationIndex.HIT_NORMAL_1, this.stateData.animationName);
		this.atkDirection = this._parent.GetOpDirection();
		this._runStateTime = 388f;
		this.isSpawnProjectile = false;
		this.hitUltimateMove = false;
		this.mIsStartSkill = false;
	}

	public override void ReloadState(ReloadStateParam reloadData)
	{
		SuperSkillReloadParam superSkillReloadParam;
		// A null param is ignored. A param of another type becomes null after the cast, and the
		// next line throws.
		if (reloadData == null) return;
		superSkillReloadParam = (reloadData as SuperSkillReloadParam);
		if (!superSkillReloadParam.isLosehitFight) return;
		SingletonMono<InGameGUI>.I.pushBtn.SetActive(false);
		this._parent.OnGetHit(this._parent.GetHitData(HitDataIndexName.hitSpecialAtk), Vector3.zero);
	}

	public override void ExcuseState()
	{
		// canBeDashAtk also works as a guard: once it is set, the alert isn't sent again until
		// ExitState clears it.
		if (!(this._runStateTime < this.stateData.chargeEnergyTime) || this._parent.canBeDashAtk) return;
		this._parent._oppenent.AlertUltimateMove();
		this._parent.canBeDashAtk = true;
	}

	public override bool CanEnterState()
	{
		if (!(this._parent.KI >= this.stateData.kiCost)) return false;
		return true;
	}

	public override void ExitState()
	{
		// mIsStartSkill stops StartSkill being called twice for one entry; EnterState resets it.
		if (!this.mIsStartSkill && this.superSkill != null)
		{
			this.mIsStartSkill = true;
			this.superSkill.StartSkill(this._parent);
		}
		this._parent.canBeDashAtk = false;
		this._parent.aiControl.CompleteTask();
	}

	public override void CheckNextState()
	{
		// Once hitUltimateMove is set, the state stays past endTime instead of returning to idle.
		if (this.hitUltimateMove || !(this._runStateTime > this.stateData.endTime)) return;
		this._parent.ChangeState(this._parent.idleState);
	}
}
