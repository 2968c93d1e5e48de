/*
 * Runs a ground smash. On entry, only when grounded, it plays the smash animation, spawns the
 * smash effect, faces the enemy, plays a sound and sets InGameGUI's startShowDeadOne flag. While
 * airborne, ExcuseState applies gravity to _velocity.y and linear friction to _velocity.x.
 */
using UnityEngine;

public class GroundSmashState : NpcState
{
	private NpcControl _parent;

	private float gravity;

	private float friction;

	private Vector2 _velocity;

	public override void EnterState()
	{
		if (!this._parent.moveHandler.isGrounded)
		{
			return;
		}
		this._parent.animator.Play(AnimationIndex.eAnimationIndex.CURSED_ATTACK_DOWN, string.Empty);
		this._parent.effectSpam.SpawnGroundSmashFX();
		this._parent.UpdateFacingEnemy();
		this._parent.audioHandle.PlaySound(SoundIndex.CALL_SPIRIT);
		SingletonMono<InGameGUI>.I.startShowDeadOne = true;
	}

	public override void ExcuseState()
	{
		if (this._parent.moveHandler.isGrounded)
		{
			return;
		}
		this._velocity.y -= this.gravity * Time.deltaTime;
		if (this._velocity.x > -1317f)
		{
			this._velocity.x -= this.friction * Time.deltaTime;
		}
	}
}
