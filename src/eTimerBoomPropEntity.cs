/*
 * eTimerBoomPropEntity is a prop that spends one count to spawn PropGMObject half a unit in front
 * of the camera. It sets the spawned object's Boom.Timer to ContinueTime, names it "Boom" and
 * counts the use on HeroEntity.
 */
using UnityEngine;

public class eTimerBoomPropEntity : PropEntity
{
    public eTimerBoomPropEntity(string _ResName, string _IconName, string _Name, string _Desc, ePropName _ePropName, int _Harm, int _CD, int _ContinuedTime, int _BulletNum, float _ChangeValue, int _CopperCoinPrice, int _GoldCoinPrice, int _DiamondPrice) : base(_ResName, _IconName, _Name, _Desc, _ePropName, _Harm, _CD, _ContinuedTime, _BulletNum, _ChangeValue, _CopperCoinPrice, _GoldCoinPrice, _DiamondPrice)
    {
    }
    public eTimerBoomPropEntity(PropEntity _Prop) : base(_Prop)
    {
    }
    public override void EffectGone()
    {
    }

    public override void UseProp()
    {
        if (Count >= 1)
        {
            Count--;

            Transform camera = CameraController.Instance.transform;
            // Half a unit along the camera's forward axis, with no rotation, because of
            // Quaternion.identity.
            Vector3 vecPos = camera.position + (camera.forward * 0.5f);

            // PropGMObject comes from the entity PropFactroy copied it from.
            GameObject boomGo = (GameObject)GameObject.Instantiate(this.PropGMObject, vecPos, Quaternion.identity);
            // The prefab must carry a Boom component; otherwise GetComponent returns null and this
            // line throws.
            boomGo.GetComponent<Boom>().Timer = ContinueTime;
            boomGo.name = "Boom";
            HeroEntity.Instance.GunModeUseBoomNum++;
        }
    }
}
