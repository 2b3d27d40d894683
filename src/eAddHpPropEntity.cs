/*
 * eAddHpPropEntity is a prop that spends one count to set GameManager's PropHp and CurrentPropHp
 * to this prop's Harm value and then call MinusHp with 0.
 */
using UnityEngine;

public class eAddHpPropEntity : PropEntity
{
    public eAddHpPropEntity(string _ResName, string _IconName, string _Name, string _Desc, ePropName _ePropName, int _Harm, int _CD, int _ContinuedTime, int _BulletNum, float _ChangeValue, int _CopperCoinPrice, int _GoldCoinPrice, int _DiamondPrice) : base(_ResName, _IconName, _Name, _Desc, _ePropName, _Harm, _CD, _ContinuedTime, _BulletNum, _ChangeValue, _CopperCoinPrice, _GoldCoinPrice, _DiamondPrice)
    {
    }
    public eAddHpPropEntity(PropEntity _Prop) : base(_Prop)
    {
    }
    public override void EffectGone()
    {
        Debug.Log("效果消失");
    }

    public override void UseProp()
    {
        if (Count >= 1)
        {
            Count--;
            // Harm is used here as the amount assigned, not as damage.
            GameManager.Instance.PropHp = Harm;
            GameManager.Instance.CurrentPropHp = Harm;
            GameManager.Instance.MinusHp(0);
        }
    }
}
