/*
 * Data for one game box or obstacle: resource and display names, plus the red value, harm, score
 * and speed loss, all set by the constructor.
 */
using UnityEngine;

public class GameBoxEntity
{
    /// <summary>
    /// Both type enums are left out of the constructor, so they keep their first enum value until
    /// other code assigns them.
    /// </summary>
    public eGameBoxType GameBoxType;
    public eObstacleType ObstacleType;

    //读取表格的数据初始化
    public eEntityType EntityType = eEntityType.GameBox; //实体类型
    public string ResName = string.Empty;                //名称
    public string Name = string.Empty;                   //名字
    public int RedValue;                               //产生的红枪，通过写表格可以确定
    public int Harm;                                        //对方车子的伤害值，表格中可以设置
    public int Score;                                       //物体销毁的得分
    public float deSpeed;                                   //碰到后减去自身的速度，表格可以设置

    public GameObject GbPrefbsObject;

    public GameBoxEntity(string _ResName, string _Name, int _RedValue , int _Harm , int _Score , float _deSpeed)
    {
        ResName = _ResName;
        Name = _Name;
        RedValue = _RedValue;
        Harm = _Harm;
        Score = _Score;
        deSpeed = _deSpeed;
    }
}
