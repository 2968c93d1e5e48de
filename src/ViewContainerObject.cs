/*
 * An empty component that only inherits CachedMonoBehaviour and adds no members.
 */
using UnityEngine;

public class ViewContainerObject : CachedMonoBehaviour
{
    
}
