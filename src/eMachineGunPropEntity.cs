/*
 * eMachineGunPropEntity is a prop that spends one count, passes itself to
 * CarController.UseMachineGunProp and to GMRes.RealWaitTimeToEffectGoneMachineGun, and ends the
 * effect through CarController in EffectGone.
 */
using UnityEngine;

public class eMachineGunPropEntity : PropEntity
{
    public eMachineGunPropEntity(string _ResName, string _IconName, string _Name, string _Desc, ePropName _ePropName, int _Harm, int _CD, int _ContinuedTime, int _BulletNum, float _ChangeValue, int _CopperCoinPrice, int _GoldCoinPrice, int _DiamondPrice) : base(_ResName, _IconName, _Name, _Desc, _ePropName, _Harm, _CD, _ContinuedTime, _BulletNum, _ChangeValue, _CopperCoinPrice, _GoldCoinPrice, _DiamondPrice)
    {
    }
    public eMachineGunPropEntity(PropEntity _Prop) : base(_Prop)
    {
    }
    public override void EffectGone()
    {
        // EffectGone does nothing when no GameManager instance exists.
        if (GameManager.Instance != null)
        {
            GameManager.Instance.CarModeCtrl.CarCurrentData.CarController.MachineGunPropEffectGone();
        }
    }

    public override void UseProp()
    {
        if (Count > 0)
        {
            Count--;
            // Count is lowered before the car is told, so a use is spent even if the car ignores
            // it.
            GameManager.Instance.CarModeCtrl.CarCurrentData.CarController.UseMachineGunProp(this);
            GameManager.Instance.GMRes.RealWaitTimeToEffectGoneMachineGun(this);
        }
    }
}
