/*
 * Moves the player's currencies and owned items. It spends and grants the copper, gold and
 * diamonds held on HeroEntity.Instance, exchanges diamonds for the other two, and buys or grants
 * props, guns and cars. Real-money purchases take two steps. First, a Use method hands a money
 * point from MoneyPointSingleton to SDKManager. Later, a matching GetRMBSuccess callback grants
 * the diamonds or gift contents and reports to SureBuyPanel. The three single-currency spend
 * methods check the balance, deduct it, add to a Used tally, refresh the top UI and save; grant
 * methods add to both the balance and a Get tally. Purchase outcomes are reported as eLostCause
 * values, with None meaning success.
 */
using UnityEngine;
using System.Collections.Generic;

public class PaySingleton {

    /// <summary>
    /// Private, so the nested holder's instance is the only one.
    /// </summary>
    private PaySingleton()
    { 
    }

    private class GetSingleton
    {
        /// <summary>
        /// Built when GetSingleton is first touched, which is the first read of Instance.
        /// </summary>
        public static readonly PaySingleton ins = new PaySingleton();
    }

    public static PaySingleton Instance
    {
        get { return GetSingleton.ins; }
    }

    #region 使用rmb购买

    #region 使用rmb购买钻石

    /// <summary>
    /// 可以直接去充值RMB真实钱,button调用此方法
    /// </summary>
    /// <param name="_UseRMBNum"></param>
    /// <param name="_AddDiammonNum"></param>
    public void UseRMBToDiammon(int _UseRMBNum,int _AddDiammonNum)
    {
        // The RMB amount is turned into a money point by MoneyPointSingleton and handed to
        // SDKManager. No diamonds are credited here; they arrive later through
        // GetRMBSuccessBackToDiammon.
        SDKManager.Instance.UseRMBBuyGoods(MoneyPointSingleton.Instance.GetMoneyPointBuyDiammon(_UseRMBNum));
    }

    /// <summary>
    /// 充值成功的回调函数，使用钻石 SDK 回调方法
    /// </summary>
    /// <param name="_DiammonNum"></param>
    public void GetRMBSuccessBackToDiammon(int _DiammonNum)
    {
        // Diamonds are credited and saved before SureBuyPanel is told the purchase succeeded with
        // eLostCause.None.
        RealRechargeRMB(_DiammonNum);
        SureBuyPanel.Instance.CallBack(eLostCause.None);
    }

    /// <summary>
    /// 可以直接去充值RMB真实钱
    /// </summary>
    /// <param name="_DiammonNum">钻石数量</param>
    private void RealRechargeRMB(int _DiammonNum)
    { 
        GetDiammon(_DiammonNum);
    }
    #endregion

    #region 使用RMB购买礼包

    /// <summary>
    /// 使用RMB购买礼包
    /// </summary>
    /// <param name="_GiftPackEntity">要购买的礼包实体</param>
    public void UseRMBGetGifts(GiftPackEntity _GiftPackEntity)
    {
        // Nothing is granted here; the gift's contents are handed out only in
        // GetRMBSuccessBackToGift once the payment is reported.
        SDKManager.Instance.UseRMBBuyGoods(MoneyPointSingleton.Instance.GetMoneyPointBuyGift(_GiftPackEntity));
    } 

    /// <summary>
    /// 充值成功的回调函数，使用钻石，购买礼包
    /// </summary>
    /// <param name="_GiftPackEntity"></param>
    public void GetRMBSuccessBackToGift(GiftPackEntity _GiftPackEntity)
    {
        // The gift is granted before SureBuyPanel hears the eLostCause.None result.
        RealUseRMBBuyGifts(_GiftPackEntity);
        SureBuyPanel.Instance.CallBack(eLostCause.None);
    }

    /// <summary>
    /// 使用rmb去疯购买礼包
    /// </summary>
    /// <param name="_GiftPackEntity">要购买的礼包实体</param>
    private void RealUseRMBBuyGifts(GiftPackEntity _GiftPackEntity)
    { 
        // Grants run in the order car, props, gun, then gold and copper. Each grant saves on its
        // own, so if one throws partway through, the earlier grants are already saved.
        if (_GiftPackEntity.GiftCar != null)
        {
            // A car the player already owns is not duplicated; its level is raised by one instead.
            UseCoinBuyCarNoMoney(_GiftPackEntity.GiftCar);
        }

        if (_GiftPackEntity.GiftPropList.Count > 0)
        {
            foreach (PropEntity _PropEntity in _GiftPackEntity.GiftPropList)
            {
                // Looks up the hero's own PropEntity by ResName so the count is added to the
                // instance the hero tracks, not to the gift's copy. The switch then reads how many
                // to give from the gift's field for that prop type.
                PropEntity TempEntity = HeroEntity.Instance.GetPropEntity(_PropEntity.ResName);
                // A prop name with no case keeps 0, so UseCoinBuyPropNoMoney is still called, but
                // with a count of zero.
                int TempCount = 0;
                switch (TempEntity.ePropName)
                {
                    case ePropName.eAbilityIntensive:
                        TempCount = _GiftPackEntity.eAbilityIntensivePropNum;
                        break;
                    case ePropName.eAddHp:
                        TempCount = _GiftPackEntity.eAddHpPropNum;
                        break;
                    case ePropName.eAddMoney:
                        TempCount = _GiftPackEntity.eAddMoneyPropNum;
                        break;
                    case ePropName.eAddScores:
                        TempCount = _GiftPackEntity.eAddScoresPropNum;
                        break;
                    case ePropName.eAddSpeed:
                        TempCount = _GiftPackEntity.eAddSpeedPropNum;
                        break;
                    case ePropName.eMachineGun:
                        TempCount = _GiftPackEntity.eMachineGunPropNum;
                        break;
                    case ePropName.eMissile:
                        TempCount = _GiftPackEntity.eMissilePropNum;
                        break;
                    case ePropName.eTimerBoom:
                        TempCount = _GiftPackEntity.eTimerBoomPropNum;
                        break;
                    case ePropName.eAddBackShootBullet:
                        TempCount = _GiftPackEntity.eAddBackBulletPropNum;
                        break;
                }
                UseCoinBuyPropNoMoney(TempEntity, TempCount);
            }
        }

        // A gun that is already owned is granted again by raising its level by one.
        if (_GiftPackEntity.GiftGun != null)
        {
            UseCoinBuyGunNoMoney(_GiftPackEntity.GiftGun);
        }

        // Gold and copper are credited even when zero; GetGold(0) still refreshes the UI and
        // saves.
        GetGold(_GiftPackEntity.GoldCoinCount);
        GetCopper(_GiftPackEntity.CopperCoinCount);
    }
    #endregion
    

    #endregion

    #region 使用本地的虚拟货币购买
    /// <summary>
    /// 使用虚拟货币购买道具（轻易不要传_Count=0，如果要删除掉道具，则使用HeroEntity的方法），返回枚举值，用来确认是否购买成功。
    /// </summary>
    /// <param name="_PropEntity">要使用虚拟货币购买的道具实体</param>
    /// <param name="_Num">要购买的个数</param>
    /// <returns>返回购买的结果</returns>
    public PayPropArgs UseCoinBuyProp(PropEntity _PropEntity,int _Num)
    { 
        // The result carries the requested prop and count plus the outcome. _eLostCause starts as
        // None, so a prop whose three prices are all zero reports success without charging
        // anything or adding any count.
        PayPropArgs TempPayPropArgs = new PayPropArgs();
        TempPayPropArgs._PropEntity = _PropEntity;
        TempPayPropArgs._Num = _Num;

        // Totals scale linearly with _Num: a prop costing 20 copper bought 3 times needs 60
        // copper. Under C#'s default unchecked arithmetic, a very large _Num wraps the int
        // product.
        int TempForCopper = _PropEntity.CopperCoinPrice * _Num;
        int TempForGold = _PropEntity.GoldCoinPrice * _Num;
        int TempForDiammon = _PropEntity.DiamondPrice * _Num;
        bool IsUseCoinSuccess = false;

        // The three price checks are separate ifs rather than an else-if chain. Each currency with
        // a nonzero total is charged on its own, and each successful charge adds _Num to the
        // hero's count. _eLostCause ends up describing the last currency attempted.
        if (TempForCopper != 0) //使用铜钱购买
        {
            IsUseCoinSuccess = UseCopperCoin(TempForCopper);
            if (IsUseCoinSuccess)
            {
                HeroEntity.Instance.GetPropEntitySuccessUpdateCount(_PropEntity, _Num);
                TempPayPropArgs._eLostCause = eLostCause.None;
            }
            else
            {
                TempPayPropArgs._eLostCause = eLostCause.eCopperCoinLimit;
            }
        }

        if (TempForGold != 0) //使用金币购买
        {
            IsUseCoinSuccess = UseGoldCoin(TempForGold);
            if (IsUseCoinSuccess)
            {
                HeroEntity.Instance.GetPropEntitySuccessUpdateCount(_PropEntity, _Num);
                TempPayPropArgs._eLostCause = eLostCause.None;
            }
            else
            {
                TempPayPropArgs._eLostCause = eLostCause.eGoldCoinLimit;
            }
        }

        if (TempForDiammon != 0) //使用钻石购买
        {
            IsUseCoinSuccess = UseDiammon(TempForDiammon);
            if (IsUseCoinSuccess)
            {
                HeroEntity.Instance.GetPropEntitySuccessUpdateCount(_PropEntity, _Num);
                TempPayPropArgs._eLostCause = eLostCause.None;
            }
            else
            {
                TempPayPropArgs._eLostCause = eLostCause.eDiammonLimit;
            }
        }

        return TempPayPropArgs;
    }

    /// <summary>
    /// 使用虚拟货币购买道具。传递进来的dictionary要保证一致
    /// </summary>
    /// <param name="_PropEntityDict"></param>
    /// <param name="_NumDic"></param>
    /// <returns></returns>
    public eLostCause UseCoinBuyProp(Dictionary<ePropName, PropEntity> _PropEntityDict, Dictionary<ePropName, int> _NumDic)
    {
        eLostCause TempPayEnum = eLostCause.None;

        //找到总价格的所有值
        int TempPriceAll = 0;
        // Only GoldCoinPrice is summed. Each key in _PropEntityDict must also be in _NumDic, or
        // the Dictionary indexer throws KeyNotFoundException. Example: prices 10 and 25 with
        // counts 3 and 2 give 30 + 50 = 80 gold.
        foreach (KeyValuePair<ePropName, PropEntity> TempKV in _PropEntityDict)
        {
            TempPriceAll += (TempKV.Value.GoldCoinPrice * _NumDic[TempKV.Key]); 
        }

        // One all-or-nothing charge. Either the whole total is deducted and every count updated,
        // or nothing changes and eGoldCoinLimit is returned.
        bool IsUseCoinSuccess = UseGoldCoin(TempPriceAll); //统一用金币
        if (IsUseCoinSuccess)
        {
            HeroEntity.Instance.GetPropEntityListSuccessUpdateCount(_PropEntityDict, _NumDic);
            TempPayEnum = eLostCause.None;
        }
        else
        {
            TempPayEnum = eLostCause.eGoldCoinLimit;
        }
        return TempPayEnum;
    }

    /// <summary>
    /// 不花钱直接获得道具
    /// </summary>
    /// <param name="_PropEntity">要获得的道具实体</param>
    /// <param name="_Num">要获得的个数</param>
    public void UseCoinBuyPropNoMoney(PropEntity _PropEntity, int _Num)
    {      
        // No balance is checked or touched; only the hero's count for this prop changes.
        HeroEntity.Instance.GetPropEntitySuccessUpdateCount(_PropEntity, _Num);
    }

    /// <summary>
    /// 使用虚拟货币购买枪械(如果枪械已经购买，再次购买，则等级必然会提升)
    /// </summary>
    /// <param name="_GunEntity">要使用虚拟货币购买的枪械实体</param>
    /// <returns>返回购买的结果</returns>
    public eLostCause UseCoinBuyGun(GunEntity _GunEntity)
    {
        eLostCause TempPayEnum = eLostCause.None;

        int TempForCopper = 0;
        int TempForGold = 0;
        int TempForDiammon = 0;
        GunConfig TempGunConfig = null;
        bool IsUseCoinSuccess = false;

        // TempGunLevel is a working copy that differs from Level afterwards only if a charge
        // succeeded. The lookup below reads the config for the next level, so a gun at level 2 is
        // priced by entry 3, and an entry for Level + 1 has to exist.
        int TempGunLevel = _GunEntity.Level;

        //获取重下一级的配置的数据
        TempGunConfig = _GunEntity.dicGunConfig[_GunEntity.Level + 1];
        TempForCopper = TempGunConfig.CopperCoinPrice;
        TempForGold = TempGunConfig.GoldCoinPrice;
        TempForDiammon = TempGunConfig.DiamondPrice;

        // Unlike the prop and car purchases, this is an else-if chain. Only the first nonzero
        // price, in the order copper, gold, diamond, is charged. If all three are zero, nothing is
        // charged, the level stays the same and None is returned.
        if (TempForCopper != 0) //使用铜钱购买
        {
            IsUseCoinSuccess = UseCopperCoin(TempForCopper);
            if (IsUseCoinSuccess)
            {
                _GunEntity.IsPlayerGeted = true;
                TempGunLevel++;
                TempPayEnum = eLostCause.None;
            }
            else
            {
                TempPayEnum = eLostCause.eCopperCoinLimit;
            }
        }
        else if (TempForGold != 0) //使用金币购买
        {
            IsUseCoinSuccess = UseGoldCoin(TempForGold);
            if (IsUseCoinSuccess)
            {
                _GunEntity.IsPlayerGeted = true;
                TempGunLevel++;
                TempPayEnum = eLostCause.None;
            }
            else
            {
                TempPayEnum = eLostCause.eGoldCoinLimit;
            }
        }
        else if (TempForDiammon != 0) //使用钻石购买
        {
            IsUseCoinSuccess = UseDiammon(TempForDiammon);
            if (IsUseCoinSuccess)
            {
                _GunEntity.IsPlayerGeted = true;
                TempGunLevel++;
                TempPayEnum = eLostCause.None;
            }
            else
            {
                TempPayEnum = eLostCause.eDiammonLimit;
            }            
        }

        //更新等级
        if (TempGunLevel != _GunEntity.Level)
        {
            // The cap keeps Level from exceeding the number of config entries. For example, with 5
            // entries a level that would become 6 is set back to 5.
            _GunEntity.Level++;
            if (_GunEntity.Level >= _GunEntity.dicGunConfig.Count)
            {
                _GunEntity.Level = _GunEntity.dicGunConfig.Count;
            }
        }

        // Gun data is saved on every call, including failed purchases.
        HeroEntity.Instance.SaveGunInfo();

        return TempPayEnum;
    }

    /// <summary>
    /// 不花钱直接获得枪械(如果枪械已经获得，再次获得，则等级必然会提升) 0,1,2,3...级别
    /// </summary>
    /// <param name="_GunEntity">要获得的枪械实体</param>
    public void UseCoinBuyGunNoMoney(GunEntity _GunEntity)
    {
        // Works on the hero's own GunEntity, found by ResName. Its level rises by one with no
        // price, config lookup or cap.
        GunEntity TempGunEntity = HeroEntity.Instance.GetGunEntity(_GunEntity.ResName);
        TempGunEntity.IsPlayerGeted = true;
        TempGunEntity.Level += 1;

        HeroEntity.Instance.SaveGunInfo();
    }

    /// <summary>
    /// 使用虚拟货币购买车辆(如果车辆已经购买，再次购买，则等级必然会提升) 0级未解，12级已满
    /// </summary>
    /// <param name="_CarEntity">要使用虚拟货币购买的车辆实体</param>
    /// <returns>返回购买的结果</returns>
    public eLostCause UseCoinBuyCar(CarEntity _CarEntity)
    {
        eLostCause TempPayEnum = eLostCause.None;

        // The price comes from the config for the next level, as with guns: a car at level 0 (not
        // yet unlocked) is priced by entry 1.
        int TempCarLevel = _CarEntity.Level;

        CarConfig TempCarConfig = _CarEntity.DicCarConfig[TempCarLevel + 1];
        int TempForCopper = TempCarConfig.CopperCoinPrice;
        int TempForGold = TempCarConfig.GoldCoinPrice;
        int TempForDiammon = TempCarConfig.DiamondPrice;
        bool IsUseCoinSuccess = false;

        // Independent ifs, as in the single-prop purchase, so every currency with a nonzero price
        // is attempted. If copper and gold are both set and both affordable, both are deducted and
        // TempCarLevel rises by 2. The level below still rises by only one, and the result
        // reflects the last currency tried.
        if (TempForCopper != 0) //使用铜钱购买
        {
            IsUseCoinSuccess = UseCopperCoin(TempForCopper);
            if (IsUseCoinSuccess)
            {
                _CarEntity.IsPlayerGeted = true;
                TempCarLevel += 1;
                TempPayEnum = eLostCause.None;
            }
            else
            {
                TempPayEnum = eLostCause.eCopperCoinLimit;
            }
        }

        if (TempForGold != 0) //使用金币购买
        {
            IsUseCoinSuccess = UseGoldCoin(TempForGold);
            if (IsUseCoinSuccess)
            {
                _CarEntity.IsPlayerGeted = true;
                TempCarLevel += 1;
                TempPayEnum = eLostCause.None;
            }
            else
            {
                TempPayEnum = eLostCause.eGoldCoinLimit;
            }
        }

        if (TempForDiammon != 0) //使用钻石购买
        {
            IsUseCoinSuccess = UseDiammon(TempForDiammon);
            if (IsUseCoinSuccess)
            {
                _CarEntity.IsPlayerGeted = true;
                TempCarLevel += 1;
                TempPayEnum = eLostCause.None;
            }
            else
            {
                TempPayEnum = eLostCause.eDiammonLimit;
            }
        }
        //更新等级
        if (TempCarLevel != _CarEntity.Level)
        {
            // Raised by one at most, with no cap against DicCarConfig.
            _CarEntity.Level++;
        }

        // Car data is saved on every call, whether or not a charge succeeded.
        HeroEntity.Instance.SaveCarInfo();

        return TempPayEnum;
    }

    /// <summary>
    /// 不花钱直接获得车辆(如果车辆已经获得，再次获得，则等级必然会提升) 0级未解，12级已满
    /// </summary>
    /// <param name="_CarEntity">要获得的车辆实体</param>
    public void UseCoinBuyCarNoMoney(CarEntity _CarEntity)
    {
        // Raises the hero's own CarEntity by one level without any charge; an unowned car goes
        // from level 0 to 1.
        CarEntity TempCarEntity = HeroEntity.Instance.GetCarEntity(_CarEntity.ResName);
        TempCarEntity.IsPlayerGeted = true;
        TempCarEntity.Level += 1;
        HeroEntity.Instance.SaveCarInfo();
    }

    /// <summary>
    /// 使用虚拟货币开始转动抽奖
    /// </summary>
    /// <param name="_Count">消耗的金币数量</param>
    /// <returns>返回true等待播放动画，返回false播放其它动画。</returns>
    public bool UseCoinStartLottery(int _Count)
    {  
        // Returns false without deducting anything when gold is short. True means the gold has
        // already been spent.
        bool IsEnought = UseGoldCoin(_Count);

        return IsEnought;
    }

    #endregion

    #region 获得，使用，各种货币的功能
    /// <summary>
    /// 获得各种货币并保存信息
    /// </summary>
    /// <param name="_Diammon">获得钻石个数</param>
    /// <param name="_Gold">获得金币个数</param>
    /// <param name="_Coppper">获得铜钱个数</param>
    public void GetCoin(int _Diammon, int _Gold, int _Coppper)
    {
        // Each Get call already refreshes the UI and saves, so the refresh and save below repeat
        // that once more for all three.
        GetDiammon(_Diammon);
        GetGold(_Gold);
        GetCopper(_Coppper);

        // Any exception from the UI refresh is caught and ignored, so the save below still runs.
        try
        {
            BeforeInGameController.Instance.UpdateTopUI();
        }
        catch { }

        HeroEntity.Instance.SaveCoinInfo();
    }

    /// <summary>
    /// 使用铜钱购买- 与此对应的方法GetCopper
    /// </summary>
    /// <param name="_CopperCoin"></param>
    public bool UseCopperCoin(int _CopperCoin)
    {
        // Spending exactly the balance is allowed. With 50 copper, a cost of 50 leaves 0 and
        // returns true; a cost of 51 returns false and changes nothing.
        if (_CopperCoin <= HeroEntity.Instance.CopperCoin)
        {
            HeroEntity.Instance.CopperCoin -= _CopperCoin;
            // CopperCoinUsed is a running total of copper spent, kept alongside the balance.
            HeroEntity.Instance.CopperCoinUsed += _CopperCoin;
            BeforeInGameController.Instance.UpdateTopUI();
            HeroEntity.Instance.SaveCoinInfo();
            return true;
        }
        return false;
    }

    /// <summary>
    /// 过关获得铜钱-  与此对应的方法UseCopperCoin
    /// </summary>
    /// <param name="_Coppper"></param>
    public void GetCopper(int _Coppper)
    { 
        // CopperCoinGet accumulates all copper received, separately from the spendable balance.
        HeroEntity.Instance.CopperCoinGet += _Coppper;
        HeroEntity.Instance.CopperCoin += _Coppper;

        // The refresh is guarded so the save always follows the credit.
        try
        {
            BeforeInGameController.Instance.UpdateTopUI();
        }
        catch
        { }

        HeroEntity.Instance.SaveCoinInfo();
    }

    /// <summary>
    /// 使用金币购买
    /// </summary>
    /// <param name="_GoldCoin"></param>
    public bool UseGoldCoin(int _GoldCoin)
    {
        // Same rule as UseCopperCoin: an amount equal to the balance succeeds and leaves zero.
        if (_GoldCoin <= HeroEntity.Instance.GoldCoin)
        {
            HeroEntity.Instance.GoldCoin -= _GoldCoin;
            HeroEntity.Instance.GoldCoinUsed += _GoldCoin;
            BeforeInGameController.Instance.UpdateTopUI();
            HeroEntity.Instance.SaveCoinInfo();
            return true;
        }
        return false;
    }

    /// <summary>
    /// 得到金币
    /// </summary>
    /// <param name="_Gold"></param>
    public void GetGold(int _Gold)
    {      
        // GoldCoinGet tallies all gold received; GoldCoin is the spendable balance.
        HeroEntity.Instance.GoldCoinGet += _Gold;
        HeroEntity.Instance.GoldCoin += _Gold;

        try
        {
            BeforeInGameController.Instance.UpdateTopUI();
        }
        catch
        { }

        HeroEntity.Instance.SaveCoinInfo();
    }

    //在Gm命令中使用
    public void GetGold(object _Gold)
    {
        Debug.Log("Gm命令，加金币:" + _Gold);
        // Parses the object's text, so 500 or "500" both credit 500 gold. Text that is not an
        // integer makes int.Parse throw before any gold is added.
        int TempGold = int.Parse(_Gold.ToString());
        GetGold(TempGold);
    }

    /// <summary>
    /// 使用钻石购买
    /// </summary>
    /// <param name="_Diammon"></param>
    public bool UseDiammon(int _Diammon)
    {
        // An amount equal to the balance succeeds and leaves zero diamonds.
        if (_Diammon <= HeroEntity.Instance.Diamond)
        {
            HeroEntity.Instance.Diamond -= _Diammon;
            HeroEntity.Instance.DiamondUsed += _Diammon;
            BeforeInGameController.Instance.UpdateTopUI();
            HeroEntity.Instance.SaveCoinInfo();
            return true;
        }
        return false;
    }

    /// <summary> 
    /// 要花费钻石，在商店里面兑换得到金币多少
    /// </summary>
    /// <param name="_UseDiammon"></param>
    /// <param name="_AddGold"></param>
    public eLostCause UseDiammonAddGold(int _UseDiammon,int _AddGold)
    {
        eLostCause TempEnum = eLostCause.None;

        // Both sides of the exchange happen together or not at all. For example, 10 diamonds for
        // 1000 gold with 8 diamonds held returns eDiammonLimit and changes neither balance. Coin
        // data is saved in both cases, and the top UI is not refreshed here.
        if (_UseDiammon <= HeroEntity.Instance.Diamond)
        {  
            HeroEntity.Instance.GoldCoin += _AddGold;
            HeroEntity.Instance.Diamond -= _UseDiammon;

            TempEnum = eLostCause.None;

            HeroEntity.Instance.GoldCoinGet += _AddGold;
            HeroEntity.Instance.DiamondUsed += _UseDiammon;
        }
        else
        {
            TempEnum = eLostCause.eDiammonLimit;
        }

        HeroEntity.Instance.SaveCoinInfo();
        return TempEnum;
    }

    /// <summary> 
    /// 要花费钻石，在商店里面兑换得到铜钱多少
    /// </summary>
    /// <param name="_UseDiammon"></param>
    /// <param name="_AddCopper"></param>
    public eLostCause UseDiammonAddCopper(int _UseDiammon, int _AddCopper)
    {
        eLostCause TempEnum = eLostCause.None;
         
        // Same all-or-nothing rule as UseDiammonAddGold, with copper as the currency received.
        if (_UseDiammon <= HeroEntity.Instance.Diamond)
        {
            HeroEntity.Instance.CopperCoin += _AddCopper;
            HeroEntity.Instance.Diamond -= _UseDiammon;
            TempEnum = eLostCause.None;

            HeroEntity.Instance.CopperCoinGet += _AddCopper;
            HeroEntity.Instance.DiamondUsed += _UseDiammon;
        }
        else
        {
            TempEnum = eLostCause.eDiammonLimit;
        }

        HeroEntity.Instance.SaveCoinInfo(); 
        return TempEnum;
    }

    /// <summary>
    /// 获得钻石
    /// </summary>
    /// <param name="_Diammon"></param>
    public void GetDiammon(int _Diammon)
    {   
        // DiamondGet tallies all diamonds received, including RMB top-ups credited through
        // RealRechargeRMB.
        HeroEntity.Instance.DiamondGet += _Diammon;
        HeroEntity.Instance.Diamond += _Diammon; 
        
        // A failed UI refresh is ignored so the diamonds are still saved.
        try
        {
            BeforeInGameController.Instance.UpdateTopUI();
        }
        catch
        { }

        HeroEntity.Instance.SaveCoinInfo();
       
    }

    public void GetDiammon(object _Diammon)
    { 
        // Same parsing as the object overload of GetGold: a non-integer text throws before
        // anything is credited.
        int TempDiammon = int.Parse(_Diammon.ToString());
        GetDiammon(TempDiammon);
    }
    #endregion
}

/// <summary>
/// Result of a single-prop purchase from UseCoinBuyProp, holding the prop, the requested count and
/// the outcome.
/// </summary>
public class PayPropArgs
{
    public PropEntity _PropEntity;
    public int _Num;
    /// <summary>
    /// Stays None unless a charge fails.
    /// </summary>
    public eLostCause _eLostCause = eLostCause.None;
}

/// <summary>
/// Pairs a gun with a purchase outcome that defaults to None.
/// </summary>
public class PayGunArgs
{
    public GunEntity GunEntity;
    public eLostCause eLostCause = eLostCause.None;
}
