/*
 * Puts this object back in the pool one second after each time it is enabled.
 */
using UnityEngine;

public class GunModeRealPos : MonoBehaviour {

    private void OnEnable() {
        Invoke("DestroyMySelf", 1.0f);
    }

    private void DestroyMySelf() {
        PoolCtr.Instance.DespawnPoolPrefab(transform);
    }
}
