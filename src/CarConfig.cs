/*
 * Holds one car's stats and prices in copper coins, gold coins and diamonds; the constructor
 * copies each argument into its own field.
 */
using UnityEngine;

public class CarConfig {

    public int RedValue;
    public float ControlAngle;
    public int CopperCoinPrice;
    public int GoldCoinPrice;
    public int DiamondPrice;

    /// <summary>
    /// Arguments come as red value, control angle, then copper, gold and diamond price, so callers
    /// must pass the prices in that order.
    /// </summary>
    public CarConfig(int _RedValue ,float _ControlAngle , int _CopperCoinPrice , int _GoldCoinPrice , int _DiammonPrice)
    {
        RedValue = _RedValue;
        ControlAngle = _ControlAngle;
        DiamondPrice = _DiammonPrice;
        GoldCoinPrice = _GoldCoinPrice;
        CopperCoinPrice = _CopperCoinPrice;
        
    }
}
