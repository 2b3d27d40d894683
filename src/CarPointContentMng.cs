using UnityEngine;

/// <summary>
/// 制作路径上要出现的游戏块或NPC
/// </summary>
public class CarPointContentMng : PointsContentMng
{
    /// <summary>
    /// Looked up by InstantiateGameBoxByType for every game box, not just obstacles, so each spawn
    /// point passed there needs this component; only Obstacle reads the value.
    /// </summary>
    public eObstacleType ObstacleType;
}
