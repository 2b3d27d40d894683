/*
 * eBackToLifePropEntity is a prop that spends one count and calls GameManager.UseBackToLifeProp;
 * EffectGone only logs.
 */
using UnityEngine;

public class eBackToLifePropEntity : PropEntity
{
    public eBackToLifePropEntity(string _ResName, string _IconName, string _Name, string _Desc, ePropName _ePropName, int _Harm, int _CD, int _ContinuTime, int _BulletNum, float _ChangeValue, int _CopperCoinPrice, int _GoldCoinPrice, int _DiamondPrice) : base(_ResName, _IconName, _Name, _Desc, _ePropName, _Harm, _CD, _ContinuTime, _BulletNum, _ChangeValue, _CopperCoinPrice, _GoldCoinPrice, _DiamondPrice)
    {
    }
    public eBackToLifePropEntity(PropEntity _Prop) : base(_Prop)
    {
    }
    public override void EffectGone()
    {
        Debug.Log("效果消失");
    }

    public override void UseProp()
    {
        // For an int Count this test is the same as Count >= 1 used by other props.
        if (Count > 0)
        {
            Count--;
            GameManager.Instance.UseBackToLifeProp();
        }
    }
}
