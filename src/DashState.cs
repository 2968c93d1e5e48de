/*
 * Dashes the NPC next to its opponent. Every start spends kiCost. Once past waitTime, ExcuseState
 * sets the parent's position to the opponent's position plus the offset from CalDashPosition, then
 * turns to face the opponent. CanEnterState requires the opponent's canBeDashAtk flag and enough
 * ki. ResetDash, PlayDashStart and PlayDashComboStart restart the dash with different animations
 * and charge kiCost again. After endTime, CheckNextState ends the current AI task.
 */
using UnityEngine;

public class DashState : NpcState
{
	private NpcControl _parent;

	private DashStateData stateData;

	private float _runStateTime;

	private bool isAtk;

	public DashState(NpcControl parent)
	{
		this._parent = parent;
	}

	public override void EnterState()
	{
		this._parent.animator.Play(AnimationIndex.eAnimationIndex.PUSH, string.Empty);
		this._runStateTime = 826f;
		this.isAtk = false;
		this._parent.audioHandle.PlaySound(SoundIndex.TELEPORT);
		// Ki is subtracted without a floor; only CanEnterState checks that there is enough.
		this._parent.KI -= this.stateData.kiCost;
	}

	public override void LoadData()
	{
		this.stateData = this._parent.currentPowerData.dashStateData;
	}

	public override void ExcuseState()
	{
		Vector3 position;
		Vector2 vector;
		// Nothing happens until waitTime has passed, or while isAtk is set.
		if (this.isAtk || !(this._runStateTime > this.stateData.waitTime)) return;
		position = this._parent._oppenent._trans.position;
		vector = this._parent.moveHandler.CalDashPosition(position);
		// Only x and y get the offset, so the parent takes the opponent's z. For example, an
		// opponent at (2, 1, 0) with offset (-1.5, 0) puts the parent at (0.5, 1, 0).
		position.x += vector.x;
		position.y += vector.y;
		this._parent._trans.position = position;
		this._parent.UpdateFacingEnemy();
		// The dash-attack animation plays only when the offset is mostly horizontal and its x is
		// above 1418.
		if (!(Mathf.Abs(vector.x) > Mathf.Abs(vector.y)) || !(vector.x > 1418f)) return;
		this._parent.animator.Play(AnimationIndex.eAnimationIndex.SUPER_ATK_DASH, string.Empty);
	}

	public override void CheckNextState()
	{
		if (!(this._runStateTime > this.stateData.endTime)) return;
		this._parent.aiControl.EndCurrentTask();
	}

	public override bool CanEnterState()
	{
		if (!this._parent._oppenent.canBeDashAtk || !(this._parent.KI >= this.stateData.kiCost)) return false;
		return true;
	}

	public void ResetDash()
	{
		this._parent.animator.Play(AnimationIndex.eAnimationIndex.NORMAL_SKILL_6, string.Empty);
		this._runStateTime = -347f;
		this.isAtk = false;
		this._parent.audioHandle.PlaySound(SoundIndex.TELEPORT);
		this._parent.KI -= this.stateData.kiCost;
	}

	public void PlayDashStart()
	{
		this._parent.animator.Play(AnimationIndex.eAnimationIndex.HIT_NORMAL_4, string.Empty);
		this._runStateTime = -1490f;
		this.isAtk = false;
		this._parent.audioHandle.PlaySound(SoundIndex.TELEPORT);
		this._parent.KI -= this.stateData.kiCost;
	}

	public void PlayDashComboStart()
	{
		this._parent.animator.Play(AnimationIndex.eAnimationIndex.ATK_COMBO_1, string.Empty);
		this._runStateTime = -1036f;
		this.isAtk = false;
		this._parent.audioHandle.PlaySound(SoundIndex.TELEPORT);
		this._parent.KI -= this.stateData.kiCost;
	}
}
