/*
 * Ends a round as the winner: entry records the win and current HP in GameManager and stops facing
 * the enemy; if airborne, ExcuseState drops the fighter under gravity and plays the win animation
 * on the landing frame.
 */
using UnityEngine;

public class PlayerWinState : BasicState {

	#region PRIVATE MEMBERS
	private PlayerControl _parent;
	private float gravity = 500f;
	private Vector2 _velocity = Vector2.zero;
	#endregion

	public PlayerWinState (PlayerControl fighter) {
		_stateID = StateID.NullStateID;
		_parent = fighter;
	}

	public override void EnterState()
	{
		SingletonMono<GameManager>.I.isWin = true;
		SingletonMono<GameManager>.I.currentHP = _parent.HP;
		_parent.StopFacingEnemy ();
		if (_parent.moveHandler.isGrounded) {
			_parent.animator.Play (AnimationIndex.eAnimationIndex.WIN);
		} else {
			_parent.animator.Play (AnimationIndex.eAnimationIndex.MOVE_DOWN);
		}
	}

	public override void ExcuseState() {
		if (!_parent.moveHandler.isGrounded) {
			// Gravity 500 lowers the vertical speed by 10 per 0.02 s frame.
			_velocity.y -= gravity * Time.deltaTime;
			_parent.moveHandler.move (_velocity * Time.deltaTime);
			_velocity = _parent.moveHandler.velocity;
		}
		if (_parent.moveHandler.becameGroundedThisFrame) {
			_parent.animator.Play (AnimationIndex.eAnimationIndex.WIN);
		}
	}
}
