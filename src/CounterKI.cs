/*
 * Moves a pooled counter projectile along its facing each frame, raycasting one step ahead so it
 * strikes before passing through a target. A hit on a KI_BLAST-tagged collider destroys that skill
 * and this one. Any other hit sends the owner's COUNTER_ATK hit data to a HitboxArea's parent, if
 * one is found, and then despawns. The leading flag records that a hit happened, so OnDespawned
 * spawns the hit effect only in that case. OnKillInstance clears the flag and schedules a despawn
 * after lifeTime.
 */
using PathologicalGames;
using Spine.Unity;
using UnityEngine;

public class CounterKi : BaseSkill
{
    public float moveSpeed = 500;
    public float lifeTime = 5f;
    private Transform view;
    private bool leading;
    private HitData hitData;

    void Start()
    {
        view = transform;
    }

    public override void StartSkill(BaseCharacter owner_)
    {
        base.StartSkill(owner_);
        // Hit data is fetched on every StartSkill, so it follows whichever owner launched this
        // pooled instance.
        hitData = owner.GetHitData(HitDataIndexName.COUNTER_ATK);
    }

    public override void GetDestroy()
    {
        owner.effectSpam.DespawnPrefab(transform);
    }

    void Update()
    {
        Vector3 delta = view.right * moveSpeed * Time.deltaTime;
        CheckBlock(delta);
        view.position += delta;
    }

    void CheckBlock(Vector2 delta)
    {
        RaycastHit2D hit = Physics2D.Raycast(view.position, view.right, delta.magnitude, targetMask);

        if (hit)
        {
            leading = true;
            if (hit.collider.CompareTag("KI_BLAST"))
            {
                hit.collider.GetComponent<BaseSkill>().GetDestroy();
                owner.effectSpam.DespawnPrefab(view);
            }
            else
            {
                HitboxArea hitboxArea = hit.collider.GetComponent<HitboxArea>();
                if (hitboxArea != null)
                {
                    hitboxArea.parent.OnGetHit(hitData, view.position);
                }

                owner.effectSpam.DespawnPrefab(view);
            }
        }
    }

    void OnKillInstance(SpawnPool pool)
    {
        leading = false;
        pool.Despawn(transform, lifeTime);
    }

    void OnDespawned(SpawnPool pool)
    {
        if (leading)
        {
            Transform effectHit = owner.effectSpam.SpawnPrefab(hitData.hitFx);
            effectHit.position = view.position;
        }
    }
}
