// Stand-in for PoolManager (object pooling plug-in): SpawnPool, a MonoBehaviour that hands out
// instances of prefabs and takes them back for reuse. The plain rules of this stand-in:
// - Name: in Awake the pool registers in PoolManager.Pools under `poolName`; when that is empty,
//   under its object's name with a trailing "Pool" dropped ("InGameEffectPool" -> "InGameEffect").
//   It leaves the registry in OnDestroy.
// - Prefabs: CreatePrefabPool adds a prefab pool; Spawn(Transform) of a prefab that has no prefab
//   pool yet makes one for it.
// - Spawn(string name): the prefab pool whose prefab has that name; else the prefab
//   Resources.Load<GameObject>(resourcesFolder + "/" + name) (just `name` when resourcesFolder is
//   empty); else an error is logged and null is answered.
// - An instance is made with Object.Instantiate under the pool's transform. Despawn sends it
//   "OnDespawned", puts it back under the pool's transform and deactivates it; a later Spawn of the
//   same prefab reactivates it as it was left (position, rotation and scale are the caller's to
//   set) and sends "OnSpawned". Both messages carry this SpawnPool and need no receiver.
// - Despawn(instance, delay) despawns after `delay` seconds of scaled game time (a coroutine on the
//   pool); it is dropped if the instance was despawned and spawned again in between.
// - Instances destroyed from outside are forgotten.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        public string resourcesFolder = "";

        /// <summary>The prefab pools by prefab name (the first prefab of a name keeps it).</summary>
        public Dictionary<string, PrefabPool> prefabPools { get; } = new Dictionary<string, PrefabPool>();

        readonly List<PrefabPool> allPrefabPools = new List<PrefabPool>();
        readonly Dictionary<Transform, int> spawnCounts = new Dictionary<Transform, int>();
        bool registered;

        void Awake()
        {
            if (string.IsNullOrEmpty(poolName))
            {
                string objectName = gameObject.name;
                poolName = objectName.EndsWith("Pool") ? objectName.Substring(0, objectName.Length - 4) : objectName;
            }
            PoolManager.Pools.Add(this);
            registered = true;
        }

        void OnDestroy()
        {
            if (registered) PoolManager.Pools.Remove(this);
            registered = false;
        }

        public void CreatePrefabPool(PrefabPool prefabPool)
        {
            if (prefabPool.prefab == null)
            {
                Debug.LogError("SpawnPool " + poolName + ": a PrefabPool needs a prefab");
                return;
            }
            if (FindPrefabPool(prefabPool.prefab) != null || allPrefabPools.Contains(prefabPool)) return;
            allPrefabPools.Add(prefabPool);
            if (!prefabPools.ContainsKey(prefabPool.prefab.name)) prefabPools[prefabPool.prefab.name] = prefabPool;
            for (int i = 0; i < prefabPool.preloadAmount; i++)
            {
                Transform instance = MakeInstance(prefabPool.prefab);
                instance.gameObject.SetActive(false);
                prefabPool.AddDespawned(instance);
            }
        }

        public Transform Spawn(string prefabName)
        {
            PrefabPool prefabPool;
            if (prefabPools.TryGetValue(prefabName, out prefabPool) && prefabPool.prefab != null)
            {
                return Spawn(prefabPool.prefab);
            }
            string path = string.IsNullOrEmpty(resourcesFolder) ? prefabName : resourcesFolder + "/" + prefabName;
            GameObject loaded = Resources.Load<GameObject>(path);
            if (loaded == null)
            {
                Debug.LogError("SpawnPool " + poolName + ": no prefab named '" + prefabName + "' (looked in Resources/" + path + ")");
                return null;
            }
            return Spawn(loaded.transform);
        }

        public Transform Spawn(Transform prefab)
        {
            if (prefab == null) throw new System.ArgumentNullException("prefab", "SpawnPool " + poolName + ": cannot spawn a null prefab");
            PrefabPool prefabPool = FindPrefabPool(prefab);
            if (prefabPool == null)
            {
                prefabPool = new PrefabPool(prefab);
                prefabPool.preloadAmount = 0;
                CreatePrefabPool(prefabPool);
            }
            Transform instance = prefabPool.TakeDespawned();
            if (instance == null) instance = MakeInstance(prefab);
            prefabPool.MoveToSpawned(instance);
            int count;
            spawnCounts.TryGetValue(instance, out count);
            spawnCounts[instance] = count + 1;
            instance.gameObject.SetActive(true);
            instance.gameObject.SendMessage("OnSpawned", this, SendMessageOptions.DontRequireReceiver);
            return instance;
        }

        public void Despawn(Transform instance)
        {
            PrefabPool prefabPool = PoolOf(instance);
            if (prefabPool == null)
            {
                Debug.LogWarning("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name) + " is not spawned by this pool");
                return;
            }
            prefabPool.MoveToDespawned(instance);
            instance.gameObject.SendMessage("OnDespawned", this, SendMessageOptions.DontRequireReceiver);
            if (instance == null) return;
            if (instance.parent != transform) instance.SetParent(transform);
            instance.gameObject.SetActive(false);
        }

        public void Despawn(Transform instance, float seconds)
        {
            if (!IsSpawned(instance))
            {
                Debug.LogWarning("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name) + " is not spawned by this pool");
                return;
            }
            StartCoroutine(DespawnAfter(instance, spawnCounts[instance], seconds));
        }

        public bool IsSpawned(Transform instance)
        {
            return PoolOf(instance) != null;
        }

        IEnumerator DespawnAfter(Transform instance, int spawnCount, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            int count;
            if (IsSpawned(instance) && spawnCounts.TryGetValue(instance, out count) && count == spawnCount)
            {
                Despawn(instance);
            }
        }

        PrefabPool FindPrefabPool(Transform prefab)
        {
            foreach (PrefabPool prefabPool in allPrefabPools)
            {
                if (ReferenceEquals(prefabPool.prefab, prefab)) return prefabPool;
            }
            return null;
        }

        PrefabPool PoolOf(Transform instance)
        {
            if (instance == null) return null;
            foreach (PrefabPool prefabPool in allPrefabPools)
            {
                if (prefabPool.HasSpawned(instance)) return prefabPool;
            }
            return null;
        }

        Transform MakeInstance(Transform prefab)
        {
            GameObject instance = Instantiate(prefab.gameObject, transform);
            return instance.transform;
        }
    }
}
