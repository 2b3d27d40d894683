using UnityEngine;

/// <summary>
/// 关卡线路编辑模式下，动态加载到各个点上的数据。
/// </summary>
public class PointsContentMng : MonoBehaviour
{
    /// <summary>
    /// 是否需要在此节点处生成游戏块。
    /// </summary>
    public bool IsNeed = false;
    /// <summary>
    /// One entry is picked at random per spawn, so it needs at least one element.
    /// </summary>
    public eEntityType[] EntityTypeArray;
    /// <summary>
    /// 游戏块类型
    /// </summary>
    public eGameBoxType GameBoxType;
    /// <summary>
    /// 道具游戏块是否含有无敌效果
    /// </summary>
    public bool IsGod;
    /// <summary>
    /// 随机NPC中是否可以包含老年人
    /// </summary>
    public bool IsHaveOldNPC;
    /// <summary>
    /// NPC类型
    /// </summary>
    public eNPCResName NPCResName;
    /// <summary>
    /// NPC等级。
    /// </summary>
    public int Level;
}
