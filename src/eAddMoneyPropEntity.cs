/*
 * eAddMoneyPropEntity is a prop that multiplies GameManager.GetGoldCoinScale by ChangeValue on
 * each use, without checking or lowering Count; EffectGone only logs.
 */
using UnityEngine;

public class eAddMoneyPropEntity : PropEntity
{
    public eAddMoneyPropEntity(string _ResName, string _IconName, string _Name, string _Desc, ePropName _ePropName, int _Harm, int _CD, int _ContinuedTime, int _BulletNum, float _ChangeValue, int _CopperCoinPrice, int _GoldCoinPrice, int _DiamondPrice) : base(_ResName, _IconName, _Name, _Desc, _ePropName, _Harm, _CD, _ContinuedTime, _BulletNum, _ChangeValue, _CopperCoinPrice, _GoldCoinPrice, _DiamondPrice)
    {
    }
    public eAddMoneyPropEntity(PropEntity _Prop) : base(_Prop)
    {
    }
    public override void EffectGone()
    {
        Debug.Log("效果消失");
    }

    public override void UseProp()
    {
        // Uses compound: a ChangeValue of 2 applied twice gives a scale of 4, and nothing here
        // resets it.
        GameManager.Instance.GetGoldCoinScale *= ChangeValue;
    }
}
