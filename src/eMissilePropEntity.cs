/*
 * eMissilePropEntity is a prop that spends one count and asks the current car's CarController to
 * start a missile; it has no timed end, so EffectGone is empty.
 */
using UnityEngine;

public class eMissilePropEntity : PropEntity
{

    public eMissilePropEntity(string _ResName, string _IconName, string _Name, string _Desc, ePropName _ePropName, int _Harm, int _CD, int _ContinueTime, int _BulletNum, float _ChangeValue, int _CopperCoinPrice, int _GoldCoinPrice, int _DiamondPrice) : base(_ResName, _IconName, _Name, _Desc, _ePropName, _Harm, _CD, _ContinueTime, _BulletNum, _ChangeValue, _CopperCoinPrice, _GoldCoinPrice, _DiamondPrice)
    {
    }
    public eMissilePropEntity(PropEntity _Prop) : base(_Prop)
    {
    }

    public override void EffectGone()
    {
    }

    public override void UseProp()
    {
        if (Count > 0)
        {
            Count--;
            // No GMRes timer is scheduled, unlike the machine-gun and speed props.
            GameManager.Instance.CarModeCtrl.CarCurrentData.CarController.StartUseMissileProp(this);
        }
    }
}
