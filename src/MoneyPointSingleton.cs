using System.Collections.Generic;

/// <summary>
/// The billing SDK's pay points: one for each recharge pack (by its money amount, see
/// GameConstant.RMBUseArray) and one for each gift pack. SDKManager reads back what a point pays.
/// </summary>
public class MoneyPointSingleton
{
    private readonly Dictionary<string, int> _diammonByPoint = new Dictionary<string, int>();
    private readonly Dictionary<string, GiftPackEntity> _giftByPoint = new Dictionary<string, GiftPackEntity>();

    private MoneyPointSingleton()
    {
        Init();
    }

    private class GetMoneyPointSingleton
    {
        internal static readonly MoneyPointSingleton ins = new MoneyPointSingleton();
    }

    public static MoneyPointSingleton Instance
    {
        get { return GetMoneyPointSingleton.ins; }
    }

    private void Init()
    {
        for (int i = 0; i < GameConstant.RMBUseArray.Length; i++)
        {
            _diammonByPoint["PayPoint_Diammon_" + GameConstant.RMBUseArray[i]] = GameConstant.DiammonAddArray[i];
        }
    }

    /// <summary>
    /// The pay point of the recharge pack costing _RMB; empty when no pack costs that much.
    /// </summary>
    public string GetMoneyPointBuyDiammon(int _RMB)
    {
        string tempPoint = "PayPoint_Diammon_" + _RMB;
        return _diammonByPoint.ContainsKey(tempPoint) ? tempPoint : string.Empty;
    }

    /// <summary>
    /// The pay point of a gift pack.
    /// </summary>
    public string GetMoneyPointBuyGift(GiftPackEntity _GiftPackEntity)
    {
        string tempPoint = "PayPoint_Gift_" + _GiftPackEntity.ResName;
        _giftByPoint[tempPoint] = _GiftPackEntity;
        return tempPoint;
    }

    /// <summary>
    /// Diamonds a recharge pay point gives; 0 for any other point.
    /// </summary>
    public int GetDiammonByMoneyPoint(string _Point)
    {
        int tempNum;
        return _diammonByPoint.TryGetValue(_Point, out tempNum) ? tempNum : 0;
    }

    /// <summary>
    /// The gift pack a pay point sells; null for any other point.
    /// </summary>
    public GiftPackEntity GetGiftByMoneyPoint(string _Point)
    {
        GiftPackEntity tempGift;
        return _giftByPoint.TryGetValue(_Point, out tempGift) ? tempGift : null;
    }
}
