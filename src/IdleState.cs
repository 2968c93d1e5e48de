/*
 * Runs the idle state: plays the idle animation on entry, keeps facing the enemy every frame and
 * asks the AI on each check which state comes next.
 */
using UnityEngine;

public class IdleState : NpcState
{
	private NpcControl _parent;

	public override void EnterState()
	{
		this._parent.animator.Play(AnimationIndex.eAnimationIndex.IDLE, string.Empty);
	}

	public override void ExcuseState()
	{
		this._parent.UpdateFacingEnemy();
	}

	public override void CheckNextState()
	{
		this._parent.aiControl.IdleStateThinking();
	}

	public override void ExitState()
	{
	}
}
