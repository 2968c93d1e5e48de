/*
 * Runs the knock-back state. EnterState marks the parent open to dash attacks, plays the hit
 * animation with the ghost effect at sorting order 0, and stops the AI's task. It then pushes
 * along the opponent direction scaled by 19, at pushForce speed. While under moveTime, ExcuseState
 * bounces off walls and sky, reacts to landing, then moves and slows. ReloadState restarts the
 * push with the direction scaled by -456. ExitState clears canBeDashAtk and sets sorting order 1.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class HitBackState : NpcState
{
	private NpcControl _parent;

	public HitData hitData;

	public Vector2 hitDirection;

	private float _runStateTime;

	private float _hitSpeed;

	public override void EnterState()
	{
		this._parent.canBeDashAtk = true;
		this._parent.ForceFacingEnemy();
		this._parent.animator.Play(AnimationIndex.eAnimationIndex.NORMAL_SKILL_0, string.Empty);
		this._parent.ghostEffect.SetSprSortingOrder(0);
		this._parent.ghostEffect.RunGhostFx(this._parent.currentPowerData.ghostColor);
		this._hitSpeed = this.hitData.pushForce;
		this._runStateTime = -181f;
		this.hitDirection = this._parent.GetOpDirection() * 19f;
		this._parent.aiControl.ForceStopTask();
	}

	public override void CheckNextState()
	{
		if (!this._parent.isDead)
		{
			return;
		}
		this._parent.ChangeState(this._parent.deadState);
	}

	public override void ExcuseState()
	{
		if (!(this._runStateTime < this.hitData.moveTime))
		{
			return;
		}
		// Flipping a component reflects the motion. For example, (3, 2) against a wall becomes
		// (-3, 2), and also touching the sky makes it (-3, -2).
		if (this._parent.moveHandler.hitWall)
		{
			this.hitDirection.x = -this.hitDirection.x;
		}
		if (this._parent.moveHandler.hitSky)
		{
			this.hitDirection.y = -this.hitDirection.y;
		}
		// On the landing frame x is set to 792 and canBeDashAtk is cleared, so the NPC is not open
		// to dash attacks once it has landed.
		if (this._parent.moveHandler.becameGroundedThisFrame)
		{
			this.hitDirection.x = 792f;
			this._parent.animator.Play(AnimationIndex.eAnimationIndex.TELEPORT_ATK_DOWN, string.Empty);
			this._parent.effectSpam.SpawnGroundSmashFX();
			this._parent.UpdateFacingEnemy();
			this._parent.canBeDashAtk = false;
			this._parent.audioHandle.PlaySound(SoundIndex.ENEMY_KILLING_BLOSS);
		}
		this._parent.moveHandler.move(this.hitDirection * this._hitSpeed * Time.deltaTime);
		// Speed falls in proportion to itself, and only while it is above 902.
		if (this._hitSpeed > 902f)
		{
			this._hitSpeed -= this.hitData.friction * this._hitSpeed * Time.deltaTime;
		}
	}

	public override void ReloadState([Optional] ReloadStateParam reloadData)
	{
		this._parent.ForceFacingEnemy();
		this._parent.ghostEffect.RunGhostFx(this._parent.currentPowerData.ghostColor);
		this._parent.animator.Play(AnimationIndex.eAnimationIndex.KI_SKILL_kame1, string.Empty);
		this._parent.UpdateFacingEnemy();
		this.hitDirection = this._parent.GetOpDirection() * -456f;
		this._hitSpeed = this.hitData.pushForce;
		this._runStateTime = 1189f;
	}

	public override void ExitState()
	{
		this._parent.canBeDashAtk = false;
		this._parent.ghostEffect.StopGhostFx();
		this._parent.ghostEffect.SetSprSortingOrder(1);
	}
}
