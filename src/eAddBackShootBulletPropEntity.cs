/*
 * eAddBackShootBulletPropEntity is a prop whose use and effect-end only write log messages,
 * without touching Count or game state.
 */
using UnityEngine;

public class eAddBackShootBulletPropEntity : PropEntity
{
    public eAddBackShootBulletPropEntity(string _ResName, string _IconName, string _Name, string _Desc, ePropName _ePropName, int _Harm, int _CD, int _ContinuedTime, int _BulletNum, float _ChangeValue, int _CopperCoinPrice, int _GoldCoinPrice, int _DiamondPrice) : base(_ResName, _IconName, _Name, _Desc, _ePropName, _Harm, _CD, _ContinuedTime, _BulletNum, _ChangeValue, _CopperCoinPrice, _GoldCoinPrice, _DiamondPrice)
    {
    }
    /// <summary>
    /// Copy constructor used by PropFactroy.
    /// </summary>
    public eAddBackShootBulletPropEntity(PropEntity _Prop) : base(_Prop)
    {
    }
    public override void EffectGone()
    {
        Debug.Log("效果消失");
    }

    public override void UseProp()
    {
        Debug.Log("使用道具");
    }
}
