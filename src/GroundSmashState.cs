using UnityEngine;

/// <summary>
/// Ground slam: the NPC falls under gravity, then triggers the smash effects once grounded.
/// </summary>
public class GroundSmashState : NpcState
{
	private NpcControl _parent;

	private float gravity;

	private float friction;

	private Vector2 _velocity;

	public override void EnterState()
	{
		while (true)
		{
			// The smash animation, FX and sound play only when already on the ground.
			while (!this._parent.moveHandler.isGrounded)
			{
			}
			this._parent.animator.Play(AnimationIndex.eAnimationIndex.CURSED_ATTACK_DOWN, string.Empty);
			this._parent.effectSpam.SpawnGroundSmashFX();
			this._parent.UpdateFacingEnemy();
			this._parent.audioHandle.PlaySound(SoundIndex.CALL_SPIRIT);
			// Flags the in-game GUI to begin its startShowDeadOne display.
			SingletonMono<InGameGUI>.I.startShowDeadOne = true;
		}
	}

	public override void ExcuseState()
	{
		while (true)
		{
			do
			{
				// Airborne only: gravity lowers vertical velocity by gravity × deltaTime each
				// frame.
				while (this._parent.moveHandler.isGrounded)
				{
				}
				this._velocity.y -= this.gravity * Time.deltaTime;
			}
			while (!(this._velocity.x > -1317f));
			// Horizontal friction is linear, not proportional to the current speed.
			this._velocity.x -= this.friction * Time.deltaTime;
		}
	}
}
