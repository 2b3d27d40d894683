using UnityEngine;

/// <summary>
/// Table-driven NPC definition, keyed by eNPCResName.ToString() in GameSingleton.dicNPCEntity; the
/// spawners copy it per NPC and then set Level, NPCGMObject and NPCMode on the copy.
/// </summary>
public class NPCEntity
{
    public string ResName = string.Empty;               //资源名
    public string Name = string.Empty;                  //名字
    public int Level;                                   //等级
    public Color RenderColor;                           //渲染颜色
    public eNPCType NPCType;                            //NPC类型
    public int RedValue;                                //血量
    public int Harm;                                    //攻击伤害
    public float HarmDistance;                          //攻击距离
    public int Score;                                   //被杀的得分
    public int Speed;                                   //移动速度
    public float deSpeed;                               //被车撞到后车减去的速度
    /// <summary>
    /// The weapon a Remote NPC fires; every NPC carries one because the gun-mode spawner copies it.
    /// </summary>
    public GameBoxEntity GmBoxEntity;

    public GameObject NPCGMObject;                      //预制物体
    public eNPCMode NPCMode;                            //车模式或枪模式的NPC

    public NPCEntity(string _ResName, string _Name, int _Level, Color _RenderColor, eNPCType _NPCType, int _RedValue, int _Harm, float _HarmDistance, int _Score, int _Speed, float _deSpeed, GameBoxEntity _GmBoxEntity)
    {
        ResName = _ResName;
        Name = _Name;
        Level = _Level;
        RenderColor = _RenderColor;
        NPCType = _NPCType;
        RedValue = _RedValue;
        Harm = _Harm;
        HarmDistance = _HarmDistance;
        Score = _Score;
        Speed = _Speed;
        deSpeed = _deSpeed;
        GmBoxEntity = _GmBoxEntity;
    }
}
