// Stand-in for PoolManager (object pooling plug-in): the pool registry behind PoolManager.Pools.
// Looking up a pool name that no live SpawnPool holds is an error (KeyNotFoundException).
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public sealed class SpawnPoolRegistry
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        internal SpawnPoolRegistry() { }

        public SpawnPool this[string poolName]
        {
            get
            {
                SpawnPool pool;
                if (!pools.TryGetValue(poolName, out pool) || pool == null)
                {
                    throw new KeyNotFoundException("PoolManager: no SpawnPool named '" + poolName + "'");
                }
                return pool;
            }
        }

        /// <summary>A later pool under a name already in use takes the name over.</summary>
        internal void Add(SpawnPool pool)
        {
            SpawnPool existing;
            if (pools.TryGetValue(pool.poolName, out existing) && existing != null && !ReferenceEquals(existing, pool))
            {
                Debug.LogWarning("PoolManager: a second SpawnPool named '" + pool.poolName + "' replaces the first");
            }
            pools[pool.poolName] = pool;
        }

        internal void Remove(SpawnPool pool)
        {
            SpawnPool existing;
            if (pool.poolName != null && pools.TryGetValue(pool.poolName, out existing) && ReferenceEquals(existing, pool))
            {
                pools.Remove(pool.poolName);
            }
        }

        internal void Clear()
        {
            pools.Clear();
        }
    }
}
