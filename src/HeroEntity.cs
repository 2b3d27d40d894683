/*
 * Keeps the player's saved state in one lazily built instance and mirrors it to PlayerPrefs. Init
 * fills the car and gun lists with the table entities themselves and the prop list with factory
 * copies at Count 0, then builds one progress entry per level of each level type. If a saved flag
 * exists, every value is read back over those defaults; otherwise a new player is seeded and saved
 * at once. Each Sync* method lists its keys once and, through ref parameters, either writes them
 * or reads them back, so saving and loading always use the same keys.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's saved state: money, statistics, profile, every car, gun and prop of the tables
/// (IsPlayerGeted / Count tell what is owned) and the progress of each level. It is read from
/// PlayerPrefs ("HeroEntity_*" keys) when first used; Save and the Save*Info methods write it.
/// </summary>
public class HeroEntity
{
    /// <summary>
    /// Every PlayerPrefs key gets this prefix, so a car's level is stored as "HeroEntity_Car_" +
    /// ResName + "_Level".
    /// </summary>
    private const string KeyHead = "HeroEntity_";

    /// <summary>
    /// What a new player starts with.
    /// </summary>
    private const int StartCopperCoin = 1000;
    private const int StartGoldCoin = 1000;
    private const int StartDiamond = 10;

    #region 货币
    /// <summary>
    /// All nine currency fields are written and read back together by SyncCoinInfo, under keys
    /// equal to their names.
    /// </summary>
    public int CopperCoin;
    public int CopperCoinUsed;
    public int CopperCoinGet;
    public int GoldCoin;
    public int GoldCoinUsed;
    public int GoldCoinGet;
    public int Diamond;
    public int DiamondUsed;
    public int DiamondGet;
    #endregion

    #region 统计
    public int KillNPCCount;                //杀掉NPC个数
    public int HitObstacleCount;            //撞掉障碍物个数
    public int CarModeCollectGoNum;         //摩托模式收集物数目
    public int CarModeGetAddSpeedNum;       //摩托模式拿加速道具数目
    public int GunModeShootAddScoreNum;     //枪械模式射中加分箱数目
    public int GunModeUseAbilityNum;        //枪械模式使用能量数目
    public int GunModeUseBoomNum;           //枪械模式使用定时炸弹数目
    public int GunModeUseBulletNum;         //枪械模式使用子弹数
    public int FinshTaskNum;                //已完成任务
    public int SignINCount;                 //签到天数
    public int MaxScoreCarMode;             //载具无尽最高得分
    public int MaxScoreGunMode;             //射击无尽最高得分
    public int GoldMedalCount;              //获得金星个数
    /// <summary>
    /// Reserve bullets of the limited guns; a back-shot prop pack adds its BulletNum.
    /// </summary>
    public int BackShotCount;
    #endregion

    #region 资料
    public string Name = "Player";
    public string OtherName = string.Empty;     //称号，空则显示默认称号
    public string HeadPic = string.Empty;       //头像sprite名
    public int Level = 1;
    #endregion

    #region 车辆、枪械、道具、关卡
    /// <summary>
    /// Every car of GameSingleton.dicCarEntity (the table's own entities).
    /// </summary>
    public List<CarEntity> MyCarList = new List<CarEntity>();
    /// <summary>
    /// Like MyCarList, this holds every gun of GameSingleton.dicGunEntity, owned or not.
    /// </summary>
    public List<GunEntity> MyGunList = new List<GunEntity>();
    /// <summary>
    /// After each car or gun sync these point into MyCarList or MyGunList, found by ResName, so
    /// they are never separate copies.
    /// </summary>
    public CarEntity CurrentCar;
    public GunEntity CurrentGun;

    /// <summary>
    /// One prop of each kind of the tables, with the player's Count.
    /// </summary>
    public List<PropEntity> MyPropList = new List<PropEntity>();
    /// <summary>
    /// Props chosen for the next match.
    /// </summary>
    public Dictionary<ePropName, PropEntity> MySelectPropDic = new Dictionary<ePropName, PropEntity>();

    /// <summary>
    /// Progress of the normal levels, keyed like GameSingleton.dicNormalMatchChapter.
    /// </summary>
    public Dictionary<int, HeroMatchInfo> dicNormalMatchInfo = new Dictionary<int, HeroMatchInfo>();
    /// <summary>
    /// The Normal entry is the same dictionary object as dicNormalMatchInfo, so a change made
    /// through either is seen by both and saved once.
    /// </summary>
    private Dictionary<eMatchLevelType, Dictionary<int, HeroMatchInfo>> _dicMatchInfo = new Dictionary<eMatchLevelType, Dictionary<int, HeroMatchInfo>>();
    #endregion

    /// <summary>
    /// Private, so the only instance is the one built by GetHeroEntity.
    /// </summary>
    private HeroEntity()
    {
        Init();
    }

    /// <summary>
    /// The runtime runs this static initializer at most once, which gives the single HeroEntity;
    /// its Init reads GameSingleton.Instance, so the tables must be loadable by then.
    /// </summary>
    private class GetHeroEntity
    {
        internal static readonly HeroEntity ins = new HeroEntity();
    }

    public static HeroEntity Instance
    {
        get { return GetHeroEntity.ins; }
    }

    private void Init()
    {
        GameSingleton tempTables = GameSingleton.Instance;
        // These are references to the table entities, so the IsPlayerGeted and Level values set or
        // loaded below change the tables' own objects.
        MyCarList.AddRange(tempTables.dicCarEntity.Values);
        MyGunList.AddRange(tempTables.dicGunEntity.Values);
        foreach (PropEntity tempProp in tempTables.dicPropEntity.Values)
        {
            // Props are copies made by the factory, so the player's Count never touches the table
            // entity; it starts at 0, which also becomes the default when a saved count is
            // missing.
            PropEntity tempMine = PropFactroy.CreatConcreatProp(tempProp);
            tempMine.Count = 0;
            MyPropList.Add(tempMine);
        }

        // Each type's dictionary must be registered before AddMatchInfo runs, because AddMatchInfo
        // indexes _dicMatchInfo[_Type] and an absent key would throw KeyNotFoundException.
        _dicMatchInfo[eMatchLevelType.Normal] = dicNormalMatchInfo;
        _dicMatchInfo[eMatchLevelType.CarEndLess] = new Dictionary<int, HeroMatchInfo>();
        _dicMatchInfo[eMatchLevelType.GunEndLess] = new Dictionary<int, HeroMatchInfo>();
        AddMatchInfo(eMatchLevelType.Normal, tempTables.dicNormalMatchChapter, false);
        AddMatchInfo(eMatchLevelType.CarEndLess, tempTables.dicCarEndLessMatchChapter, true);
        AddMatchInfo(eMatchLevelType.GunEndLess, tempTables.dicGunEndLessMatchChaper, true);

        // The flag is written by Save only after all values are stored. When loading, each Sync
        // passes the value it already holds as the default, so keys missing from an older save
        // keep their table value, a count of 0 or a locked level.
        if (PlayerPrefs.GetInt(KeyHead + "IsSaved", 0) == 1)
        {
            SyncAll(false);
            return;
        }

        // A new player: starting money, and the first car and gun of the tables.
        CopperCoin = StartCopperCoin;
        GoldCoin = StartGoldCoin;
        Diamond = StartDiamond;
        // Only the first car in the dictionary's enumeration order is owned, at level 1; every
        // other car gets level 0.
        for (int i = 0; i < MyCarList.Count; i++)
        {
            MyCarList[i].IsPlayerGeted = i == 0;
            MyCarList[i].Level = i == 0 ? 1 : 0;
        }
        for (int i = 0; i < MyGunList.Count; i++)
        {
            MyGunList[i].IsPlayerGeted = i == 0;
            MyGunList[i].Level = i == 0 ? 1 : 0;
        }
        // With an empty table the current car or gun stays null.
        CurrentCar = MyCarList.Count > 0 ? MyCarList[0] : null;
        CurrentGun = MyGunList.Count > 0 ? MyGunList[0] : null;
        Save();
    }

    /// <summary>
    /// One locked, unplayed entry per level; the first normal level and the endless ones are open.
    /// </summary>
    private void AddMatchInfo(eMatchLevelType _Type, Dictionary<int, MatchLevel> _Levels, bool _IsOpen)
    {
        // The smallest key is the first level; with keys {3, 1, 2} it is 1. With no levels the
        // loops never run and nothing is added.
        int tempFirst = int.MaxValue;
        foreach (int tempKey in _Levels.Keys)
        {
            tempFirst = System.Math.Min(tempFirst, tempKey);
        }
        foreach (int tempKey in _Levels.Keys)
        {
            // Normal levels open only their first key; the endless types pass _IsOpen true, so
            // every one of their levels starts open.
            _dicMatchInfo[_Type][tempKey] = new HeroMatchInfo(false, _IsOpen || tempKey == tempFirst, false, false, false, string.Empty);
        }
    }

    #region 查找
    public PropEntity GetPropEntity(string _ResName)
    {
        return MyPropList.Find(p => p.ResName == _ResName);
    }

    public CarEntity GetCarEntity(string _ResName)
    {
        return MyCarList.Find(c => c.ResName == _ResName);
    }

    public GunEntity GetGunEntity(string _ResName)
    {
        return MyGunList.Find(g => g.ResName == _ResName);
    }

    public HeroMatchInfo GetHeroMatchInfoByMatchLevel(int _Index, eMatchLevelType _Type)
    {
        // An index or type with no entry throws KeyNotFoundException rather than returning null.
        return _dicMatchInfo[_Type][_Index];
    }

    /// <summary>
    /// The highest normal level the player may play (its key); the first one when none is open.
    /// </summary>
    public int GetPlayerCanBestLastNormalLevelIndex()
    {
        // With keys 1 to 5 and levels 1, 2, 3 open this returns 3; with none open it returns 1;
        // with an empty dictionary it returns int.MaxValue.
        int tempBest = int.MinValue;
        int tempFirst = int.MaxValue;
        foreach (KeyValuePair<int, HeroMatchInfo> tempKV in dicNormalMatchInfo)
        {
            tempFirst = System.Math.Min(tempFirst, tempKV.Key);
            if (tempKV.Value.IsOpenLock)
            {
                tempBest = System.Math.Max(tempBest, tempKV.Key);
            }
        }
        return tempBest != int.MinValue ? tempBest : tempFirst;
    }

    /// <summary>
    /// Normal levels passed at least once.
    /// </summary>
    public int GetHaveOpenNormalLevelNum()
    {
        return CountPassed(dicNormalMatchInfo);
    }

    /// <summary>
    /// Special (endless) levels passed at least once.
    /// </summary>
    public int GetHaveOpenSpecialLevelNum()
    {
        return CountPassed(_dicMatchInfo[eMatchLevelType.CarEndLess]) + CountPassed(_dicMatchInfo[eMatchLevelType.GunEndLess]);
    }

    /// <summary>
    /// Counts the entries whose IsFirstMatchOK is set; an empty dictionary gives 0.
    /// </summary>
    private int CountPassed(Dictionary<int, HeroMatchInfo> _Dic)
    {
        int tempNum = 0;
        foreach (HeroMatchInfo tempInfo in _Dic.Values)
        {
            if (tempInfo.IsFirstMatchOK)
            {
                tempNum++;
            }
        }
        return tempNum;
    }

    public int GetHaveCarNum()
    {
        return MyCarList.FindAll(c => c.IsPlayerGeted).Count;
    }

    public int GetHaveGunNum()
    {
        return MyGunList.FindAll(g => g.IsPlayerGeted).Count;
    }
    #endregion

    #region 道具
    /// <summary>
    /// Adds _Num to the player's prop of that ResName (a back-shot pack goes into BackShotCount) and saves.
    /// </summary>
    public void GetPropEntitySuccessUpdateCount(PropEntity _PropEntity, int _Num)
    {
        // A ResName that is not in MyPropList makes this null, and the next line then throws.
        PropEntity tempMine = GetPropEntity(_PropEntity.ResName);
        tempMine.Count += _Num;
        // Back-shot packs are opened at once, so their Count goes back to 0 while BackShotCount
        // grows. That path saves the props too, so they are written twice.
        if (tempMine.ePropName == ePropName.eAddBackShootBullet)
        {
            UpdateAddBackBulletNum(tempMine);
        }
        SavePropInfo();
    }

    public void GetPropEntityListSuccessUpdateCount(Dictionary<ePropName, PropEntity> _PropEntityDic, Dictionary<ePropName, int> _NumDic)
    {
        foreach (KeyValuePair<ePropName, PropEntity> tempKV in _PropEntityDic)
        {
            // _NumDic must hold every key of _PropEntityDic or this throws KeyNotFoundException;
            // each entry is saved as it is added.
            GetPropEntitySuccessUpdateCount(tempKV.Value, _NumDic[tempKV.Key]);
        }
    }

    /// <summary>
    /// Opens the owned back-shot packs into reserve bullets (BulletNum each) and saves.
    /// </summary>
    public void UpdateAddBackBulletNum(PropEntity _PropEntity)
    {
        PropEntity tempMine = GetPropEntity(_PropEntity.ResName);
        // With 2 packs of BulletNum 30, BackShotCount rises by 60 and the pack count becomes 0.
        BackShotCount += tempMine.Count * tempMine.BulletNum;
        tempMine.Count = 0;
        SavePropInfo();
    }

    public void AddSelectProp(PropEntity _PropEntity)
    {
        // Keyed by kind, so choosing a second prop of the same kind replaces the first.
        MySelectPropDic[_PropEntity.ePropName] = _PropEntity;
    }

    public void RemoveSelectProp(PropEntity _PropEntity)
    {
        MySelectPropDic.Remove(_PropEntity.ePropName);
    }
    #endregion

    #region 保存
    public void Save()
    {
        SyncAll(true);
        // Set after the values are written, because Init reads this flag to decide between loading
        // and seeding a new player.
        PlayerPrefs.SetInt(KeyHead + "IsSaved", 1);
    }

    public void SaveCoinInfo()
    {
        SyncCoinInfo(true);
    }

    public void SaveCarInfo()
    {
        SyncCarInfo(true);
    }

    public void SaveGunInfo()
    {
        SyncGunInfo(true);
    }

    private void SavePropInfo()
    {
        SyncPropInfo(true);
    }

    /// <summary>
    /// Writes (_Save) or reads back everything; each Sync* lists its values once for both ways.
    /// </summary>
    private void SyncAll(bool _Save)
    {
        SyncCoinInfo(_Save);
        SyncCarInfo(_Save);
        SyncGunInfo(_Save);
        SyncPropInfo(_Save);

        // These statistics, and the profile below, are saved only by Save; no partial Save* method
        // writes them.
        Sync(_Save, "KillNPCCount", ref KillNPCCount);
        Sync(_Save, "HitObstacleCount", ref HitObstacleCount);
        Sync(_Save, "CarModeCollectGoNum", ref CarModeCollectGoNum);
        Sync(_Save, "CarModeGetAddSpeedNum", ref CarModeGetAddSpeedNum);
        Sync(_Save, "GunModeShootAddScoreNum", ref GunModeShootAddScoreNum);
        Sync(_Save, "GunModeUseAbilityNum", ref GunModeUseAbilityNum);
        Sync(_Save, "GunModeUseBoomNum", ref GunModeUseBoomNum);
        Sync(_Save, "GunModeUseBulletNum", ref GunModeUseBulletNum);
        Sync(_Save, "FinshTaskNum", ref FinshTaskNum);
        Sync(_Save, "SignINCount", ref SignINCount);
        Sync(_Save, "MaxScoreCarMode", ref MaxScoreCarMode);
        Sync(_Save, "MaxScoreGunMode", ref MaxScoreGunMode);
        Sync(_Save, "GoldMedalCount", ref GoldMedalCount);

        Sync(_Save, "Name", ref Name);
        Sync(_Save, "OtherName", ref OtherName);
        Sync(_Save, "HeadPic", ref HeadPic);
        Sync(_Save, "Level", ref Level);

        // Progress keys look like "Match_Normal_3_IsOpenLock" and use the enum member's name, so
        // renaming a member of eMatchLevelType leaves earlier saves unread.
        foreach (KeyValuePair<eMatchLevelType, Dictionary<int, HeroMatchInfo>> tempType in _dicMatchInfo)
        {
            foreach (KeyValuePair<int, HeroMatchInfo> tempKV in tempType.Value)
            {
                string tempKey = "Match_" + tempType.Key + "_" + tempKV.Key + "_";
                HeroMatchInfo tempInfo = tempKV.Value;
                Sync(_Save, tempKey + "IsFirstMatchOK", ref tempInfo.IsFirstMatchOK);
                Sync(_Save, tempKey + "IsOpenLock", ref tempInfo.IsOpenLock);
                Sync(_Save, tempKey + "IsGetedCopperStar", ref tempInfo.IsGetedCopperStar);
                Sync(_Save, tempKey + "IsGetedSilverStar", ref tempInfo.IsGetedSilverStar);
                Sync(_Save, tempKey + "IsGetedGoldStar", ref tempInfo.IsGetedGoldStar);
                Sync(_Save, tempKey + "MaxHighScores", ref tempInfo.MaxHighScores);
                Sync(_Save, tempKey + "OpenLevelTimer", ref tempInfo.OpenLevelTimer);
            }
        }
    }

    private void SyncCoinInfo(bool _Save)
    {
        Sync(_Save, "CopperCoin", ref CopperCoin);
        Sync(_Save, "CopperCoinUsed", ref CopperCoinUsed);
        Sync(_Save, "CopperCoinGet", ref CopperCoinGet);
        Sync(_Save, "GoldCoin", ref GoldCoin);
        Sync(_Save, "GoldCoinUsed", ref GoldCoinUsed);
        Sync(_Save, "GoldCoinGet", ref GoldCoinGet);
        Sync(_Save, "Diamond", ref Diamond);
        Sync(_Save, "DiamondUsed", ref DiamondUsed);
        Sync(_Save, "DiamondGet", ref DiamondGet);
    }

    private void SyncCarInfo(bool _Save)
    {
        foreach (CarEntity tempCar in MyCarList)
        {
            Sync(_Save, "Car_" + tempCar.ResName + "_IsPlayerGeted", ref tempCar.IsPlayerGeted);
            Sync(_Save, "Car_" + tempCar.ResName + "_Level", ref tempCar.Level);
        }
        // On save this writes the current ResName; on load it reads the saved name, using the
        // current one as the default.
        string tempName = CurrentCar != null ? CurrentCar.ResName : string.Empty;
        Sync(_Save, "CurrentCar", ref tempName);
        // If no entity has that name, as with an empty name, the first owned car is taken, or null
        // when none is owned.
        CurrentCar = GetCarEntity(tempName) ?? MyCarList.Find(c => c.IsPlayerGeted);
    }

    private void SyncGunInfo(bool _Save)
    {
        foreach (GunEntity tempGun in MyGunList)
        {
            Sync(_Save, "Gun_" + tempGun.ResName + "_IsPlayerGeted", ref tempGun.IsPlayerGeted);
            Sync(_Save, "Gun_" + tempGun.ResName + "_Level", ref tempGun.Level);
        }
        string tempName = CurrentGun != null ? CurrentGun.ResName : string.Empty;
        Sync(_Save, "CurrentGun", ref tempName);
        CurrentGun = GetGunEntity(tempName) ?? MyGunList.Find(g => g.IsPlayerGeted);
    }

    private void SyncPropInfo(bool _Save)
    {
        foreach (PropEntity tempProp in MyPropList)
        {
            Sync(_Save, "Prop_" + tempProp.ResName + "_Count", ref tempProp.Count);
        }
        Sync(_Save, "BackShotCount", ref BackShotCount);
    }

    /// <summary>
    /// On load the current value is the default, so a missing key leaves _Value as it is.
    /// </summary>
    private static void Sync(bool _Save, string _Key, ref int _Value)
    {
        if (_Save)
        {
            PlayerPrefs.SetInt(KeyHead + _Key, _Value);
        }
        else
        {
            _Value = PlayerPrefs.GetInt(KeyHead + _Key, _Value);
        }
    }

    private static void Sync(bool _Save, string _Key, ref bool _Value)
    {
        // Bools are stored as 1 or 0; any other stored number reads back as false.
        int tempValue = _Value ? 1 : 0;
        Sync(_Save, _Key, ref tempValue);
        _Value = tempValue == 1;
    }

    /// <summary>
    /// Strings follow the int rule: written as they are, and read with the current value as the
    /// default.
    /// </summary>
    private static void Sync(bool _Save, string _Key, ref string _Value)
    {
        if (_Save)
        {
            PlayerPrefs.SetString(KeyHead + _Key, _Value);
        }
        else
        {
            _Value = PlayerPrefs.GetString(KeyHead + _Key, _Value);
        }
    }
    #endregion
}
