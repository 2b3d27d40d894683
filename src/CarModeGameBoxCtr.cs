using UnityEngine;

/// <summary>
/// 制作当前模式，是什么类型的游戏块。
/// （不需要挂载，PointLineManager自动添加。）
/// </summary>
public class CarModeGameBoxCtr : MonoBehaviour
{
    /// <summary>
    /// 游戏类型，对应不同的NPC
    /// </summary>
    public eMatchPlayMode PlayMode;
    /// <summary>
    /// 无尽模式的话，为真。
    /// </summary>
    public bool IsEndLess;
    /// <summary>
    /// 副本类型，对应关卡数据表的类型字段：收集、命中目标、干掉目标、生存、营救、竞速。
    /// </summary>
    public eStyle Style = eStyle.None;
}
