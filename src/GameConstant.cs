/*
 * Fixed lookup tables in groups of parallel arrays. One index picks the matching entries across a
 * group, so a row added to one array of a group must also be added to every other array in that
 * group.
 */
using UnityEngine;

/// <summary>
/// Fixed tables of the game: recharge packs, the car park's stat bars and the NPC tints by level.
/// </summary>
public static class GameConstant
{
    //---------充值：人民币买钻石、钻石买金币，下标为ShopRechargeItem.Order---------
    public static readonly int[] RMBUseArray = { 6, 30, 68, 128, 328, 648 };
    /// <summary>
    /// Paired with RMBUseArray by index: at index 1, paying 30 gives 330 diamonds.
    /// </summary>
    public static readonly int[] DiammonAddArray = { 60, 330, 780, 1520, 4000, 8100 };
    public static readonly int[] DiammonUseAddGoldArray = { 10, 50, 100, 200, 500, 1000 };
    /// <summary>
    /// Paired with DiammonUseAddGoldArray by index: at index 0, 10 diamonds give 1000 gold.
    /// </summary>
    public static readonly int[] GoldAddArray = { 1000, 5500, 12000, 25000, 65000, 140000 };

    //---------车辆属性条的最小值与最大值，行 = 车辆(JMM_A_03,04,01,02,05,06,07)，列 0 = min，1 = max---------
    public static readonly float[,] CarSpeedPropertyArraySlider =
    {
        { 0, 200 }, { 0, 200 }, { 0, 220 }, { 0, 220 }, { 0, 250 }, { 0, 250 }, { 0, 300 },
    };
    /// <summary>
    /// Uses the same row order as the speed table; row 6, for example, spans 0 to 2000.
    /// </summary>
    public static readonly float[,] CarHpPropertyArraySlider =
    {
        { 0, 1000 }, { 0, 1000 }, { 0, 1200 }, { 0, 1200 }, { 0, 1500 }, { 0, 1500 }, { 0, 2000 },
    };
    public static readonly float[,] CarCtrPropertyArraySlider =
    {
        { 0, 60 }, { 0, 60 }, { 0, 60 }, { 0, 60 }, { 0, 60 }, { 0, 60 }, { 0, 60 },
    };

    //---------NPC等级对应的颜色：行i的等级范围[start, end)，颜色为NPCColorArray[i]---------
    public static readonly int[,] NPCLevelAremDesignColor =
    {
        { 0, 2 }, { 2, 4 }, { 4, 6 }, { 6, 8 }, { 8, 10 }, { 10, 12 }, { 12, 14 }, { 14, 16 }, { 16, int.MaxValue },
    };
    /// <summary>
    /// Holds nine colours, one per row of NPCLevelAremDesignColor. A level of 5 falls in row 2, [4,
    /// 6), and gets the third colour. The last row ends at int.MaxValue, so every level from 16 up
    /// gets the dark colour. A negative level falls in no row.
    /// </summary>
    public static readonly Color[] NPCColorArray =
    {
        new Color(1f, 1f, 1f, 1f),
        new Color(1f, 1f, 0.6f, 1f),
        new Color(1f, 0.9f, 0.2f, 1f),
        new Color(1f, 0.6f, 0.1f, 1f),
        new Color(1f, 0.2f, 0.2f, 1f),
        new Color(0.8f, 0.2f, 0.8f, 1f),
        new Color(0.3f, 0.3f, 1f, 1f),
        new Color(0.2f, 0.8f, 0.3f, 1f),
        new Color(0.2f, 0.2f, 0.2f, 1f),
    };
}
