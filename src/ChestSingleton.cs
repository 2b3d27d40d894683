using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Chest draw when a collect box (car mode) or a score box (gun mode) is hit: by chance one of
/// that mode's props comes out; the caller grants it.
/// </summary>
public class ChestSingleton
{
    /// <summary>
    /// Chance in percent that a chest holds a prop, and the most it can hold.
    /// </summary>
    private const int SuccessRate = 30;
    private const int MaxCount = 2;

    private static readonly ePropName[] _carProps = { ePropName.eMissile, ePropName.eMachineGun, ePropName.eAddSpeed };
    private static readonly ePropName[] _gunProps = { ePropName.eTimerBoom, ePropName.eAbilityIntensive, ePropName.eAddBackShootBullet };

    private ChestSingleton()
    {
    }

    private class GetChestSingleton
    {
        internal static readonly ChestSingleton ins = new ChestSingleton();
    }

    public static ChestSingleton Instance
    {
        get { return GetChestSingleton.ins; }
    }

    /// <summary>
    /// Draws a chest for the mode; Success is false when it comes out empty.
    /// </summary>
    public ChestArgs StartGetChest(eCarOrGun _Mode)
    {
        ChestArgs tempArgs = new ChestArgs();
        List<PropEntity> tempPool = new List<PropEntity>();
        ePropName[] tempNames = _Mode == eCarOrGun.eCar ? _carProps : _gunProps;
        foreach (PropEntity tempProp in HeroEntity.Instance.MyPropList)
        {
            if (System.Array.IndexOf(tempNames, tempProp.ePropName) >= 0)
            {
                tempPool.Add(tempProp);
            }
        }

        if (_Mode != eCarOrGun.None && tempPool.Count > 0 && Random.Range(0, 100) < SuccessRate)
        {
            tempArgs.Success = true;
            tempArgs.PropResName = tempPool[Random.Range(0, tempPool.Count)].ResName;
            tempArgs.Count = Random.Range(1, MaxCount + 1);
        }
        return tempArgs;
    }
}
