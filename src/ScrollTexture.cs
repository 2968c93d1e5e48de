/*
 * Shifts this sprite's _MainTex offset horizontally by scrollSpeed per second of Time.time since
 * startup.
 */
using UnityEngine;

public class ScrollTexture : MonoBehaviour
{
    public float scrollSpeed = 0.5f;
    private SpriteRenderer r;

    void Update()
    {
        float offset = Time.time * scrollSpeed;
        r.material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
    }
    void Start ()
    {
        r = GetComponent<SpriteRenderer>();
    }
}
