/*
 * Pairs an effect prefab Transform with a Vector3 offset in one serializable item.
 */
using System;
using UnityEngine;


[Serializable]
public class FighterEffectItem
{
    public Transform prefab;
    public Vector3 offset;

}
