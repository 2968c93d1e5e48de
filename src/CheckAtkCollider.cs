/*
 * Attack hitbox that checks its own BoxCollider2D area against opMask every frame. On the first
 * contact it reports the hit point to the parent BaseCharacter and deactivates itself, and
 * enabling it again re-arms it.
 */
using UnityEngine;
using Spine.Unity;

public class CheckAtkCollider : MonoBehaviour
{
	public LayerMask opMask = 0;

	private BaseCharacter _character;
	private BoxCollider2D _box2D;
	private Transform _trans;
	private bool isHit = false;

	private void Awake(){
		_character = this.GetComponentInParent<BaseCharacter> ();
		_box2D = GetComponent<BoxCollider2D> ();
		_trans = transform;
	}

	void OnEnable(){
		isHit = false;
	}

	void Check()
	{
		if (!isHit) {
			Vector2 pos = _trans.position;
			Vector2 size = _box2D.size;
			// A zero-length cast with a zero direction tests for overlap at the current position,
			// using the transform's z rotation as the box angle.
			RaycastHit2D res = Physics2D.BoxCast (pos, size, _trans.eulerAngles.z, Vector2.zero, 0f, opMask);
			if (res != null && res.collider != null) {
				_character.hitOpponent (res.point);
				isHit = true;
				gameObject.SetActive (false);
			}
		}
	}

	void Update()
	{
		Check ();
	}
}
