/*
 * Tracks single-player tasks held in GameSingleton's task list and stores each task's finished and
 * claimed flags in PlayerPrefs. The first access to Instance builds the singleton, and its
 * constructor loads the saved flags into the shared task arrays. GetPlayerFinshTaskNum checks
 * every task's condition against HeroEntity counters and marks met tasks finished. It returns how
 * many of them are finished but unclaimed. GetRewardTask then pays a finished task's reward
 * through PaySingleton or HeroEntity and saves all the flags.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Game singleton. 任务系统，基于中心单例（TaskSingleton），完成单机任务的设计，目前任务只是基于单机的数据。
/// </summary>
public class TaskSingleton
{

    public List<TaskEntity[]> MyTaskEntityList = new List<TaskEntity[]>();
    private TaskSingleton()
    {
        Init();
    }

    public static TaskSingleton Instance
    {
        get
        {
            // The nested class's static constructor creates the instance on first access to
            // Instance.
            return GetTaskSingleton.ins;
        }
    }

    private void Init()
    {
        // Assigns the same list object rather than a copy, so the arrays loaded below are the ones
        // GameSingleton holds.
        this.MyTaskEntityList = GameSingleton.Instance.TaskEntityList;
        var Count = this.MyTaskEntityList.Count;
        for(int i=0;i<Count;i++)
        {
            for (int j = 0; j < this.MyTaskEntityList[i].Length; j++)
            {
                // Keys join the outer and inner indices with no separator: i 2 and j 3 give
                // "Task_IsFinshed23". A missing key reads as 0 and so as false.
                this.MyTaskEntityList[i][j].IsFinshed = PlayerPrefs.GetInt("Task_IsFinshed" + i.ToString() + j.ToString(), 0) == 1;
                this.MyTaskEntityList[i][j].IsGetReward = PlayerPrefs.GetInt("Task_IsGetRewarded_" + i.ToString() + j.ToString(), 0) == 1;
            }
        }
    }

    /// <summary>
    /// 保存任务信息
    /// </summary>
    private void SaveTaskInfo()
    {
        // The outer loop is bounded by GameSingleton's list, which Init made the same object as
        // MyTaskEntityList.
        var Count = GameSingleton.Instance.TaskEntityList.Count;
        for (int i = 0; i < Count; i++)
        {
            for (int j = 0; j < this.MyTaskEntityList[i].Length; j++)
            {
                PlayerPrefs.SetInt("Task_IsFinshed"+i.ToString()+j.ToString(), this.MyTaskEntityList[i][j].IsFinshed?1:0);
                PlayerPrefs.SetInt("Task_IsGetRewarded_" + i.ToString() + j.ToString(), this.MyTaskEntityList[i][j].IsGetReward?1:0);
            }
        }
    }

    /// <summary>
    /// Pays only when the task is finished and not yet claimed. A reward type outside the switch pays
    /// nothing, but the task is still marked as claimed. Returns true only when it claims.
    /// </summary>
    public bool GetRewardTask(TaskEntity _TaskEntity)
    {
        bool IsClaimed=false;
        if(_TaskEntity.IsFinshed && !_TaskEntity.IsGetReward)
        {
            switch(_TaskEntity.RewardType)
            {
                case eRewardType.eCopper:
                    PaySingleton.Instance.GetCopper(_TaskEntity.RewardNum);
                    break;
                case eRewardType.eGold:
                    PaySingleton.Instance.GetGold(_TaskEntity.RewardNum);
                    break;
                case eRewardType.eDiammon:
                    PaySingleton.Instance.GetDiammon(_TaskEntity.RewardNum);
                    break;
                case eRewardType.eProp:
                    // A prop reward adds RewardNum to the count of the hero's prop named by
                    // ResName.
                    PropEntity _PropEntity = HeroEntity.Instance.GetPropEntity(_TaskEntity.ResName);
                    _PropEntity.Count += _TaskEntity.RewardNum;
                    break;
            }
            _TaskEntity.IsGetReward = true;
            IsClaimed = true;
            // Counts each claim on the hero, once per task, since IsGetReward now blocks a second
            // claim.
            HeroEntity.Instance.FinshTaskNum++;
        }
        else
        {
            IsClaimed = false;
        }
        // Saves all task flags on every call, even when the claim is refused.
        SaveTaskInfo();
        return IsClaimed;
    }



    /// <summary>
    /// Sets the flag in memory only; it reaches PlayerPrefs at the next SaveTaskInfo, which
    /// GetRewardTask calls.
    /// </summary>
    public void FinshTask(TaskEntity _TaskEntity)
    {
        _TaskEntity.IsFinshed = true;
    }

    /// <summary>
    /// Returns the number of rewards waiting to be claimed. It checks every task first, so reading
    /// this count can mark tasks finished as a side effect. Claimed tasks are not counted.
    /// </summary>
    public int GetPlayerFinshTaskNum()
    {
        int FinshNum = 0;
        foreach (TaskEntity[] _TaskEntityArray in TaskSingleton.Instance.MyTaskEntityList)
        {
            for (int i = 0; i < _TaskEntityArray.Length; i++)
            {
                this.CheckIsFinshTask(_TaskEntityArray[i]);
                if (_TaskEntityArray[i].IsFinshed && !_TaskEntityArray[i].IsGetReward)
                {
                    FinshNum++;
                }
            }
        }
        return FinshNum;
    }
    /// <summary>
    /// Compares FullConditionNum with the matching HeroEntity counter: a task needing 10 kills is
    /// finished when KillNPCCount is 12. A condition type outside the switch leaves HaveNum at 0,
    /// so the task finishes only when the need is 0 or less. IsFinshed is never cleared here.
    /// </summary>
    private bool CheckIsFinshTask(TaskEntity _TaskEntity)
    {
        int NeedNum = _TaskEntity.FullConditionNum;
        int HaveNum = 0;
        switch (_TaskEntity.ConditionType)
        {
            case eConditionType.eKillNPCNum:
                HaveNum = HeroEntity.Instance.KillNPCCount;
                break;
            case eConditionType.eCarModeCollectGoNum:
                HaveNum = HeroEntity.Instance.CarModeCollectGoNum;
                break;
            case eConditionType.eCarModeGetAddSpeedNum:
                HaveNum = HeroEntity.Instance.CarModeGetAddSpeedNum;
                break;
            case eConditionType.eCarModeMaxScores:
                HaveNum = HeroEntity.Instance.MaxScoreCarMode;
                break;
            case eConditionType.eGunModeMaxScore:
                HaveNum = HeroEntity.Instance.MaxScoreGunMode;
                break;
            case eConditionType.eGunModeShootAddScoreNum:
                HaveNum = HeroEntity.Instance.GunModeShootAddScoreNum;
                break;
            case eConditionType.eGunModeUseAbilityNum:
                HaveNum = HeroEntity.Instance.GunModeUseAbilityNum;
                break;
            case eConditionType.eGunModeUseBoomNum:
                HaveNum = HeroEntity.Instance.GunModeUseBoomNum;
                break;
            case eConditionType.eGunModeUseBulletNum:
                HaveNum = HeroEntity.Instance.GunModeUseBulletNum;
                break;
            case eConditionType.eFirstPassNormalLevelNum:
                HaveNum = HeroEntity.Instance.GetHaveOpenNormalLevelNum();
                break;
            case eConditionType.eFirstPassSpecialLevelNum:
                HaveNum = HeroEntity.Instance.GetHaveOpenSpecialLevelNum();
                break;
            case eConditionType.eGetGoldStarNum:
                HaveNum = HeroEntity.Instance.GoldMedalCount;
                break;
            case eConditionType.eSignedNum:
                HaveNum = HeroEntity.Instance.SignINCount;
                break;
            case eConditionType.eHaveCarNum:
                HaveNum = HeroEntity.Instance.GetHaveCarNum();
                break;
            case eConditionType.eHaveGunNum:
                HaveNum = HeroEntity.Instance.GetHaveGunNum();
                break;
            case eConditionType.eUseCopperNum:
                HaveNum = HeroEntity.Instance.CopperCoinUsed;
                break;
            case eConditionType.eUseGoldNum:
                HaveNum = HeroEntity.Instance.GoldCoinUsed;
                break;
            case eConditionType.eUseDiammonNum:
                HaveNum = HeroEntity.Instance.DiamondUsed;
                break;
        }
        bool IsFinshed = false;
        if (NeedNum <= HaveNum)
        {
            this.FinshTask(_TaskEntity);
            IsFinshed = true;
        }
        return IsFinshed;
    }



    class GetTaskSingleton
    {
        internal static readonly TaskSingleton ins;
        /// <summary>
        /// The static constructor runs once, on first use of the nested class, which happens only
        /// through Instance.
        /// </summary>
        static GetTaskSingleton()
        {
            ins = new TaskSingleton();
        }
    }
}
