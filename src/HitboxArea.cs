/*
 * Gives a hitbox a reference to its owning BaseCharacter.
 */
using UnityEngine;

public class HitboxArea : MonoBehaviour
{
    [HideInInspector]
    public BaseCharacter parent;

    void Awake()
    {
        // Checks this object, then its ancestors; null if none.
        parent = GetComponentInParent<BaseCharacter>();
    }
}
