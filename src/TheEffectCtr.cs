/*
 * Gives each spawned effect a lifetime. A non-looping, non-pooled effect destroys itself
 * SurivalTime seconds after Start, while DespawnTheParticle returns it to PoolCtr after a delay
 * instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 特效初始化和销毁
/// </summary>
public class TheEffectCtr : MonoBehaviour
{
    /// <summary>
    /// 是不是循环播放的boolean
    /// </summary>
    [HideInInspector]
    public bool IsLoop = false;

    /// <summary>
    /// 存活的时间
    /// </summary>
    [HideInInspector]
    public float SurivalTime = 0;
      
    /// <summary>
    /// 是不是使用对象池
    /// </summary>
    private bool _isUsePool = false;
     
    private void Start()
    { 
        // Start is not called during Instantiate. Calling DespawnTheParticle right after creating
        // the clone therefore sets _isUsePool in time to skip the timed destroy.
        if (!IsLoop && !_isUsePool)
        {
            StartCoroutine("DestroyMy", SurivalTime);
        }
    }

    IEnumerator DestroyMy(float _Timer)
    {
        yield return new WaitForSeconds(_Timer);
        DestroyObject(this.gameObject);
    }

    public void DespawnTheParticle(float _Time=1)
    {
        // Marks the effect as pooled so a later Start does not also schedule its destruction.
        _isUsePool = true;
        StartCoroutine("WaitTimeToDespawnParticlet", _Time);
    }

    IEnumerator WaitTimeToDespawnParticlet(float _Timer)
    {
        yield return new WaitForSeconds(_Timer);
        PoolCtr.Instance.DespawnPoolPrefab(this.transform);
    }
}
