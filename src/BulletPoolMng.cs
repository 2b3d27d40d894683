using UnityEngine;
using System.Collections;
using PathologicalGames;
 

/// <summary>
/// Creates the "Bullet" pool at startup and periodically returns its oldest live instance.
/// </summary>
public class BulletPoolMng : MonoBehaviour
{

    public static BulletPoolMng Instance;

    public Transform BulletPrefab;

    public string poolName = "Bullet";
    public int spawnAmount = 20;
    public float spawnInterval = 1;


    public SpawnPool pool;


    void Awake()
    {
        // The last instance to wake wins, so only one manager should exist per scene.
        Instance = this;
    }

    void Start()
    {
        // Start runs after every Awake, so the prefab is read here once GameManager has had its
        // Awake.
        BulletPrefab = GameManager.Instance.GMRes.BulletPrefab;

        pool = PoolManager.Pools.Create(poolName);
        pool.group.name = "BulletGroup";
        pool.group.parent = transform;
        pool.group.localPosition = new Vector3(1.5f, 0f, 0f);
        pool.group.localRotation = Quaternion.identity;

        PrefabPool prefabPool = new PrefabPool(BulletPrefab);
        //以下为预设池PrefabPool的属性
        prefabPool.preloadAmount = 2; //  预加载数量
        prefabPool.cullDespawned = false;  //  确定prefabPool是否收回 Despawned
        prefabPool.cullAbove = 2; //In conjunction with using CullDespawned, when the count of Despawned instances goes over this value, the prefab pool will scheduled Culling for the excess instances.
        prefabPool.cullDelay = 3; //In conjunction with using CullDespawned, the delay in seconds between the last Despawn call and starting the culling pass. Any further Despawns will reset the timeout.
        prefabPool.cullMaxPerPass = 2; //In conjunction with using CullDespawned, the max number of instances culled per pass.
        // With limitFIFO, a 21st spawn reuses the oldest active bullet even if it was never
        // despawned.
        prefabPool.limitInstances = true; //Limiting to an upper bound of an as big as you want default 100
        prefabPool.limitAmount = 20;      //  最多可以有20个
        prefabPool.limitFIFO = true;      //This means that you can Free a Constrained Instance even if it hasn't been Despawned.

        pool.CreatePrefabPool(prefabPool);

        StartCoroutine(Despawner());

    }

    /// <summary>
    /// Runs for the lifetime of the object and keeps at most one spawned bullet alive per interval:
    /// pool[0], the oldest, is despawned each tick while two or more exist.
    /// </summary>
    IEnumerator Despawner()
    {
        while (true)
        {
            if (pool.Count > 1)
            {
                Transform instance = pool[0];
                Instance.pool.Despawn(instance);
            }

            // spawnInterval of 1 gives one despawn per second; a value of 0 or less still waits
            // until the next frame.
            yield return new WaitForSeconds(Instance.spawnInterval);
        }
    }
}
