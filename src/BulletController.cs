/*
 * Moves a bullet along Dir each frame and, once DespawnBullet is called, hands it back to the pool
 * after a fixed delay.
 */
using UnityEngine;
using System.Collections;

public class BulletController : MonoBehaviour
{
    public Vector3 Dir = Vector3.zero;
    private float _speed = 100f;
    public int Attack;
    private float _haveTime = 2f;
    // Update is called once per frame
    void Update()
    {
        // Scaling by deltaTime keeps the speed frame-rate independent, so a unit-length Dir covers
        // 100 units per second along the bullet's own axes.
        transform.Translate(Dir * Time.deltaTime* _speed, Space.Self);
    }

    public void DespawnBullet()
    {
        StartCoroutine(WaitTimeToDespawnBullet());
    }

    IEnumerator WaitTimeToDespawnBullet()
    {
        yield return new WaitForSeconds(_haveTime);
        PoolCtr.Instance.DespawnPoolPrefab(transform);
    }
}
