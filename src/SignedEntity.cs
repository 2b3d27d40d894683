/// <summary>
/// One day's sign-in reward of GameSingleton.dicSignedEntity; isGet and Day are set by SignedSingleton.
/// </summary>
public class SignedEntity
{
    public int Id;
    public eEntityType EntityType;      //奖励类型：铜币、金币、钻石、道具
    public string IconName = string.Empty;
    public string Name = string.Empty;
    public string Des = string.Empty;
    public int Count;                   //奖励数量
    public ePropName ePropName = ePropName.None;    //道具奖励的道具

    public bool isGet;                  //是否已经领取
    public int Day;                     //第几天 1..7

    /// <summary>
    /// The constructor leaves isGet false and Day 0; both are filled in afterwards.
    /// </summary>
    public SignedEntity(int _Id, eEntityType _EntityType, string _IconName, string _Name, string _Des, int _Count, ePropName _ePropName)
    {
        Id = _Id;
        EntityType = _EntityType;
        IconName = _IconName;
        Name = _Name;
        Des = _Des;
        Count = _Count;
        ePropName = _ePropName;
    }
}
