/*
 * Moves a pooled projectile along its right axis, ray-casting ahead each frame over the distance
 * it is about to travel, so it cannot pass through a target within one frame. A hit sets destroy,
 * damages any hitbox and despawns the shot. OnSpawned schedules a despawn after lifeTime, and
 * OnDespawned plays the hit effect only for shots that were flagged.
 */
using UnityEngine;
using PathologicalGames;
using DG.Tweening;

public class KiBlast : BaseSkill
{
	public float autoScale;
	public float moveSpeed = 500.0f;
	new Transform mTransform;
	bool destroy;
	public float lifeTime = 5.0f;

	public float AutoScaleDelayTime = 0.5f;

	private HitData _hitdata;

	void Start ()
	{
		mTransform = transform;
	}

	void Update ()
	{
		// The cast uses this frame's travel distance and runs before the position moves.
		Vector3 delta = mTransform.right * moveSpeed * Time.deltaTime;
		Move (delta);
		mTransform.position += delta;
	}

	public override void StartSkill(BaseCharacter owner_)
	{
		base.StartSkill(owner_);

		_hitdata = owner.GetHitData(HitDataIndexName.NORMAL_MOVE);

		// Pooled objects keep their scale, so it is reset before the optional grow tween, which
		// runs over lifeTime after AutoScaleDelayTime.
		transform.localScale = Vector3.one;
		if (autoScale > 0) {
			transform.DOScale (autoScale, lifeTime).SetDelay (AutoScaleDelayTime);
		}
	}

	public override void SetHitData(HitDataIndexName hit, float multi )
	{
		_hitdata = owner.GetHitData (hit);
	}

	void OnSpawned (SpawnPool pool)
	{
		destroy = false;
		// Every spawn queues a timed despawn, so a shot that hits nothing goes back to the pool
		// after lifeTime.
		pool.Despawn (transform, lifeTime);
			
	}

	void OnDespawned (SpawnPool spawnPool1)
	{
		if (destroy) {

			Transform t = owner.effectSpam.SpawnPrefab (_hitdata.hitFx);
			t.position = mTransform.position;
		}
	}


	void Move(Vector2 moveDir)
	{
		RaycastHit2D hitInfo = Physics2D.Raycast (mTransform.position, mTransform.right, moveDir.magnitude, targetMask);
		if(hitInfo)
		{
			destroy = true;
			if (hitInfo.collider.CompareTag ("KI_BLAST")) {
				
				BaseSkill _skill = hitInfo.collider.GetComponent<BaseSkill> ();
				if (_skill != null && owner != _skill.GetOwner()) {
					// Example: two normal blasts or two super blasts destroy each other, while a
					// super blast survives a normal one, which is destroyed.
					if (!_skill.IsSuperSkill || IsSuperSkill) {
						_skill.GetDestroy();
					}
					if (_skill.IsSuperSkill || !IsSuperSkill) {
						owner.effectSpam.DespawnPrefab (mTransform);
					}
					}
				
				// When this shot hit its own owner's blast, it is flagged as destroyed but not
				// despawned here.
				return;
			}

			HitboxArea hitbox = hitInfo.collider.GetComponent<HitboxArea>();
			if(hitbox != null)
			{
				hitbox.parent.OnGetHit(_hitdata, mTransform.position);
			}

			owner.effectSpam.DespawnPrefab (mTransform);
		}
	}
    #region Override
    public override void GetDestroy()
    {
        owner.effectSpam.DespawnPrefab(transform);
    }
#endregion
}
