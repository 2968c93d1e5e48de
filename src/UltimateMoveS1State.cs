/*
 * Runs a KI-costing ultimate. CanEnterState requires enough KI, and EnterState spends it, faces
 * the enemy, plays the beam sound, animation and optional vibration, and resets the per-use flags.
 * While the run timer is below chargeEnergyTime, ExcuseState warns the opponent and sets
 * canBeDashAtk, which blocks repeat warnings. CheckNextState returns to idle after endTime unless
 * hitUltimateMove is set, and ReloadState can make the player take the ULTIMATE_MOVE_1 hit.
 */
using DG.Tweening;
using MoreMountains.NiceVibrations;
using UnityEngine;
using ControlFreak2;

public class UltimateMoveS1State : BasicState
{
    private PlayerControl _parent;

    private UltimateMoveS1Data stateData;

    private bool isSpawnProjectile;

    BaseSkill superSkill;

    private float _runStateTime;

    private Vector3 atkDirection;

    private bool hitUltimateMove;

    /// <summary>
    /// Guards superSkill.StartSkill so it runs at most once per entry, and EnterState clears it.
    /// </summary>
    private bool mIsStartSkill = false;

    public override void ExcuseState()
    {
		if (!(_runStateTime < stateData.chargeEnergyTime) || _parent.canBeDashAtk)
			return;
		_parent._oppenent.AlertUltimateMove();
		_parent.canBeDashAtk = true;
	}

    public override void LoadData()
	{
		stateData = _parent.currentPowerData.ultimateMoveS1Data;
	}

    public override void ExitState()
    {
        if (!mIsStartSkill && superSkill != null)
        {
            mIsStartSkill = true;
            superSkill.StartSkill(_parent);
        }
        MMVibrationManager.AndroidCancelVibrations();
    }

    public override void ReloadState(ReloadStateParam reloadData)
	{
		SuperSkillReloadParam superSkillReloadParam;
		if (reloadData == null)
			return;
		// Only a SuperSkillReloadParam with isLosehitFight set goes on, and any other parameter or
		// null does nothing.
		superSkillReloadParam = reloadData as SuperSkillReloadParam;
		if (superSkillReloadParam == null || !superSkillReloadParam.isLosehitFight)
			return;
		SingletonMono<InGameGUI>.I.pushBtn.SetActive (false);
		_parent.OnGetHit(_parent.GetHitData(HitDataIndexName.ULTIMATE_MOVE_1), Vector3.zero);
	}

	public override bool CanEnterState()
	{
		if (!(_parent.KI >= stateData.kiCost))
			return false;
		return true;
	}

    public override void EnterState()
    {
        _parent.ForceFacingEnemy();
        _parent.KI -= stateData.kiCost;
        _parent.audioHandle.PlaySound(SoundIndex.BEAM);
        _parent.animator.Play(AnimationIndex.eAnimationIndex.SPECIAL_SKILL_0, stateData.animationName);
        atkDirection = _parent.GetOpDirection();
        _runStateTime = 0f;
        isSpawnProjectile = false;
        hitUltimateMove = false;
    	mIsStartSkill = false;

        if (SingletonMono<DataManager>.I.isVibrateOn)
            MMVibrationManager.AndroidVibrate(201, 1);
    }

    public override void CheckNextState()
    {
        if (hitUltimateMove || !(_runStateTime > stateData.endTime))
            return;
        _parent.ChangeState(_parent.idleState);
    }
}
