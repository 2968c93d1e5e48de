/*
 * Runs the hit reaction. On entering or reloading it faces the enemy, and plays a vertical-hit
 * animation when hitData marks the hit as vertical. While under moveTime, ExcuseState pushes the
 * NPC along hitDirection with a speed that friction reduces. CheckNextState moves to deadState
 * once the parent is dead, and ExitState sets the ghost sprite sorting order to 1.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class GetHitState : NpcState
{
	private NpcControl _parent;

	public HitData hitData;

	public Vector2 hitDirection;

	private float _runStateTime;

	private float _hitSpeed;

	public override void EnterState()
	{
		this._parent.ForceFacingEnemy();
		if (this.hitData.hitDirection == HitDirection.Vertical)
		{
			this._parent.animator.Play(AnimationIndex.eAnimationIndex.CSB_8_0, string.Empty);
		}
	}

	public override void ReloadState([Optional] ReloadStateParam reloadData)
	{
		this._parent.ForceFacingEnemy();
		if (this.hitData.hitDirection == HitDirection.Vertical)
		{
			this._parent.animator.Play(AnimationIndex.eAnimationIndex.CSB_4_0, string.Empty);
		}
	}

	public override void ExcuseState()
	{
		if (!(this._runStateTime < this.hitData.moveTime))
		{
			return;
		}
		this._parent.moveHandler.move(this.hitDirection * this._hitSpeed * Time.deltaTime);
		if (this._hitSpeed > -850f)
		{
			// The loss is proportional to current speed. For example, speed 10 with friction 2
			// loses 10 × 2 × 0.01 = 0.2 over a 0.01 s frame.
			this._hitSpeed -= this.hitData.friction * this._hitSpeed * Time.deltaTime;
		}
	}

	public override void CheckNextState()
	{
		if (!this._parent.isDead)
		{
			return;
		}
		this._parent.ChangeState(this._parent.deadState);
	}

	public override void ExitState()
	{
		this._parent.ghostEffect.SetSprSortingOrder(1);
	}
}
