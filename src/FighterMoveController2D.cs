/*
 * Moves a fighter inside the rectangle given by the MapInfo on the object tagged MAP (left, right,
 * ground, sky). Each motion delta is clamped so the edge of the BODY collider stops at the bounds.
 * move clamps, translates and derives velocity; moveATK also shortens the delta so the body stops
 * at an enemy hit by a raycast. Update has to run every frame to refresh which bounds are touched,
 * and it shows the SHADOW child only while grounded. Awake needs the MAP tag and a BODY child with
 * a BoxCollider2D.
 */
using UnityEngine;
using System;

/// <summary>
/// Simple custom character movement
/// </summary>
public class FighterMoveController2D : MonoBehaviour
{
	public Vector2 colliderSize;

	public LayerMask EnemyMask = 0;


	#region internal types

	/// <summary>
	/// Flags are recomputed each Update; reset leaves wasGroundedLastFrame alone because Update has
	/// already copied below into it.
	/// </summary>
	public class CharacterCollisionState2D
	{
		public bool right;
		public bool left;
		public bool above;
		public bool below;
		public bool becameGroundedThisFrame;
		public bool wasGroundedLastFrame;


		public void reset()
		{
			right = left = above = below = becameGroundedThisFrame = false;
		}


		public bool hasCollision()
		{
			return below || right || left || above;
		}
	}

	#endregion


	/// <summary>
	/// the collision state
	/// </summary>
	[NonSerialized,HideInInspector]
	public CharacterCollisionState2D collisionState = new CharacterCollisionState2D();
	[NonSerialized,HideInInspector]
	public Vector2 velocity;
	public bool isGrounded { get { return collisionState.below; } }
	public bool becameGroundedThisFrame { get { return collisionState.becameGroundedThisFrame; } }
	public bool wasGroundedLastFrame { get { return collisionState.wasGroundedLastFrame; } }
	public bool hitWall { get { return collisionState.left || collisionState.right; } }
	public bool hitSky { get { return collisionState.above; } }

	private MapInfo _map;

	private Transform _trans;
	private BoxCollider2D _boxCollider;
	private Transform _aimPointShadow;


	void Awake()
	{
		_trans = transform;
		_map = GameObject.FindGameObjectWithTag ("MAP").GetComponent<MapInfo> ();
		_boxCollider = _trans.Find ("BODY").GetComponent<BoxCollider2D> ();
		_aimPointShadow = _boxCollider.transform.Find ("SHADOW");
	}

	void Update(){
		// Must come before reset, which clears below, or the previous-frame value would always be
		// false.
		collisionState.wasGroundedLastFrame = collisionState.below;
		collisionState.reset ();
		CheckMapCollider ();
		// True only on the frame where below turns from false to true.
		if (!collisionState.wasGroundedLastFrame && collisionState.below) {
			collisionState.becameGroundedThisFrame = true;
		}

		if (_aimPointShadow != null) {
			_aimPointShadow.gameObject.SetActive (isGrounded);
			// Keeps the shadow axis-aligned whatever the parent's rotation.
			_aimPointShadow.right = Vector3.right;
		}
	}
	/// <summary>
	/// Moves the Transform by the passed in motion delta.
	/// </summary>
	/// <param name="deltaMovement">Delta movement.</param>
	public void move(Vector2 deltaMovement)
	{
		if (deltaMovement.x != 0) {
			moveHorizontally(ref deltaMovement);
		}

		// move vertically
		if (deltaMovement.y != 0)
		{
			moveVertically( ref deltaMovement);
		}

		// move then update our state
		_trans.Translate(deltaMovement, Space.Self);

		// only calculate velocity if we have a non-zero deltaTime
		if (Time.deltaTime > 0f)
			velocity = deltaMovement / Time.deltaTime;
	}

	public void moveATK(Vector2 deltaMovement)
	{
		if (deltaMovement.x != 0) {
			moveHorizontally(ref deltaMovement);
		}

		// move vertically
		if (deltaMovement.y != 0)
		{
			moveVertically( ref deltaMovement);
		}

		// Runs only when the delta is still non-zero after clamping to the map.
		if (deltaMovement.x != 0 || deltaMovement.y != 0) {
			MoveNearToEnemy (ref deltaMovement);
		}

		// move then update our state
		_trans.Translate(deltaMovement, Space.Self);

		// only calculate velocity if we have a non-zero deltaTime
		if (Time.deltaTime > 0f)
			velocity = deltaMovement / Time.deltaTime;
	}

	void MoveNearToEnemy (ref Vector2 deltaMovement)
	{
		Vector2 myPosition = _trans.position;
		// Worked example: delta length 10 and half body width 8 cast a ray of 18; a hit 12 away
		// gives 4 / 10 = 0.4, so the body edge stops at the hit point, while a hit 6 away (within
		// 8) cancels the move.
		float distanceNow = Mathf.Sqrt(deltaMovement.SqrMagnitude ());
		float myRange = _boxCollider.size.x / 2 * PixelPerfectCamera.scale;
		float range = distanceNow + myRange;
		RaycastHit2D raycastHit2D = Physics2D.Raycast (myPosition, deltaMovement, range, EnemyMask);
		if (raycastHit2D) {
			float distance = Vector2.Distance (myPosition, raycastHit2D.point);
			if (distance > myRange) {
				float newSpeed = distance - myRange;
				float newSpeedRatio = newSpeed / distanceNow;
				deltaMovement.x *= newSpeedRatio;
				deltaMovement.y *= newSpeedRatio;
			} else {
				deltaMovement = Vector2.zero;
			}
		}


	}

	void moveHorizontally(ref Vector2 deltaMovement)
	{
		// Half the collider size in world units gives the leading edge. With right 500, x 480 and
		// half width 10 the edge is 490, so a delta of 15 becomes 10; an edge already past the
		// bound gets a negative delta that moves it back inside.
		Vector2 checkOffset = _boxCollider.size / 2f *PixelPerfectCamera.scale;

		var isGoingRight = deltaMovement.x > 0;

		if (isGoingRight) {
			float posX = (_trans.position.x + checkOffset.x);
			if (posX + deltaMovement.x > _map.right) {
				deltaMovement.x = _map.right - posX;
			}
		} else {
			float posX = (_trans.position.x - checkOffset.x);
			if (posX + deltaMovement.x < _map.left) {
				deltaMovement.x = _map.left - posX;
			}
		}

	}

	void moveVertically(ref Vector2 deltaMovement)
	{
		Vector2 checkOffset = _boxCollider.size / 2f *PixelPerfectCamera.scale;

		var isGoingUp = deltaMovement.y > 0;;
		if (isGoingUp) {
			float posX = (_trans.position.y + checkOffset.y);
			if (posX + deltaMovement.y > _map.sky) {
				deltaMovement.y = _map.sky - posX;
			}
		} else {
			float posX = (_trans.position.y - checkOffset.y);
			// Same clamp against ground; a fall larger than the gap shrinks to exactly the gap.
			if (posX + deltaMovement.y < _map.ground) {
				deltaMovement.y = _map.ground - posX;
			}
		}
	}

	/// <summary>
	/// Picks a random direction, scales it to length 20 and returns that offset.
	/// </summary>
	public Vector2 CalDashPosition(Vector2 opPos){
		Vector2 attackPosOffset = new Vector2 (UnityEngine.Random.Range (-1f, 1f), UnityEngine.Random.Range (-1f, 1f));
		attackPosOffset.Normalize ();
		attackPosOffset *= 20;
		opPos += attackPosOffset;
		return attackPosOffset;
	}

	public void CheckMapCollider(){
		// Uses the colliderSize field rather than the BODY collider. Each side is flagged when the
		// gap is under 2 units or negative: with ground 0, y 20 and half height 19 the gap is 1,
		// so below is set.
		Vector2 offsetSize = colliderSize/2*PixelPerfectCamera.scale;
		//bot
		bool isMeetBot = (_trans.position.y - offsetSize.y - _map.ground) < 2;
		if (isMeetBot) {
			collisionState.below = true;
		}
		//top
		bool isMeetTop = (_map.sky -(_trans.position.y + offsetSize.y)) < 2;
		if (isMeetTop) {
			collisionState.above = true;
		}
		//left
		bool isMeetLeft = (_trans.position.x - offsetSize.x - _map.left) < 2;
		if (isMeetLeft) {
			collisionState.left = true;
		}
		//right
		bool isMeetRight = (_map.right - (_trans.position.x + offsetSize.x)) < 2;
		if (isMeetRight) {
			collisionState.right = true;
		}
	}
}
