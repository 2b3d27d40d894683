/*
 * Keeps one PathologicalGames spawn pool for bullets, hit particles and RealPos objects, reached
 * through the static Instance set in Awake. Start creates the pool, registers six prefab pools
 * capped at 50 instances under named group objects, and starts a background despawn loop. Because
 * the pool exists only after Start, no Get method may be called before this component's Start has
 * run. Each Get method spawns from its prefab pool, reparents and renames the instance, and
 * particles schedule their own return one second later through TheEffectCtr.
 */
using PathologicalGames;
using System.Collections;
using UnityEngine;

public class PoolCtr : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other components can reach it from their own Start onward.
    /// </summary>
    public static PoolCtr Instance;

    private SpawnPool _spawnPool;
    private string _spawnPoolName = "DorraNex";
    /// <summary>
    /// Delay used by the background loop after a despawn; its idle wait is ten times this.
    /// </summary>
    private float _autoRemoveTime;

    private Transform _bulletPrefab;
    private string _bulletGroupName = "BulletGroup";
    private GameObject _bulletGroup;

    private Transform _shootPlaneParticlePrefab;
    private string _shootPlaneParticleGroupName = "ShootPlaneParticleGroup";
    private GameObject _shootPlaneParticleGroup;

    private Transform _shootFireParticlePrefab;
    private string _shootFireParticleGroupName = "ShootFireParticleGroup";
    private GameObject _shootFireParticleGroup;

    private Transform _shootNPCNormalParticlePrefab;
    private string _shootNPCNormalParticleGroupName = "ShootNPCNormalParticleGroup";
    private GameObject _shootNPCNormalParticleGroup;

    private Transform _shootNPCHitHeadParticlePrefab;
    private string _shootNPCHitHeadParticleGroupName = "ShootNPCHitHeadParticleGroup";
    private GameObject _shootNPCHitHeadParticleGroup;

    private Transform _shootRealPosPrefab;
    private string _shootRealPosPrefabGroupName = "ShootRealPosPrefabGroup";
    private GameObject _shootRealPosPrefabGroup;

    private void Awake()
    {
        Instance = this;
    }

	private void Start ()
    {
        _spawnPool = PoolManager.Pools.Create(_spawnPoolName);
        _autoRemoveTime = 3f;

        Init();

        StartCoroutine(Despawn());
	}

    /// <summary>
    /// 销毁对象池
    /// </summary>
    private void OnDestroy()
    {
        // Removes the SpawnPool component made in Start when this controller goes away.
        Destroy(_spawnPool);
    }

    // Customize some initializing step for the pool
    private void Init()
    {
        // Each step needs _spawnPool, which Start creates just before calling this.
        BulletPoolInit();
        ShootingPlaneParticlePoolInit();
        ShootingFireParticlePoolInit();
        ShootingNPCNormalPoolInit();
        ShootingNPCHitHeadPoolInit();
        ShootRealPosInit();
    }

    private void BulletPoolInit()
    {
        _bulletPrefab = Resources.Load<Transform>("Bullet/BulletPrefab");
        _bulletGroup = new GameObject();
        _bulletGroup.transform.position = Vector3.zero;
        _bulletGroup.transform.parent = _spawnPool.transform;
        _bulletGroup.name = _bulletGroupName;
        // Each prefab pool is registered with the spawn pool, then capped at 50 instances.
        var _pool = new PrefabPool(_bulletPrefab);
        _spawnPool.CreatePrefabPool(_pool);
        _pool.limitInstances = true;
        _pool.limitAmount = 50;
    }

    public GameObject GetBullet()
    {
        // Spawn may hand back a reused instance, so parent, rotation from the prefab, and name are
        // set again here.
        Transform _instance = _spawnPool.Spawn(_bulletPrefab);
        BulletController _bulletCtr = _instance.GetComponent<BulletController>();
        _bulletCtr.DespawnBullet();
        _instance.parent = _bulletGroup.transform;
        _instance.transform.eulerAngles = _bulletPrefab.eulerAngles;
        _instance.name = "Bullet";
        return _instance.gameObject;
    }

    private void ShootingPlaneParticlePoolInit()
    {
        _shootPlaneParticlePrefab = ParticleSingleton.Instance.GetEffectPrefab(eParticleType.eShootingPlane, string.Empty).transform;
        _shootPlaneParticleGroup = new GameObject(_shootPlaneParticleGroupName);
        _shootPlaneParticleGroup.transform.position = Vector3.zero;
        _shootPlaneParticleGroup.transform.parent = _spawnPool.transform;
        var _pool = new PrefabPool(_shootPlaneParticlePrefab);
        _spawnPool.CreatePrefabPool(_pool);
        _pool.limitInstances = true;
        _pool.limitAmount = 50;
    }

    public GameObject GetShootingPlaneParticle(Vector3 _Pos)
    {
        Transform _instance = _spawnPool.Spawn(_shootPlaneParticlePrefab);
        _instance.position = _Pos;
        _instance.parent = _shootPlaneParticleGroup.transform;
        _instance.name = "ShootPlaneParticle";
        // Adds TheEffectCtr the first time an instance is used; later spawns of that pooled
        // instance find it already attached.
        TheEffectCtr _TheEffectCtr = _instance.GetComponent<TheEffectCtr>();
        if (_TheEffectCtr == null)
        {
            _TheEffectCtr = _instance.gameObject.AddComponent<TheEffectCtr>();
        }
        // Returns the particle to the pool one second after spawning.
        _TheEffectCtr.DespawnTheParticle(1f);
        return _instance.gameObject;
    }

    private void ShootingFireParticlePoolInit()
    {
        _shootFireParticlePrefab = ParticleSingleton.Instance.GetEffectPrefab(eParticleType.eShootingFire, string.Empty).transform;
        _shootFireParticleGroup = new GameObject(_shootFireParticleGroupName);
        _shootFireParticleGroup.transform.position = Vector3.zero;
        _shootFireParticleGroup.transform.parent = _spawnPool.transform;
        var _pool = new PrefabPool(_shootFireParticlePrefab);
        _spawnPool.CreatePrefabPool(_pool);
        _pool.limitInstances = true;
        _pool.limitAmount = 50;
    }

    public GameObject GetShootingFireParticle(Vector3 _Pos)
    {
        // Same spawn, reparent, rename and one-second return as the plane particle, for the fire
        // effect.
        Transform _instance = _spawnPool.Spawn(_shootFireParticlePrefab);
        _instance.position = _Pos;
        _instance.parent = _shootFireParticleGroup.transform;
        _instance.name = "ShootFireParticle";

        TheEffectCtr _TheEffectCtr = _instance.GetComponent<TheEffectCtr>();
        if (_TheEffectCtr == null)
        {
            _TheEffectCtr = _instance.gameObject.AddComponent<TheEffectCtr>();
        }
        _TheEffectCtr.DespawnTheParticle(1f);
        return _instance.gameObject;
    }

    private void ShootingNPCNormalPoolInit()
    {
        _shootNPCNormalParticlePrefab = ParticleSingleton.Instance.GetEffectPrefab(eParticleType.eNPCNormalApplyDamage, string.Empty).transform;
        _shootNPCNormalParticleGroup = new GameObject(_shootNPCNormalParticleGroupName);
        _shootNPCNormalParticleGroup.transform.position = Vector3.zero;
        _shootNPCNormalParticleGroup.transform.parent = _spawnPool.transform;
        var _pool = new PrefabPool(_shootNPCNormalParticlePrefab);
        _spawnPool.CreatePrefabPool(_pool);
        _pool.limitInstances = true;
        _pool.limitAmount = 50;
    }

    public GameObject GetShootingNPCNormalParticle(Vector3 _Pos)
    {
        // Same pattern as the plane particle, for a normal NPC hit.
        Transform _instance = _spawnPool.Spawn(_shootNPCNormalParticlePrefab);
        _instance.position = _Pos;
        _instance.parent = _shootNPCNormalParticleGroup.transform;
        _instance.name = "ShootNPCNormalParticle";

        TheEffectCtr _TheEffectCtr = _instance.GetComponent<TheEffectCtr>();
        if (_TheEffectCtr == null)
        {
            _TheEffectCtr = _instance.gameObject.AddComponent<TheEffectCtr>();
        }
        _TheEffectCtr.DespawnTheParticle(1f);
        return _instance.gameObject;
    }

    private void ShootingNPCHitHeadPoolInit()
    {
        _shootNPCHitHeadParticlePrefab = ParticleSingleton.Instance.GetEffectPrefab(eParticleType.eNPCHitHeadApplyDamage, string.Empty).transform;
        _shootNPCHitHeadParticleGroup = new GameObject(_shootNPCHitHeadParticleGroupName);
        _shootNPCHitHeadParticleGroup.transform.position = Vector3.zero;
        _shootNPCHitHeadParticleGroup.transform.parent = _spawnPool.transform;
        var _pool = new PrefabPool(_shootNPCHitHeadParticlePrefab);
        _spawnPool.CreatePrefabPool(_pool);
        _pool.limitInstances = true;
        _pool.limitAmount = 50;
    }

    public GameObject GetShootingNPCHitHeadParticle(Vector3 _Pos)
    {
        // Same pattern as the plane particle, for a head hit.
        Transform _instance = _spawnPool.Spawn(_shootNPCHitHeadParticlePrefab);
        _instance.position = _Pos;
        _instance.parent = _shootNPCHitHeadParticleGroup.transform;
        _instance.name = "ShootNPCHitHeadParticle";

        TheEffectCtr _TheEffectCtr = _instance.GetComponent<TheEffectCtr>();
        if (_TheEffectCtr == null)
        {
            _TheEffectCtr = _instance.gameObject.AddComponent<TheEffectCtr>();
        }
        _TheEffectCtr.DespawnTheParticle(1f);
        return _instance.gameObject;
    }

    private void ShootRealPosInit()
    {
        // Loaded as a GameObject from Resources and pooled by its Transform.
        _shootRealPosPrefab = Resources.Load<GameObject>("Texture/ShootEffect/RealPos").transform;
        _shootRealPosPrefabGroup = new GameObject(_shootRealPosPrefabGroupName);
        _shootRealPosPrefabGroup.transform.position = Vector3.zero;
        _shootRealPosPrefabGroup.transform.parent = _spawnPool.transform;
        var _pool = new PrefabPool(_shootRealPosPrefab);
        _spawnPool.CreatePrefabPool(_pool);
        _pool.limitInstances = true;
        _pool.limitAmount = 50;
    }

    public GameObject GetShootRealPosInit()
    {
        // Unlike the other Get methods, this sets no position or parent and schedules no despawn,
        // so the instance stays put until something moves or despawns it.
        Transform _instance = _spawnPool.Spawn(_shootRealPosPrefab);
        _instance.name = "ShootRealPos";
        return _instance.gameObject;
    }

    /// <summary>
    /// While the pool's count is above zero it despawns the instance at index 0, waits 3 s and then
    /// 30 s more, so one instance goes every 33 s; with none it rechecks every 30 s.
    /// </summary>
    private IEnumerator Despawn()
    {
        while (true)
        {
            if (_spawnPool.Count > 0)
            {
                Transform instance = _spawnPool[0];
                _spawnPool.Despawn(instance);
                yield return new WaitForSeconds(_autoRemoveTime);
            }
            yield return new WaitForSeconds(_autoRemoveTime * 10);
        }
    }

    public void DespawnPoolPrefab(Transform _Tra)
    {
        // An object that is already inactive is not passed to Despawn again.
        if (!_Tra.gameObject.activeSelf)
        {
            return;
        }
        _spawnPool.Despawn(_Tra);
    }
}
