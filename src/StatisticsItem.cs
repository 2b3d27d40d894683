/*
 * Fills one statistics row with a caption and a value taken from HeroEntity, chosen by an
 * eStatisticsType. Init runs in Awake, so the labels are cached before SetType is called.
 */
using UnityEngine;

public class StatisticsItem : MonoBehaviour
{
    //名字
    private UILabel _nameLabel;
    //具体信息
    private UILabel _concreteInfoLabel;

    void Awake()
    {
        Init();
    }

    void Start()
    {
    }


    void Init()
    {
        _nameLabel = transform.FindChild("ShowLabel").GetComponent<UILabel>();
        _concreteInfoLabel = transform.FindChild("InfoLabel").GetComponent<UILabel>();
    }

    public void SetType(eStatisticsType _StatisticsType)
    {
        // A type without a case here leaves both labels as the prefab set them.
        switch (_StatisticsType)
        {
            case eStatisticsType.ePlayerLevel:
                // 玩家等級,
                _nameLabel.text = "Level";
                _concreteInfoLabel.text = HeroEntity.Instance.Level.ToString();
                break;
            case eStatisticsType.eTask:
                //已完成任务
                _nameLabel.text = "Quest Done";
                _concreteInfoLabel.text = HeroEntity.Instance.FinshTaskNum.ToString();
                break;
            case eStatisticsType.eOpenLock:
                //劇情進度,解鎖了XX/Total%
                _nameLabel.text = "Unlocked Plot";
                // Both counts take the normal and the special (endless) levels.
                int _openLevelNum = HeroEntity.Instance.GetHaveOpenNormalLevelNum() + HeroEntity.Instance.GetHaveOpenSpecialLevelNum();
                // The total adds the sizes of three dictionaries, normal plus car endless plus gun
                // endless. For example, 12 opened levels out of 30+5+5 shows "12/40".
                int _allLevelNum = GameSingleton.Instance.dicNormalMatchChapter.Count + GameSingleton.Instance.dicCarEndLessMatchChapter.Count + GameSingleton.Instance.dicGunEndLessMatchChaper.Count;
                _concreteInfoLabel.text = _openLevelNum + "/" + _allLevelNum;
                break;
            case eStatisticsType.eKillNPC:
                //杀掉NPC個數
                _nameLabel.text = "Zombies Killed";
                _concreteInfoLabel.text = HeroEntity.Instance.KillNPCCount.ToString();
                break;
            case eStatisticsType.eHitObstacle:
                //撞掉障礙物个数,
                _nameLabel.text = "Smashed Obstacles";
                _concreteInfoLabel.text = HeroEntity.Instance.HitObstacleCount.ToString();
                break;
            case eStatisticsType.eHaveGun:
                //已拥有武器数量
                _nameLabel.text = "Firearm";
                // Owned versus total weapons, where the total is the size of dicGunEntity. For
                // example, 3 owned of 8 shows "3/8".
                string _haveGunNum = HeroEntity.Instance.GetHaveGunNum().ToString();
                string _allGunNum = GameSingleton.Instance.dicGunEntity.Count.ToString();
                _concreteInfoLabel.text = _haveGunNum + "/" + _allGunNum;
                break;
            case eStatisticsType.eHaveCar:
                //已拥有载具数量
                _nameLabel.text = "Vehicle";
                // Owned versus total vehicles, measured against dicCarEntity in the same way as
                // firearms.
                string _haveCarNum = HeroEntity.Instance.GetHaveCarNum().ToString();
                string _allCarNum = GameSingleton.Instance.dicCarEntity.Count.ToString();
                _concreteInfoLabel.text = _haveCarNum + "/" + _allCarNum;
                break;
            case eStatisticsType.eGetGoldStar:
                //獲得金星个数,
                _nameLabel.text = "Medal";
                // Shows the raw gold medal count with no total.
                _concreteInfoLabel.text = HeroEntity.Instance.GoldMedalCount.ToString();
                break;
            case eStatisticsType.eGunEndLessMaxScores:
                //射击无尽最高得分
                _nameLabel.text = "Shooting Best";
                _concreteInfoLabel.text = HeroEntity.Instance.MaxScoreGunMode.ToString();
                break;
            case eStatisticsType.eCarEndLessMaxScores:
                //载具无尽最高得分
                _nameLabel.text = "Racing Best";
                _concreteInfoLabel.text = HeroEntity.Instance.MaxScoreCarMode.ToString();
                break;
        }
    }



}
