/*
 * Scrolls this sprite's material texture sideways by speed times elapsed time, 0.5 units per
 * second by default.
 */
using UnityEngine;

public class Parallax : MonoBehaviour
{
    public float speed = 0.5F;
    private SpriteRenderer rend;
    void Start()
    {
        rend = GetComponent<SpriteRenderer>();
    }
    Vector2 offset = new Vector2(0, 0);
    void Update()
    {
        offset.x = Time.time * speed;

        rend.material.mainTextureOffset = offset;
    }
}
