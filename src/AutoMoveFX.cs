/*
 * Moves this object each frame along moveDirection at speed units per second, through a Transform
 * cached in Start.
 */
using UnityEngine;

public class AutoMoveFX : MonoBehaviour
{
    public Vector3 moveDirection;
    public float speed;
    private Transform mTrans;

    void Update()
    {
        Vector3 moveDistance = moveDirection * speed * Time.deltaTime;
        mTrans.position += moveDistance;
    }

    void Start()
    {
        mTrans = transform;
    }
}
