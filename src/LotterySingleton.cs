/*
 * Runs a weighted prize draw over a pool built from GameSingleton's lottery entries, then grants
 * the drawn prize through PaySingleton and HeroEntity. The single instance is created on first
 * access to Instance. Its constructor fills GoodsList and prunes it, so those game singletons must
 * be ready by then. Every draw first removes cars and guns the player already owns. Removals
 * therefore accumulate for the instance's lifetime, and the pool is never refilled. Drawing and
 * granting are separate steps: callers pass the returned LotteryGoods to
 * GetGoodEntityByLotterGoods.
 */
using UnityEngine;
using System.Collections.Generic;
public class LotterySingleton{
    private LotterySingleton (){
        Init ();
    }
    private class GetLotterySingleton{  
        public GetLotterySingleton(){}  
        /// <summary>
        /// Because this is a static field of a nested class, the instance is built when Instance is
        /// first read.
        /// </summary>
        internal static readonly LotterySingleton Ins=new LotterySingleton();
    }
    public static LotterySingleton Instance{
        get{
            return GetLotterySingleton.Ins;
        }
    }
    //旋转一次需要多少金币
    public int NeedGoldCoin = 1000;
    private void Init(){
        // Order matters here: the pool must be filled before owned items can be pruned from it.
        GoodsListInit();
        UpdateGoodsInList();
    }

    /// <summary>
    /// 玩家点击进行抽奖时调用此方法(需要花费金币购买)
    /// </summary>
    /// <returns></returns>
    public LotteryArgs IndianaOnClickMethod() {
        LotteryArgs tempLotteryArgs = new LotteryArgs ();
        UpdateGoodsInList();//首先更新下奖池
        // Pruning happens before payment, so a failed payment still updates the pool; on failure
        // LotteryGood stays null.
        bool tempIsCanUseInd = PaySingleton.Instance.UseCoinStartLottery(NeedGoldCoin);
        if (tempIsCanUseInd) {
            // The prize is only chosen here; granting it needs a separate call to
            // GetGoodEntityByLotterGoods.
            tempLotteryArgs.LotteryGood = RandomInsLottery();
            tempLotteryArgs.LostCause = eLostCause.None;
        }else{
            tempLotteryArgs.LostCause = eLostCause.eGoldCoinLimit;
        }
        return tempLotteryArgs;
    }
    /// <summary>
    /// 每日一抓时可免费调用
    /// </summary>
    /// <returns></returns>
    public LotteryGoods IndianaStartNoMoney(){
        // Runs the same draw without charging NeedGoldCoin, so it never fails for lack of coins.
        UpdateGoodsInList();
        return RandomInsLottery();
    }
    /// <summary>
    /// 返回出来的物品
    /// </summary>
    /// <returns></returns>
    public LotteryGoods RandomInsLottery(){ 
        LotteryGoods tempLotteryGoods = null;
        int tempWeight = 0;//物品重量和
        foreach (LotteryGoods tempLG in GoodsList) {
            // Each entry's weight is Max minus Min; for example, ranges 0-30 and 30-100 give
            // weights 30 and 70, for a total of 100.
            tempWeight+=(tempLG.Max-tempLG.Min);
        }
        // The integer overload of Range excludes the upper bound, so the index lies in 0..total-1.
        int tempIndex = UnityEngine.Random.Range(0, tempWeight);
        foreach (LotteryGoods tempLG in GoodsList) {
            // The index walks the entries' spans in order, so an entry removed from the pool
            // leaves no gap: 0-29 goes to the first entry above, 30-99 to the second.
            if(tempIndex<tempLG.Max-tempLG.Min){
                tempLotteryGoods = tempLG;
                break;
            }
            tempIndex-=(tempLG.Max-tempLG.Min);
        }
        // If no span covers the index (every span is empty), the first entry is returned. With an
        // empty GoodsList this indexing throws.
        if (tempLotteryGoods == null) {
            tempLotteryGoods = GoodsList [0];
        }
        return tempLotteryGoods;
    }
    /// <summary>
    /// 通过抽奖抽出来的物品获取对应物体
    /// </summary>
    /// <returns>The good item by lotter goods.</returns>
    /// <param name="_LotteryGoods">_ lottery goods.</param>
    public void GetGoodEntityByLotterGoods(LotteryGoods _LotteryGoods){
        int tempCount = _LotteryGoods.Count;
        string tempResName = _LotteryGoods.ResName;
        // Car and Gun ignore Count and grant the entity looked up by ResName; Hanger grants
        // nothing.
        switch(_LotteryGoods.EntityType){
            case eEntityType.CopperCoin:                
                PaySingleton.Instance.GetCopper(tempCount);
                break;
            case eEntityType.GoldCoin:             
                PaySingleton.Instance.GetGold(tempCount);
                break;
            case eEntityType.Diammon:
                PaySingleton.Instance.GetDiammon(tempCount);
                break;
            case eEntityType.Car:
                CarEntity tempCarEntity = HeroEntity.Instance.GetCarEntity(tempResName);
                PaySingleton.Instance.UseCoinBuyCarNoMoney(tempCarEntity);                
                break;
            case eEntityType.Gun:
                GunEntity tempGunEntity= HeroEntity.Instance.GetGunEntity(tempResName);
                PaySingleton.Instance.UseCoinBuyGunNoMoney(tempGunEntity);                
                break;
            case eEntityType.Hanger:
                break;
            case eEntityType.Prop:
                PropEntity tempPropEntity= HeroEntity.Instance.GetPropEntity(tempResName);
                PaySingleton.Instance.UseCoinBuyPropNoMoney(tempPropEntity,tempCount);                
                break;
        }

    }

    public List<LotteryGoods> GoodsList = new List<LotteryGoods>();
    /// <summary>
    /// 初始化LotteryGoods
    /// </summary>
    void GoodsListInit(){
        // Appends without clearing, so it relies on being called once. GoodsList order follows the
        // dictionary's enumeration and decides which index span each entry gets.
        foreach (var item in GameSingleton.Instance.dicLotteryGoodEntity) {           
            LotteryGoods tempLotteryGoods = new LotteryGoods(item.Value.Id
                                                             , item.Value.LotteryGoodName
                                                             , item.Value.ResName
                                                             , item.Value.EntityType
                                                             , item.Value.IconName
                                                             , item.Value.Count
                                                             , item.Value.Min,item.Value.Max );
            GoodsList.Add(tempLotteryGoods);        
        }
    }
    /// <summary>
    /// 移除listLotteryGoods中的LotteryGood
    /// </summary>
    /// <returns><c>true</c>, if lottery goods in list was removed, <c>false</c> otherwise.</returns>
    bool RemoveLotteryGoodsInList(string _ResName){
        LotteryGoods tempLotteryGoods = null;
        foreach (LotteryGoods tempLG in GoodsList) {
            // The loop keeps scanning after a match, so when several entries share a ResName, only
            // the last match is removed.
            if(tempLG.ResName == _ResName){
                tempLotteryGoods = tempLG;
            }
        }
        if (tempLotteryGoods == null) {
            return false;
        }
        GoodsList.Remove(tempLotteryGoods);
        return true;
    }
    /// <summary>
    /// 更新奖池中是否有玩家拥有的东西
    /// </summary>
    public void UpdateGoodsInList(){
        // Only owned cars and guns are pruned; props and currencies stay drawable.
        foreach (CarEntity tempCar in HeroEntity.Instance.MyCarList) {
            if (tempCar.IsPlayerGeted) {
                RemoveLotteryGoodsInList (tempCar.ResName);
            }
        }
        foreach(GunEntity tempGun in HeroEntity.Instance.MyGunList){
            if (tempGun.IsPlayerGeted) {
                RemoveLotteryGoodsInList (tempGun.ResName);
            }
        }
    }

}
