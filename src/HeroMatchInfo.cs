/*
 * Progress record for one level: pass and unlock flags, which of three stars were earned, best
 * score and the unlock time as a string.
 */
using UnityEngine;

public class HeroMatchInfo {

    public bool IsFirstMatchOK;			//是否已经过了第一次
    public bool IsOpenLock;				//关卡是否已经开启
    public bool IsGetedCopperStar;      //铜色的星星是否已经获得
    public bool IsGetedSilverStar;      //银色的星星是否已经获得
    public bool IsGetedGoldStar;        //金星是否已经获得
    public int MaxHighScores;			//过这一关的最高分数
    public string OpenLevelTimer;		//关卡开启的时间




    /// <param name="_IsFirstMatchOK">玩家是否通过这一关</param>
    /// <param name="_IsOpenLock">是否开启锁</param>
    /// <param name="_OpenLevelTimer">开放时间</param>
    public HeroMatchInfo(bool _IsFirstMatchOK, bool _IsOpenLock, bool _IsGetedCopperStar, bool _IsGetedSilverStar, bool _IsGetedGoldStar, string _OpenLevelTimer) {
        IsFirstMatchOK = _IsFirstMatchOK;
        IsOpenLock = _IsOpenLock;
        IsGetedCopperStar = _IsGetedCopperStar;
        IsGetedSilverStar = _IsGetedSilverStar;
        IsGetedGoldStar = _IsGetedGoldStar;
        OpenLevelTimer = _OpenLevelTimer;
    }
}
