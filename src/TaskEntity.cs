/// <summary>
/// One task of GameSingleton.TaskEntityList: finished when the hero's statistic of ConditionType
/// reaches FullConditionNum, then paid RewardNum of RewardType (a prop reward names the prop by ResName).
/// </summary>
public class TaskEntity
{
    public eConditionType ConditionType;
    public int FullConditionNum;
    public eRewardType RewardType;
    public int RewardNum;
    public string ResName = string.Empty;

    public bool IsFinshed;          //是否完成
    public bool IsGetReward;        //是否已经领取奖励

    public TaskEntity(eConditionType _ConditionType, int _FullConditionNum, eRewardType _RewardType, int _RewardNum, string _ResName)
    {
        ConditionType = _ConditionType;
        FullConditionNum = _FullConditionNum;
        RewardType = _RewardType;
        RewardNum = _RewardNum;
        ResName = _ResName;
    }
}
