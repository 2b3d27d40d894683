/*
 * Describes one car type: names, icon, description, top speed and mass index come from the
 * constructor, and per-key CarConfig entries go into DicCarConfig. The static lookup returns the
 * shared instance kept in GameSingleton's car dictionary, keyed by resource name.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarEntity {

    //基础数据，
    public eEntityType EntityType = eEntityType.Car;				//实体类型
    public string ResName = string.Empty;							//名称
    public string IconName = string.Empty;      //Icon的名字
    public string Name = string.Empty;						        //名字
    public string Desc = string.Empty;						        //描述
    public int MaxSpeed;
    public int Level;
    public int MassLevelIndex = 1;                   //车子重量的索引
    public Dictionary<int, CarConfig> DicCarConfig = new Dictionary<int, CarConfig>();

    /// <summary>
    /// The defaults of 50000 and 1000 stay unless other code overwrites them, since the constructor
    /// does not set these two fields.
    /// </summary>
    public int MotorTorque = 50000;                     //履带车油门
    public int Mass = 1000;                             //履带车车重
    public GameObject CarPrefbsObject;				//预制物体
    public bool IsPlayerGeted;						//玩家是否已经获得


    public CarEntity(string _ResName, string _IconName, string _Name,  string _Desc, int _MaxSpeed , int _MassLevelIndex) {
        ResName = _ResName;
        IconName = _IconName;
        Name = _Name;
        Desc = _Desc;
        MaxSpeed = _MaxSpeed;
        MassLevelIndex = _MassLevelIndex;
    }

    /// <summary>
    /// 通过车子的资源名，来得到车子的配置
    /// </summary>
    /// <param name="_ResName">_Res name.</param>
    public static CarEntity GetEntityCfgByResName(string _ResName) {
        // The key is checked first, so an unknown name returns null instead of throwing, and every
        // caller must handle null.
        if (GameSingleton.Instance.dicCarEntity.ContainsKey(_ResName)) {
            return GameSingleton.Instance.dicCarEntity[_ResName];
        }

        return null;
    }


}
