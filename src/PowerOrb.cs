/*
 * A skill projectile that flies along its own right axis, grows its first child from a tenth of
 * its size back to full size, and each frame box-casts its collider area against targetMask.
 * StartSkill must run first: it fetches two hit data entries, resets state and sets isInited, and
 * Update does nothing before that. A KI_BLAST hit is told to destroy itself, and the first hitbox
 * reached takes the charged hit once, after which the owner's current state is reloaded. Passing
 * beyond 2000 units on either axis schedules removal one second later.
 */
using UnityEngine;
using DG.Tweening;

public class PowerOrb : BaseSkill
{
    private Transform mTrans;
	bool destroy;
    private float push_speed_opponent;
    private float push_speed_owner;
    public float moveSpeed = 1f;
    public float ScaleTime = 1f;

    private HitData mainHit, mainChargeHit;
    private float elapsedTime;
    /// <summary>
    /// Stays 0 until the first hitbox is struck, then becomes 1, so the charged hit lands only once
    /// per StartSkill.
    /// </summary>
    private int processTrigger;
    private bool isInited, isCharge, expireHit;
    private BoxCollider2D mBoxAttackCollider;

    /// <summary>
    /// Adds to the owner push speed, which StartSkill resets to moveSpeed.
    /// </summary>
    public override void OwnerPushSpeed(float speed)
    {
        push_speed_owner += speed;

    }
    public override void StartSkill(BaseCharacter _owner)
    {
        base.StartSkill(_owner);

        mainChargeHit = owner.GetHitData(HitDataIndexName.ULTIMATE_MOVE_0);
        mainHit = owner.GetHitData(HitDataIndexName.ULTIMATE_MOVE_1);
		
        push_speed_owner = moveSpeed;
        push_speed_opponent = 0;
		elapsedTime = 0;
        processTrigger = 0;
		expireHit = false;
		destroy = false;
		isCharge = false;

		mBoxAttackCollider = GetComponent<BoxCollider2D> ();
		isInited = true;

		InitHitData ();
    }

    private void Start()
    {

            mTrans = transform.GetChild(0);
			// Shrinks the child to a tenth, then tweens each axis to ten times that over ScaleTime
			// seconds; a scale of 2 drops to 0.2 and grows back to 2.
			mTrans.localScale *= 0.1f;
			mTrans.DOScaleX(mTrans.localScale.x * 10, ScaleTime);
			mTrans.DOScaleY(mTrans.localScale.y * 10, ScaleTime);
			mTrans.DOScaleZ(mTrans.localScale.z * 10, ScaleTime);
    }
    public override void OppenentPushSpeed(float speed)
    {
        push_speed_opponent = speed;
    }

    void Update()
    {
		// Once destroy is set, moves and hit checks stop for the one second left before removal.
		if (destroy||!isInited)
			return;

		UpdateMove();
		CheckHitOnSC ();

		if (transform.position.x > 2000 || transform.position.x < -2000 || transform.position.y > 2000 || transform.position.y < -2000)
		{
			destroy = true;
			Destroy(gameObject, 1f);
		}
    }

    void UpdateMove()
    {
        Vector3 moveDistance = transform.right * moveSpeed * Time.deltaTime;
        transform.position += moveDistance;
    }

    public override bool CanHitOppenent()
    {
        // A box 2000 wide centred 1000 ahead spans from the orb to 2000 units forward along its
        // right axis, with the collider's height; a zero direction and distance make the cast a
        // plain overlap test.
        Vector3 real_center_new = transform.position + transform.right * 1000;
        Vector2 realSize_new = new Vector2(2000, mBoxAttackCollider.size.y);
        RaycastHit2D[] hits_new = Physics2D.BoxCastAll(real_center_new, realSize_new, transform.eulerAngles.z, Vector2.zero, 0, targetMask);

        int num_hit_new = hits_new.Length;
        if (num_hit_new > 0)
        {
            for (int i = 0; i < num_hit_new; i++)
            {

					if (hits_new[i].transform.Equals(transform))
                    continue;

                if (hits_new[i].collider.CompareTag("KI_BLAST"))
                    continue;
                if (hits_new[i].collider.CompareTag("KI_BEAM"))
                    continue;

                // The first collider carrying a HitboxArea makes the result true; if none does,
                // the method returns false.
                HitboxArea box = hits_new[i].collider.GetComponent<HitboxArea>();
                if (box != null)
                {
                    return true;
                }

            }
        }

        return false;
    }

	void CheckHitOnSC(){
		// The box is the collider's size centred on the transform position and turned by its z
		// rotation.
		RaycastHit2D[] hits_new = Physics2D.BoxCastAll(transform.position, mBoxAttackCollider.size, transform.eulerAngles.z, Vector2.zero, 0, targetMask);

		#region SUPER SKILL

		int num_hit_new = hits_new.Length;
		if (num_hit_new > 0)
		{
			for (int i = 0; i < num_hit_new; i++)
			{
				if (hits_new[i].transform.Equals(transform))
					continue;

				if (hits_new[i].collider.CompareTag("KI_BLAST")) {
					// A KI_BLAST collider is expected to carry a BaseSkill; it is told to destroy
					// itself and is skipped for hitbox checks.
					hits_new [i].collider.GetComponent<BaseSkill>().GetDestroy();
					continue;
				}

				HitboxArea box = hits_new[i].collider.GetComponent<HitboxArea>();
				// Only the first hitbox this orb meets takes the charged hit, with its effect
				// spawned at the contact point.
				if (box != null&&processTrigger==0)
				{
					processTrigger = 1;
					box.parent.OnGetHit(mainChargeHit, hits_new[i].point);
					Transform fx = owner.effectSpam.SpawnPrefab(mainChargeHit.hitFx);
					fx.position = hits_new[i].point;

					SuperSkillReloadParam param = new SuperSkillReloadParam(true,false,false);
					owner.currentState.ReloadState(param);
				}
			}
		}
		#endregion
	}

    void InitHitData()
    { 
    }





}
