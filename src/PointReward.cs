/*
 * Holds plain configuration records. LotteryGoods describes one lottery wheel prize with its count
 * and a Min–Max range, and LotteryCfg keeps the lottery settings in static fields. MatchLevel
 * describes a level: its scene and story texts, the play modes and difficulties for its early and
 * late parts, the stars needed to unlock it, and the star-rating limits and score thresholds.
 * SceneInfo wraps a scene's load type, which MatchLevel reads from the shared dictionary on
 * GameSingleton.
 */
using System.Collections.Generic;
/// <summary>
/// 转盘抽取道具
/// </summary>
public class LotteryGoods
{
    public int Id;
    public string LotteryGoodName = string.Empty;
    public string ResName;
    public eEntityType EntityType = eEntityType.CopperCoin;  
    public string IconName;
    public int Count = 1;
    public int Min;
    public int Max = 10;
    /// <summary>
    /// This is the only constructor and it assigns every field, so the initial values declared
    /// above never outlast construction.
    /// </summary>
    public LotteryGoods(int _Id, string _LotteryGoodName,string _ResName, eEntityType _EntityType, string _IconName, int _Count, int _Min, int _Max)
    {
        Id = _Id;
        LotteryGoodName = _LotteryGoodName;
        ResName = _ResName;
        EntityType = _EntityType;
        IconName = _IconName;
        Count = _Count;
        Min = _Min;
        Max = _Max;
    }

}

public static class LotteryCfg
{
    public static int NeedGoldCoin = 0;
    /// <summary>
    /// Static, so a single list is shared by every user of LotteryCfg.
    /// </summary>
    public static List<LotteryGoods> GoodsList = new List<LotteryGoods>()
    {
    };


    public static LotteryGoods GetLottery()
    {
        return null;
    }
}

public class MatchLevel
{
    public string Name = string.Empty;
    //---------配置本关地图名称-------
    /// <summary>
    /// 关卡图标名称
    /// </summary>
    public string IconName = string.Empty;
    /// <summary>
    /// 地图名称
    /// </summary>
    public string SceneName = string.Empty;
    /// <summary>
    /// 前置剧情
    /// </summary>
    public string Plot1Des = string.Empty;
    /// <summary>
    /// 后置剧情
    /// </summary>
    public string Plot2Desc = string.Empty;
    /// <summary>
    /// 关卡说明
    /// </summary>
    public string Desc = string.Empty;
    //--------配置本关地图类型---------
    /// <summary>
    /// 副本的地图将会使用的FPS射击模式
    /// </summary>
    public eMatchPlayMode EarlyPlayMode;
    /// <summary>
    /// FPS射击模式中的难度
    /// </summary>
    public eDifficultyLevel EarlyDifficultyLevel;
    /// <summary>
    /// Counterparts of EarlyPlayMode and EarlyDifficultyLevel for the later part of the level.
    /// </summary>
    public eMatchPlayMode LatePlayMode;
    public eDifficultyLevel LateDifficultyLevel;
    /// <summary>
    /// 关卡类型
    /// </summary>
    public eMatchLevelPlayType PlayType;
    /// <summary>
    /// 回合数
    /// </summary>
    public int RoundCount = 1;

    /// <summary>
    /// 解锁需要的星星总数
    /// </summary>
    public int UnLockStarCount;


    //-------评价星级((时间,命中敌人数量,敌人数量))-------
    /// <summary>
    /// 完成时间(秒)
    /// </summary>
    public float UseTime;
    /// <summary>
    /// 命中NPC最小数量
    /// </summary>
    public int HitNPCCount;
    /// <summary>
    /// 收集任务限制数量
    /// </summary>
    public int CollectGoNum;
    /// <summary>
    /// 击杀NPC最小数量
    /// </summary>
    public int KillNPCCount;
    /// <summary>
    /// 解救人质最小数量
    /// </summary>
    public int RescueNPCCount;
    /// <summary>
    /// 地图存活限制(秒)
    /// </summary>
    public float SurviveTime;
        
    //-------评价达到的分数-------	
    public int CopperStarNeedScore ;
    public int SilverStarNeedScore ;
    /// <summary>
    /// Together with CopperStarNeedScore, these are the scores a player must reach for each star
    /// grade.
    /// </summary>
    public int GoldStarNeedScore ;
    

    /// <summary>
    /// Arguments are positional and many are ints or floats, so swapping two of them still compiles
    /// and only shows up as wrong level data.
    /// </summary>
    public MatchLevel(string _Name, string _IconName, string _SceneName, string _Plot1Desc, string _Plot2Desc, string _Desc, 
        eMatchPlayMode _EarlyPlayMode, eDifficultyLevel _EarlyDifficultyLevel,
        eMatchPlayMode _LatePlayMode, eDifficultyLevel _LateDifficultyLevel,
        eMatchLevelPlayType _PlayType, int _RoundCount, int _PlayDeltaTime, int _UnLockStarCount,
        float _UseTime, int _HitNPCCount, int _CollectGoNum, int _KillNPCCount, int _RescueNPCCount, float _SurviveTime, int _CopperStarNeedScore, int _SilverStarNeedScore, int _GoldStarNeedScore)
    {
        Name = _Name;
        IconName = _IconName;
        SceneName = _SceneName;
        // The _Plot1Desc argument is stored in the field spelled Plot1Des.
        Plot1Des = _Plot1Desc;
        Plot2Desc = _Plot2Desc;
        Desc = _Desc;

        EarlyPlayMode = _EarlyPlayMode;
        EarlyDifficultyLevel = _EarlyDifficultyLevel;

        LatePlayMode = _LatePlayMode;
        LateDifficultyLevel = _LateDifficultyLevel;

        PlayType = _PlayType;
        RoundCount = _RoundCount;

        // Total stars the player needs to unlock this level.
        UnLockStarCount = _UnLockStarCount;

        // Time limit in seconds used for the star rating.
        UseTime = _UseTime;
        HitNPCCount = _HitNPCCount;
        CollectGoNum = _CollectGoNum;
        KillNPCCount = _KillNPCCount;
        RescueNPCCount = _RescueNPCCount;
        SurviveTime = _SurviveTime;
        CopperStarNeedScore = _CopperStarNeedScore;
        SilverStarNeedScore = _SilverStarNeedScore;
        GoldStarNeedScore = _GoldStarNeedScore;
    }


    /// <summary>
    /// Looks up the passed name, not this level's own SceneName, in
    /// GameSingleton.Instance.dicSceneInfo and returns that entry's load type, so the name must
    /// already be a key there.
    /// </summary>
    public SceneLoadType GetScenesInfoByScenesName(string _SceneName)
    {
        return GameSingleton.Instance.dicSceneInfo[_SceneName].LoadType;
    }

}

/// <summary>
/// 场景信息
/// </summary>
public class SceneInfo
{
    public SceneLoadType LoadType;
    public SceneInfo(SceneLoadType tp)
    {
        // The load type is set only here and is read through MatchLevel.GetScenesInfoByScenesName.
        LoadType = tp;
    }
}
