using UnityEngine;

/// <summary>
/// Keeps the transform in transform_ so it is looked up once.
/// </summary>
public class CachedMonoBehaviour : MonoBehaviour
{
    private Transform cachedTransform;

    public Transform transform_
    {
        get
        {
            if (cachedTransform == null)
            {
                cachedTransform = transform;
            }
            return cachedTransform;
        }
    }
}
