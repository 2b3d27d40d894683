/*
 * Stats for one gun level: harm values, speed, accuracy, cartridge figures and three prices, each
 * copied from the constructor's arguments.
 */
using UnityEngine;

public class GunConfig
{
    public int Harm;
    public int HitHarm;
    public int Speed;
    public int Accuracy;
    public int ChangeCartridge;
    public int Cartridge;
    public int DiamondPrice;
    public int GoldCoinPrice;
    public int CopperCoinPrice;

    /// <summary>
    /// Prices are taken in copper, gold, diamond order, the reverse of the field order.
    /// </summary>
    public GunConfig(int _Harm , int _HitHarm , int _Speed , int _Accuracy , int _ChangeCartridge , int _Cartridge, int _CopperCoinPrice , int _GoldCoinPrice , int _DiamondPrice)
    {
        Harm = _Harm;
        HitHarm = _HitHarm;
        Speed = _Speed;
        Accuracy = _Accuracy;
        ChangeCartridge = _ChangeCartridge;
        Cartridge = _Cartridge;
        DiamondPrice = _DiamondPrice;
        GoldCoinPrice = _GoldCoinPrice;
        CopperCoinPrice = _CopperCoinPrice;
    }
}
