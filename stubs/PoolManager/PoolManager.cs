// Stand-in for PathologicalGames' PoolManager: the entry point that creates spawn pools by name.
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict
    {
        /// <summary>Makes a new object "NAMEPool" holding a SpawnPool of that name.</summary>
        public SpawnPool Create(string poolName)
        {
            GameObject owner = new GameObject(poolName + "Pool");
            SpawnPool pool = owner.AddComponent<SpawnPool>();
            pool.poolName = poolName;
            return pool;
        }
    }
}
