using UnityEngine;

/// <summary>
/// 第三人称射击模式，路径上的节点（存储了数据）
/// </summary>
public class GunPointContentMng : PointsContentMng
{
    /// <summary>
    /// Not read anywhere in this code.
    /// </summary>
    public int Frequency = 1;
    /// <summary>
    /// 生成数量
    /// </summary>
    public int GenCount = 5;
}
