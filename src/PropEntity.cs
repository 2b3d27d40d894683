using UnityEngine;

/// <summary>
/// A prop of the tables plus the player's count of it; the base of the ten e*PropEntity classes,
/// which PropFactroy builds from a generic one by ePropName.
/// </summary>
public class PropEntity
{
    public string ResName = string.Empty;       //资源名，唯一
    public string IconName = string.Empty;      //Icon的名字
    public string Name = string.Empty;          //名字
    public string Desc = string.Empty;          //描述
    public ePropName ePropName = ePropName.None;
    public int Harm;                            //伤害（加血道具为加的血量）
    public int CD;                              //冷却时间
    public int ContinueTime;                    //持续时间（定时炸弹为引信时间）
    public int BulletNum;                       //子弹数量（回退子弹道具一包的子弹数）
    public float ChangeValue;                   //倍率
    public int CopperCoinPrice;
    public int GoldCoinPrice;
    public int DiamondPrice;

    /// <summary>
    /// How many the player owns.
    /// </summary>
    public int Count;
    public GameObject PropGMObject;             //预制物体

    public PropEntity(string _ResName, string _IconName, string _Name, string _Desc, ePropName _ePropName, int _Harm, int _CD, int _ContinueTime, int _BulletNum, float _ChangeValue, int _CopperCoinPrice, int _GoldCoinPrice, int _DiamondPrice)
    {
        ResName = _ResName;
        IconName = _IconName;
        Name = _Name;
        Desc = _Desc;
        ePropName = _ePropName;
        Harm = _Harm;
        CD = _CD;
        ContinueTime = _ContinueTime;
        BulletNum = _BulletNum;
        ChangeValue = _ChangeValue;
        CopperCoinPrice = _CopperCoinPrice;
        GoldCoinPrice = _GoldCoinPrice;
        DiamondPrice = _DiamondPrice;
    }

    /// <summary>
    /// Copies the table fields and Count; PropGMObject is copied by PropFactroy.
    /// </summary>
    public PropEntity(PropEntity _Prop)
        : this(_Prop.ResName, _Prop.IconName, _Prop.Name, _Prop.Desc, _Prop.ePropName, _Prop.Harm, _Prop.CD, _Prop.ContinueTime, _Prop.BulletNum, _Prop.ChangeValue, _Prop.CopperCoinPrice, _Prop.GoldCoinPrice, _Prop.DiamondPrice)
    {
        Count = _Prop.Count;
    }

    /// <summary>
    /// A prop without an effect of its own only spends one.
    /// </summary>
    public virtual void UseProp()
    {
        if (Count >= 1)
        {
            Count--;
        }
    }

    /// <summary>
    /// Called when a timed effect ends; nothing to undo here.
    /// </summary>
    public virtual void EffectGone()
    {
    }
}
