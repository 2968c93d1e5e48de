/*
 * Marks the match won and stores the player's HP in GameManager, then plays the win animation once
 * the player is on the ground.
 */
using UnityEngine;
using ControlFreak2;

public class VictoryState : BasicState
{
    private PlayerControl _parent;

    private float gravity;

    private Vector2 _velocity;

	public override void EnterState()
	{
		SingletonMono<GameManager>.I.isWin = true;
		SingletonMono<GameManager>.I.currentHP = _parent.HP;
		_parent.StopFacingEnemy();
		if (_parent.moveHandler.isGrounded)
		{
			_parent.animator.Play(AnimationIndex.eAnimationIndex.WIN, string.Empty);
		}
	}

	public override void ExcuseState() {
		if (!_parent.moveHandler.isGrounded)
		{
			_velocity.y -= (gravity * Time.deltaTime);
			_parent.moveHandler.move(_velocity * Time.deltaTime);
			// Taking velocity back from moveHandler lets the next frame continue from the speed
			// that move actually produced.
			_velocity = _parent.moveHandler.velocity;
		}
		if (_parent.moveHandler.becameGroundedThisFrame)
		{
			_parent.animator.Play(AnimationIndex.eAnimationIndex.WIN, string.Empty);
		}
	}
}
