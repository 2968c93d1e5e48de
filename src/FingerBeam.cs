/*
 * Grows a three-part beam outward from startPoint each frame, keeping the end cap, the collider
 * and the stretched middle sprite in step with the current length. StartSkill caches the sprite
 * widths once per pooled instance. CheckDir then resets the beam to its shortest form, and Update
 * lengthens it by moveSpeed per second.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public class FingerBeam : BaseSkill
{
    public float moveSpeed = 1;
    public Transform startPoint;
    public Transform midPoint;
    public Transform endPoint;
    public float height;
    private float midWide;
    private float midWideScale = 1;
    private float startWide;
    private float endWide;
    private Material material;
    private float distance;
    private BoxCollider2D boxCollider2D;

    private SpawnPool poolBom;
    private List<int> hitList;

    private void Move()
    {
        Vector3 delta = startPoint.right * midWideScale;
        distance = distance + moveSpeed * Time.deltaTime;
        endPoint.position = startPoint.position + delta * distance;
        Vector2 vec2 = boxCollider2D.size;
        vec2.x = distance;
        boxCollider2D.size = vec2;
        vec2.y = 0;
        // The offset is half the width, so the collider spans from the local origin out to
        // distance instead of being centred on it.
        vec2.x /= 2f;
        boxCollider2D.offset = vec2;

        Vector3 toadoo = midPoint.localScale;
        // The middle piece fills whatever the caps leave: with cap widths 10 and 10 and midWide
        // 20, a distance of 80 gives a scale of (80-10-10)/20 = 3, and the texture scale follows.
        toadoo.x = (distance - startWide - endWide) / midWide;
        midPoint.localScale = toadoo;
        material.mainTextureScale = new Vector2(toadoo.x, 1);
    }

    void OnKillInstance(SpawnPool pool)
    {
        poolBom = pool;
    }

    public override void StartSkill(BaseCharacter _owner)
    {
        base.StartSkill(_owner);
        // A null hitList marks the first start of this pooled instance, so widths and components
        // are read only then; later starts just clear the list.
        if (hitList == null)
        {
            hitList = new List<int>();
            material = midPoint.GetComponent<SpriteRenderer>().material;
            startWide = startPoint.GetComponent<SpriteRenderer>().sprite.rect.size.x;
            midWide = midPoint.GetComponent<SpriteRenderer>().sprite.rect.size.x;
            endWide = endPoint.GetComponent<SpriteRenderer>().sprite.rect.size.x;
            boxCollider2D = GetComponent<BoxCollider2D>();
        }
        else
        {
            hitList.Clear();
        }
        CheckDir();
    }

    void CheckDir()
    {
        // Facing comes from the sign of the x scale, and a negative scale sends the beam the other
        // way along startPoint.right.
        midWideScale = transform.localScale.x > 0 ? 1 : -1;
        // The starting length is the three sprite widths end to end, which makes the middle scale
        // exactly 1, as set below.
        distance = startWide + midWide + endWide;
        Vector3 delta = startPoint.right * midWideScale;
        endPoint.position = startPoint.position + delta * distance;
        Vector2 vec2 = boxCollider2D.size;
        vec2.x = distance;
        boxCollider2D.size = vec2;
        vec2.y = 0;
        vec2.x /= 2f;
        boxCollider2D.offset = vec2;

        Vector3 food = midPoint.localScale;
        food.x = 1;
        midPoint.localScale = food;
    }

    void Update()
    {
        Move();
        CheckBlock();
    }

    private void CheckBlock()
    {

    }

    private void OnDrawGizmos()
    {
    }
}
