using UnityEngine;

public class AutoDestroyFX : MonoBehaviour
{
    public float lifeTime = 1f;

#if BN_NGUI
    void OnSpawned(PathologicalGames.SpawnPool pool)
#else
    void OnEnable()
#endif
    {
#if BN_NGUI
        pool.Despawn(transform, lifeTime);
#else
		Destroy(gameObject, lifeTime);
#endif
    }
}
