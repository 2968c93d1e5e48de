/*
 * Moves the NPC each frame by easing a stored velocity toward moveDirection scaled by the current
 * power's speeds, passes that frame's displacement to the parent's move handler, and then reads
 * back the handler's velocity. Vertical speed gets a 50-unit bonus when the NPC moves vertically
 * the same way the opponent lies. After moving, it turns to face the enemy, picks an animation
 * from the dominant axis, and spawns throttled dust or smoke. moveDirection is public and is never
 * written here, so whatever drives this state must set it.
 */
using UnityEngine;


public class NPCMoveState : BasicState
{
	private NpcControl _parent;
	/// <summary>
	/// Kept between frames, so each Lerp starts from last frame's velocity rather than from zero.
	/// </summary>
	private Vector2 _velocity = Vector2.zero;
	
	private float smoothedMovementFactor = 20.0f;
	private Vector2 moveSpeed = new Vector2(150, 100);
	/// <summary>
	/// Cooldown for move effects; an effect may spawn only while it is negative. Starting at 0, the
	/// first frame cannot spawn, because the countdown runs after the spawn check.
	/// </summary>
	private float timeSpamFX;
	public Vector2 moveDirection = Vector2.zero;

	public NPCMoveState( NpcControl fighter )
	{
		_stateID = StateID.MoveStateID;
		_parent = fighter;
	}

	public override void LoadData()
	{
		// Replaces the default (150, 100) with the current power's speeds.
		moveSpeed = _parent.currentPowerData.moveSpd;
	}

	public override void EnterState()
	{
	}

	public override void ExcuseState()
	{
		// Mathf.Lerp clamps t, so with a factor of 20 and deltaTime 0.02, t is 0.4 and the
		// velocity covers 40% of the gap each frame. At 0.05 s or longer frames it jumps straight
		// to the target.
		_velocity.x = Mathf.Lerp(_velocity.x,moveDirection.x * moveSpeed.x, Time.deltaTime * smoothedMovementFactor);
		var opDirection = _parent.GetOpDirection();
		// Same vertical sign as the direction to the opponent: closing in vertically gets
		// moveSpeed.y + 50.
		if (opDirection.y < 0 && moveDirection.y < 0)
		{
			_velocity.y = Mathf.Lerp(_velocity.y, moveDirection.y * (moveSpeed.y + 50), Time.deltaTime * smoothedMovementFactor);
		}
		else if (opDirection.y > 0 && moveDirection.y > 0)
		{
			_velocity.y = Mathf.Lerp(_velocity.y, moveDirection.y * (moveSpeed.y + 50), Time.deltaTime * smoothedMovementFactor);
		}
		else
		{
			_velocity.y = Mathf.Lerp(_velocity.y, moveDirection.y * moveSpeed.y, Time.deltaTime * smoothedMovementFactor);
		}
		_parent.moveHandler.move(_velocity * Time.deltaTime);
		// Feeds the handler's resulting velocity into the next frame's Lerp, so any change the
		// handler makes carries forward.
		_velocity = _parent.moveHandler.velocity;
		_parent.UpdateFacingEnemy();
		UpdateAnimation();
	}

	private void UpdateAnimation()
	{
		// Ties go to the horizontal branch, so a zero moveDirection enters it, matches neither
		// sign, and leaves the current animation playing.
		if (Mathf.Abs (moveDirection.x) >= Mathf.Abs (moveDirection.y))
		{
			if (moveDirection.x > 0)
			{
				if (_parent.isFacingRight)
				{
					_parent.animator.Play(AnimationIndex.eAnimationIndex.MOVE_FORWARD, string.Empty);
					SpawmMoveForwardFX();
				}
				else
				{
					_parent.animator.Play(AnimationIndex.eAnimationIndex.MOVE_BACK, string.Empty);
					SpawmMoveBackFX();
				}
			}
			else if (moveDirection.x < 0)
			{
				if (!_parent.isFacingRight)
				{
					_parent.animator.Play(AnimationIndex.eAnimationIndex.MOVE_FORWARD, string.Empty);
					SpawmMoveForwardFX(true);
				}
				else
				{
					_parent.animator.Play(AnimationIndex.eAnimationIndex.MOVE_BACK, string.Empty);
					SpawmMoveBackFX();
				}
			}
		}
		else
		{
			// In this branch |y| > |x|, so y is nonzero here and only upward movement reaches
			// MOVE_UP.
			if (moveDirection.y >= 0)
			{
				_parent.animator.Play(AnimationIndex.eAnimationIndex.MOVE_UP, string.Empty);
			}
			else
			{
				if(_parent.moveHandler.isGrounded == true)
					_parent.animator.Play(AnimationIndex.eAnimationIndex.IDLE, string.Empty);
				else
					_parent.animator.Play(AnimationIndex.eAnimationIndex.MOVE_DOWN, string.Empty);
			}
		}

		if(_parent.moveHandler.becameGroundedThisFrame)
		{
			_parent.effectSpam.SpawnJumpFX();
		}
		if(timeSpamFX >= 0)
			timeSpamFX -= Time.deltaTime;
	}

	private void SpawmMoveForwardFX(bool isFlip = false)
	{
		if(_parent.moveHandler.isGrounded && timeSpamFX < 0)
		{
			_parent.effectSpam.SpawnMoveFX(isFlip);
			// Forward dust repeats at most every 0.1 s; back smoke uses 0.2 s.
			timeSpamFX = 0.1f;
		}
	}

	private void SpawmMoveBackFX()
	{
		if(_parent.moveHandler.isGrounded && timeSpamFX < 0)
		{
			_parent.effectSpam.SpawnSmokeFX();
			timeSpamFX = 0.2f;
		}
	}

	public override void CheckNextState()
	{
		_parent.aiControl.MoveStateThinking();
	}

	public override void ExitState()
	{
	}
}
