// Stand-in for PathologicalGames' PrefabPool: one prefab's settings and instances inside a SpawnPool.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class PrefabPool
    {
        public Transform prefab;
        public int preloadAmount = 1;
        public bool limitInstances;
        public int limitAmount = 100;
        public bool limitFIFO;
        // Culling settings are kept; despawned instances are never culled.
        public bool cullDespawned;
        public int cullAbove = 50;
        public int cullDelay = 60;
        public int cullMaxPerPass = 5;

        internal readonly List<Transform> Spawned = new List<Transform>();
        internal readonly List<Transform> Despawned = new List<Transform>();

        public PrefabPool(Transform prefab)
        {
            this.prefab = prefab;
        }

        internal Transform Make(Transform parent)
        {
            Transform instance = (Transform)Object.Instantiate(prefab);
            instance.parent = parent;
            return instance;
        }

        /// <summary>Forgets instances destroyed from outside.</summary>
        internal void Prune()
        {
            Spawned.RemoveAll(t => t == null);
            Despawned.RemoveAll(t => t == null);
        }
    }
}
