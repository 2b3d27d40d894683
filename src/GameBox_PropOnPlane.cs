/*
 * Runs a road boost pad whose look depends on IsGod: red or blue at Start. When the player car's
 * collider enters, it counts the pickup, adds score and applies a 3-second speed boost, with god
 * mode when IsGod is set. It then destroys itself.
 */
using UnityEngine;
using System.Collections;

/// <summary>
///  路面上的含有道具的贴图，占位用，不能碰撞，能够碰撞的物体是透明的。
/// </summary>
public class GameBox_PropOnPlane : MonoBehaviour
{
    public GameBoxEntity MyGameBoxEntity;
    /// <summary>
    /// Chooses both the material and which boost call is made.
    /// </summary>
    public bool IsGod=false;
    void Start()
    {
        if (IsGod)
        {
            renderer.material = Resources.Load<Material>("AddSpeedMainMaterials/Red");
        }
        else
        {
            renderer.material = Resources.Load<Material>("AddSpeedMainMaterials/Blue");
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.parent != null && other.transform.parent.tag == "Player")
        {
            HeroEntity.Instance.CarModeGetAddSpeedNum++;

            CarController _CarControllerCall = GameManager.Instance.CarModeCtrl.CarCurrentData.CarController;
            _CarControllerCall.HitAddSpeedAddScore(MyGameBoxEntity.Score);

            if (!IsGod)
            {
                _CarControllerCall.HitAddSpeed(MyGameBoxEntity.deSpeed, 3f);
                
            }
            else 
            {
                _CarControllerCall.HitAddSpeedAndGod(MyGameBoxEntity.deSpeed, 3f);
            }

            Destroy(gameObject);
        }
    }


    IEnumerator WaitTimerToRemoveRigidbody()
    {
        // After 2 seconds the rigidbody is dropped and the collider becomes a trigger, so
        // OnTriggerEnter can fire.
        yield return new WaitForSeconds(2);
        if (rigidbody != null)
        {
            Destroy(rigidbody);
        }
        collider.isTrigger = true;
    }
}
