// Stand-in for PoolManager (object pooling plug-in): PoolManager.Pools, the registry of the
// SpawnPools in the scene by pool name. A SpawnPool adds itself in Awake and leaves in OnDestroy;
// the registry is emptied when EngineLoop resets.
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolRegistry Pools = new SpawnPoolRegistry();

        static PoolManager()
        {
            EngineLoop.Resetting += Pools.Clear;
        }
    }
}
