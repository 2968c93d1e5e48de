using UnityEngine;


public class AutoPlayAudio : MonoBehaviour 
{
    public AudioSource source;
    public float lifeTime;

#if BN_NGUI
        void OnSpawned(PathologicalGames.SpawnPool pool)
#else
    void OnEnable()
#endif
    {
        if (!InGameManager.I.isMute)
        {
            source.Play();
        }

        if (lifeTime < source.clip.length)
#if BN_NGUI
            pool.Despawn(transform, source.clip.length);
#else
		    Destroy(gameObject, source.clip.length);
#endif
        else
        {
#if BN_NGUI
            pool.Despawn(transform, lifeTime);
#else
    		Destroy(gameObject, lifeTime);
#endif
        }
    }
}
