/*
 * eAddScoresPropEntity is a prop that multiplies GameManager.GetLastScoresScale by ChangeValue on
 * each use, without checking or lowering Count; EffectGone only logs.
 */
using UnityEngine;

public class eAddScoresPropEntity : PropEntity
{
    public eAddScoresPropEntity(string _ResName, string _IconName, string _Name, string _Desc, ePropName _ePropName, int _Harm, int _CD, int _ContinueTime, int _BulletNum, float _ChangeValue, int _CopperCoinPrice, int _GoldCoinPrice, int _DiamondPrice) : base(_ResName, _IconName, _Name, _Desc, _ePropName, _Harm, _CD, _ContinueTime, _BulletNum, _ChangeValue, _CopperCoinPrice, _GoldCoinPrice, _DiamondPrice)
    {
    }
    public eAddScoresPropEntity(PropEntity _Prop) : base(_Prop)
    {
    }
    public override void EffectGone()
    {
        Debug.Log("效果消失");
    }

    public override void UseProp()
    {
        // Repeated uses multiply again, and EffectGone does not undo the scale.
        GameManager.Instance.GetLastScoresScale *= ChangeValue;
    }
}
