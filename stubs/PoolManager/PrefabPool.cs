// Stand-in for PoolManager (object pooling plug-in): PrefabPool, the instances of one prefab
// inside a SpawnPool. preloadAmount instances are made (inactive) when the pool is created.
// cullDespawned only says whether spare despawned instances may be destroyed; this stand-in never
// culls, which is what the game asks for (it sets false).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    [Serializable]
    public class PrefabPool
    {
        public Transform prefab;
        public int preloadAmount = 1;
        public bool cullDespawned;

        // Runtime state, not serialized (private).
        List<Transform> spawned = new List<Transform>();
        List<Transform> despawned = new List<Transform>();

        public PrefabPool(Transform prefab)
        {
            this.prefab = prefab;
        }

        internal void AddDespawned(Transform instance)
        {
            despawned.Add(instance);
        }

        internal void MoveToSpawned(Transform instance)
        {
            spawned.RemoveAll(t => t == null);
            despawned.Remove(instance);
            spawned.Add(instance);
        }

        internal void MoveToDespawned(Transform instance)
        {
            spawned.Remove(instance);
            despawned.Add(instance);
        }

        /// <summary>The oldest despawned instance still alive, or null; destroyed ones are
        /// dropped.</summary>
        internal Transform TakeDespawned()
        {
            despawned.RemoveAll(t => t == null);
            return despawned.Count > 0 ? despawned[0] : null;
        }

        internal bool HasSpawned(Transform instance)
        {
            return instance != null && spawned.Contains(instance);
        }
    }
}
