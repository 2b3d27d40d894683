// Stand-in for PathologicalGames' SpawnPool: keeps instances of its prefabs and reuses despawned ones.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";

        private readonly List<PrefabPool> _prefabPools = new List<PrefabPool>();
        // Every spawned instance of every prefab, oldest first.
        private readonly List<Transform> _spawned = new List<Transform>();

        /// <summary>The parent of the pool's instances.</summary>
        public Transform group
        {
            get { return transform; }
        }

        public int Count
        {
            get
            {
                _spawned.RemoveAll(t => t == null);
                return _spawned.Count;
            }
        }

        public Transform this[int index]
        {
            get
            {
                _spawned.RemoveAll(t => t == null);
                return _spawned[index];
            }
        }

        public void CreatePrefabPool(PrefabPool prefabPool)
        {
            _prefabPools.Add(prefabPool);
            for (int i = 0; i < prefabPool.preloadAmount; i++)
            {
                Transform instance = prefabPool.Make(group);
                instance.gameObject.SetActive(false);
                prefabPool.Despawned.Add(instance);
            }
        }

        /// <summary>
        /// Takes a despawned instance of the prefab, else makes one; null when the prefab's pool is at its limit.
        /// A pool at its limit with limitFIFO despawns its oldest instance and gives that.
        /// </summary>
        public Transform Spawn(Transform prefab)
        {
            PrefabPool prefabPool = _prefabPools.Find(p => p.prefab == prefab);
            if (prefabPool == null)
            {
                prefabPool = new PrefabPool(prefab);
                CreatePrefabPool(prefabPool);
            }
            prefabPool.Prune();
            if (prefabPool.Despawned.Count == 0 && prefabPool.limitInstances && prefabPool.Spawned.Count >= prefabPool.limitAmount)
            {
                if (!prefabPool.limitFIFO || prefabPool.Spawned.Count == 0)
                {
                    return null;
                }
                Despawn(prefabPool.Spawned[0]);
            }
            Transform instance;
            if (prefabPool.Despawned.Count > 0)
            {
                instance = prefabPool.Despawned[0];
                prefabPool.Despawned.RemoveAt(0);
                instance.parent = group;
            }
            else
            {
                instance = prefabPool.Make(group);
            }
            instance.position = prefab.position;
            instance.rotation = prefab.rotation;
            instance.gameObject.SetActive(true);
            prefabPool.Spawned.Add(instance);
            _spawned.Add(instance);
            instance.gameObject.SendMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
            return instance;
        }

        /// <summary>Deactivates the instance and keeps it for the next Spawn of its prefab.</summary>
        public void Despawn(Transform instance)
        {
            PrefabPool prefabPool = _prefabPools.Find(p => p.Spawned.Contains(instance));
            if (prefabPool == null)
            {
                Debug.LogError("SpawnPool " + poolName + ": " + instance.name + " is not a spawned instance of this pool");
                return;
            }
            prefabPool.Spawned.Remove(instance);
            _spawned.Remove(instance);
            instance.gameObject.SendMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
            instance.gameObject.SetActive(false);
            prefabPool.Despawned.Add(instance);
        }
    }
}
