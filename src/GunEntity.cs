/*
 * Describes one gun type: names, sprite, description, gun type, operation type, how it is obtained
 * and mass index come from the constructor, while per-level GunConfig entries are added to
 * dicGunConfig later. The static lookup returns the shared instance from GameSingleton's gun
 * dictionary by resource name. It also declares the eGunOPType enum.
 */
using UnityEngine;
using System.Collections.Generic;

public class GunEntity {

    public eEntityType EntityType = eEntityType.Gun;				//实体类型
    public string ResName = string.Empty;							//名称
    public string SpriteName = string.Empty;                        //sprite的名称，UI上的
    public string Name = string.Empty;						        //名字
    public string Desc = string.Empty;						        //描述
    public eGunType TheType;                                        //枪械类型
    public eGunOPType OPType;                                       //枪的操作类型
    public eGetType eGetType;                                       //枪的获得方式   故事模式获得还是无尽模式获得
    public int Level;                                               //枪的等级
    public int MassIndex = 1;                                         //枪的重量的索引


    public Dictionary<int, GunConfig> dicGunConfig = new Dictionary<int, GunConfig>();      //key = 等级 ，value = 具体的gun的配置
   

    public GameObject GunPrefbsObject;				                //预制物体
    public bool IsPlayerGeted;						                //玩家是否已经获得

    public GunEntity(string _ResName, string _SpriteName , string _Name, string _Desc, eGunType _TheType, eGunOPType _OPType , eGetType _GetType, int _MassIndex)
    {
        ResName = _ResName;
        SpriteName = _SpriteName;
        Name = _Name;
        Desc = _Desc;
        TheType = _TheType;
        OPType = _OPType;
        // The field has the same name as its type eGetType; this. makes the assigned target
        // explicit.
        this.eGetType = _GetType;
        MassIndex = _MassIndex;
    }

    /// <summary>
    /// 通过枪械的唯一 resname 来获得枪械的模型
    /// </summary>
    /// <returns>The entity by resname.</returns>
    /// <param name="_ResName">_Res name.</param>
    public static GunEntity GetEntityByResName(string _ResName)
    {
        // The key is checked first, so an unknown name returns null rather than throwing, and
        // callers must check for null.
        if (GameSingleton.Instance.dicGunEntity.ContainsKey(_ResName))
        {
            return GameSingleton.Instance.dicGunEntity[_ResName];
        }
        
        return null;
    }
}

/// <summary>
/// None is value 0, the value an unassigned eGunOPType holds.
/// </summary>
public enum eGunOPType
{
    None ,
    Rotating ,
    Sliding ,
}
