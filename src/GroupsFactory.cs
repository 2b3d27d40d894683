/*
 * Turns authored routes, which are WayPointManager objects holding named point Transforms, into
 * spawned game boxes and NPCs. GetNeedGroups or Decide picks a route array from GameResource by
 * the level's play type and by which mode controller exists. GetNeedGroups also drops routes
 * tagged for another play mode. InstantiateGameobjectByWayPointManagerArray then walks each route.
 * Routes with IsNeed points spawn exactly there, and the rest spawn randomly by Num and Rate. The
 * spawn helpers copy template entities from GameSingleton into fresh entity objects, instantiate
 * their prefabs and give each a random yaw.
 */
using UnityEngine;
using System.Collections.Generic;

public class GroupsFactory
{
    public GroupsFactory() { }

    /// <summary>
    /// 获取需要的组（WayPointManager)
    /// </summary>
    public WayPointManager[] GetNeedGroups(MatchLevel _MatchLevel, eMatchPlayMode _PlayMode, GameResource _GMRes)
    {
        WayPointManager[] _NeedPointLines = null;
        List<GameObject> _NeedPointLineGo = new List<GameObject>();
        // OnlyCar and OnlyGun take the endless route sets; EarlyCar and EarlyGun take the
        // preferred mode's normal set if its controller exists, else the other mode's normal set.
        switch (_MatchLevel.PlayType)
        {
            case eMatchLevelPlayType.OnlyCar:
                _NeedPointLines = _GMRes.CarEndLessPoints;
                break;
            case eMatchLevelPlayType.OnlyGun:
                _NeedPointLines = _GMRes.GunEndLessPoints;
                break;
            case eMatchLevelPlayType.EarlyCar:
                if (GameManager.Instance.CarModeCtrl != null)
                {
                    _NeedPointLines = _GMRes.CarNormalPoints;
                }
                else
                {
                    _NeedPointLines = _GMRes.GunNormalPoints;
                }

                break;
            case eMatchLevelPlayType.EarlyGun:
                if (GameManager.Instance.GunModeCtrl != null)
                {
                    _NeedPointLines = _GMRes.GunNormalPoints;
                }
                else
                {
                    _NeedPointLines = _GMRes.CarNormalPoints;
                }
                break;
        }

        // Routes become their GameObjects so RemoveOtherPlayModes can filter them by
        // GroupPointsMng.
        for (int i = 0; i < _NeedPointLines.Length; i++)
        {
            _NeedPointLineGo.Add(_NeedPointLines[i].gameObject);
        }

        // Each listed mode keeps only routes tagged with that mode or untagged; any other play
        // mode value leaves the list unfiltered.
        switch (_PlayMode)
        {
            case eMatchPlayMode.Collect:
                RemoveOtherPlayModes(ref _NeedPointLineGo, eMatchPlayMode.Collect);
                break;
            case eMatchPlayMode.Hit:
                RemoveOtherPlayModes(ref _NeedPointLineGo, eMatchPlayMode.Hit);
                break;
            case eMatchPlayMode.Kill:
                RemoveOtherPlayModes(ref _NeedPointLineGo, eMatchPlayMode.Kill);
                break;
            case eMatchPlayMode.Live:
                RemoveOtherPlayModes(ref _NeedPointLineGo, eMatchPlayMode.Live);
                break;
            case eMatchPlayMode.Rescue:
                RemoveOtherPlayModes(ref _NeedPointLineGo, eMatchPlayMode.Rescue);
                break;
            case eMatchPlayMode.Speed:
                RemoveOtherPlayModes(ref _NeedPointLineGo, eMatchPlayMode.Speed);
                break;
        }

        // A new array is built, so GameResource's own arrays are left unchanged.
        WayPointManager[] _NeedWayPointManager = new WayPointManager[_NeedPointLineGo.Count];
        for (int i = 0; i < _NeedPointLineGo.Count; i++)
        {
            _NeedWayPointManager[i] = _NeedPointLineGo[i].GetComponent<WayPointManager>();
        }

        return _NeedWayPointManager;
    }

    /// <summary>
    /// Removes in place every object whose GroupPointsMng has a different PlayMode; objects without
    /// one stay. The list is copied first so the loop can remove from the original without altering
    /// the collection it enumerates, which would throw. Example: routes tagged Kill, Collect and
    /// untagged, filtered by Kill, leave the Kill and untagged ones.
    /// </summary>
    public static void RemoveOtherPlayModes(ref List<GameObject> _GoList, eMatchPlayMode _PlayMode)
    {
        List<GameObject> _NewGoList = new List<GameObject>();
        foreach (GameObject _Point in _GoList)
        {
            _NewGoList.Add(_Point);
        }
        foreach (GameObject _Point in _NewGoList)
        {
            GroupPointsMng _GroupPointsMang = _Point.GetComponent<GroupPointsMng>();
            if (_GroupPointsMang != null && _GroupPointsMang.PlayMode != _PlayMode)
            {
                _GoList.Remove(_GroupPointsMang.gameObject);
            }
        }
    }

    /// <summary>
    /// 深度复制，克隆一个数据
    /// </summary>
    public static object Clone(GameObject go)
    {
        // Returns Unity's instantiated copy typed as a plain object, so callers must cast it back.
        return Object.Instantiate(go);
    }

    /// <summary>
    /// 决定当前关卡所需要的Group数组。
    /// </summary>
    public void Decide(MatchLevel _MatchLevel, GameResource _GMRes, ref WayPointManager[] _NeedWayPointManager)
    {
        // Unlike GetNeedGroups, OnlyGun and OnlyCar take the normal sets here and no play-mode
        // filter runs. The GameResource array itself is assigned, not copied, and a play type
        // matching no branch leaves the caller's array as it was.
        if (_MatchLevel.PlayType == eMatchLevelPlayType.OnlyGun)
        {
            _NeedWayPointManager = _GMRes.GunNormalPoints;
        }
        else if (_MatchLevel.PlayType == eMatchLevelPlayType.OnlyCar)
        {
            _NeedWayPointManager = _GMRes.CarNormalPoints;
        }
        else if (_MatchLevel.PlayType == eMatchLevelPlayType.EarlyCar)
        {
            if (GameManager.Instance.CarModeCtrl != null)
            {
                _NeedWayPointManager = _GMRes.CarNormalPoints;
            }
            else
            {
                _NeedWayPointManager = _GMRes.GunNormalPoints;
            }
        }
        else if (_MatchLevel.PlayType == eMatchLevelPlayType.EarlyGun)
        {
            if (GameManager.Instance.GunModeCtrl != null)
            {
                _NeedWayPointManager = _GMRes.GunNormalPoints;
            }
            else
            {
                _NeedWayPointManager = _GMRes.CarNormalPoints;
            }
        }
    }

    /// <summary>
    /// 获取需求线的所有节点，生成游戏块.
    /// </summary>
    public void InstantiateGameobjectByWayPointManagerArray(WayPointManager[] _WayPointManagerArray, List<GameObject> _ListGo, eNPCMode _NPCMode, Transform _Parent)
    {
        //实例化
        foreach (WayPointManager _WP in _WayPointManagerArray)
        {
            // A route counts as authored once any point has IsNeed; the scan stops at the first
            // such point, and every point must carry a PointsContentMng since it is read without a
            // null check.
            bool _IsNeedSignLine = false;
            foreach (KeyValuePair<string, Transform> _Kvp in _WP.dicPointTransformByStr)
            {
                if (_Kvp.Value.GetComponent<PointsContentMng>().IsNeed)
                {
                    _IsNeedSignLine = true;
                    break;
                }
            }
            if (!_IsNeedSignLine)
            {
                // Random mode needs a GroupPointsMng on the route object.
                GroupPointsMng _GroupPointsMn = _WP.GetComponent<GroupPointsMng>();
                // Num attempts per route, each succeeding with chance set by Rate. Random.Range(0,
                // 100) gives 0..99, so Rate 100 always succeeds and Rate 50 on 50 of 100 rolls.
                for (int i = _GroupPointsMn.Num, j = 0; j < i; j++)
                {
                    int _Roll = Random.Range(0, 100);
                    if (_Roll < _GroupPointsMn.Rate)
                    {

                        // The index is drawn over the dictionary's count but applied to
                        // GetTransforms' list, so that list must hold at least as many points;
                        // several attempts may pick the same point.
                        int _DicCount = _WP.dicPointTransformByStr.Count;
                        int _RanNum = Random.Range(0, _DicCount);
                        Transform _TempTra = _WP.GetTransforms(_WP.gameObject)[_RanNum];
                        PointsContentMng _PointsContentMng = _TempTra.GetComponent<PointsContentMng>();
                        eEntityType[] _EntityTypeArray = _PointsContentMng.EntityTypeArray;
                        // One entry is drawn uniformly, so repeats raise the odds: {GameBox,
                        // GameBox, NPC} gives boxes two times in three.
                        eEntityType _EntityType = _EntityTypeArray[Random.Range(0, _EntityTypeArray.Length)];
                        switch (_EntityType)
                        {
                            case eEntityType.GameBox:
                                // InstantiateGameBox ignores this point's GameBoxType and can
                                // return null, and that null is added to the list too.
                                _ListGo.Add(InstantiateGameBox(_TempTra, _Parent));
                                break;
                            case eEntityType.NPC:
                                _ListGo.Add(InstantiateNPCRandage(_TempTra, _NPCMode, _Parent, _PointsContentMng.IsHaveOldNPC));
                                break;
                            // Any other entity type spawns nothing, though the attempt is still
                            // used up.
                            default:
                                break;
                        }
                    }
                    else
                    {
                    }
                }
            }
            else
            {
                // Authored mode: each IsNeed point spawns one entity, using the point's own
                // GameBoxType or NPCResName and Level.
                foreach (KeyValuePair<string, Transform> cell in _WP.dicPointTransformByStr)
                {
                    PointsContentMng _PointsContent = cell.Value.gameObject.GetComponent<PointsContentMng>();
                    if (_PointsContent.IsNeed)
                    {
                        eEntityType _EntityType = _PointsContent.EntityTypeArray[Random.Range(0, _PointsContent.EntityTypeArray.Length)];
                        switch (_EntityType)
                        {
                            case eEntityType.GameBox:
                                _ListGo.Add(InstantiateGameBoxByType(_PointsContent.GameBoxType, cell.Value, _Parent));
                                break;
                            case eEntityType.NPC:
                                _ListGo.Add(InstantiateNpc(cell.Value, _NPCMode, _Parent));
                                break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 按概率生成各种游戏块
    /// </summary>
    public GameObject InstantiateGameBox(Transform _Tra, Transform _Parent)
    {
        // Picks one dicGameBoxEntity entry uniformly by enumeration position; an NPCWeapon pick
        // returns null rather than redrawing, so with 10 entries of which 1 is NPCWeapon, one call
        // in 10 spawns nothing.
        int _RandomIndex = -1;
        // The counter is incremented before comparing and starts at -1, so it runs 0..Count-1
        // and each dictionary entry comes up 1 time in Count.
        _RandomIndex = Random.Range(0, GameSingleton.Instance.dicGameBoxEntity.Count);

        int _Index = -1;
        GameObject _GO = null;
        foreach (KeyValuePair<string, GameBoxEntity> _KeyVal in GameSingleton.Instance.dicGameBoxEntity)
        {
            ++_Index;
            if (_RandomIndex == _Index)
            {
                // The drawn entry only supplies the type; for Obstacle the concrete model still
                // comes from the point's ObstacleType.
                if (_KeyVal.Value.GameBoxType != eGameBoxType.NPCWeapon)
                {
                    _GO = InstantiateGameBoxByType(_KeyVal.Value.GameBoxType, _Tra, _Parent);
                }
            }
        }
        return _GO;
    }

    /// <summary>
    /// 生成每个模式唯一生成的游戏块。
    /// </summary>
    public GameObject InstantiateGameBoxByType(eGameBoxType _Type, Transform _Tra, Transform _Parent)
    {
        GameBoxEntity _Entity = null;
        // The point must carry a CarPointContentMng: its ObstacleType chooses the obstacle model
        // and its IsGod flag goes to speed props.
        CarPointContentMng _PointsContent = _Tra.GetComponent<CarPointContentMng>();
        eObstacleType _ObstacleType = _PointsContent.ObstacleType;
        // Each box type maps to a fixed dictionary key; for Obstacle the key follows the point's
        // ObstacleType.
        switch (_Type)
        {
            case eGameBoxType.AddSpeedProp:
                _Entity = GameSingleton.Instance.dicGameBoxEntity["GameBox_AddSpeedProp"];
                break;
            case eGameBoxType.Obstacle:
                switch (_ObstacleType)
                {
                    case eObstacleType.BlueCar:
                        _Entity = GameSingleton.Instance.dicGameBoxEntity["GameBox_BlueCarObstacle"];
                        break;
                    case eObstacleType.GreenCar:
                        _Entity = GameSingleton.Instance.dicGameBoxEntity["GameBox_GreenCarObstacle"];
                        break;
                    case eObstacleType.OrangeCar:
                        _Entity = GameSingleton.Instance.dicGameBoxEntity["GameBox_OrangeCarObstacle"];
                        break;
                    case eObstacleType.RedCar:
                        _Entity = GameSingleton.Instance.dicGameBoxEntity["GameBox_RedCarObstacle"];
                        break;
                    case eObstacleType.BlueOilDrum:
                        _Entity = GameSingleton.Instance.dicGameBoxEntity["GameBox_BlueOilDrumObstacle"];
                        break;
                    case eObstacleType.RedOilDrum:
                        _Entity = GameSingleton.Instance.dicGameBoxEntity["GameBox_RedOilDrumObstacle"];
                        break;
                    case eObstacleType.GreyOilDrum:
                        _Entity = GameSingleton.Instance.dicGameBoxEntity["GameBox_GreyOilDrumObstacle"];
                        break;
                    case eObstacleType.BoxBarricades:
                        _Entity = GameSingleton.Instance.dicGameBoxEntity["GameBox_BoxBarricadesObstacle"];
                        break;
                    case eObstacleType.CapsuleBarricades:
                        _Entity = GameSingleton.Instance.dicGameBoxEntity["GameBox_CapsuleBarricadesObstacle"];
                        break;
                    case eObstacleType.BigStone:
                        _Entity = GameSingleton.Instance.dicGameBoxEntity["GameBox_BigStoneObstacle"];
                        break;
                    case eObstacleType.MiddleStone:
                        _Entity = GameSingleton.Instance.dicGameBoxEntity["GameBox_MiddleStoneObstacle"];
                        break;
                    case eObstacleType.SmallStone:
                        _Entity = GameSingleton.Instance.dicGameBoxEntity["GameBox_SmallStoneObstacle"];
                        break;
                    case eObstacleType.None:
                        break;
                    default:
                        break;
                }
                break;
            case eGameBoxType.CollectGo:
                _Entity = GameSingleton.Instance.dicGameBoxEntity["GameBox_CollectGo"];
                break;
            case eGameBoxType.AddScore:
                _Entity = GameSingleton.Instance.dicGameBoxEntity["GameBox_AddScore"];
                break;
            case eGameBoxType.NPCWeapon:
                break;
        }
        GameObject _GO = null;
        // NPCWeapon, or an obstacle at a point whose type is None, has no box: nothing spawns.
        if (_Entity == null)
        {
            return _GO;
        }
        // The template is fetched again by its ResName, which must itself be a key, and copied
        // into a new GameBoxEntity so each box owns its entity while sharing the prefab reference.
        GameBoxEntity _TempEntity = GameSingleton.Instance.dicGameBoxEntity[_Entity.ResName];
        GameBoxEntity _NewEntity = new GameBoxEntity(_TempEntity.ResName, _TempEntity.Name, _TempEntity.RedValue, _TempEntity.Harm, _TempEntity.Score, _TempEntity.deSpeed);
        _NewEntity.GbPrefbsObject = _TempEntity.GbPrefbsObject;
        _GO = GameObject.Instantiate(_NewEntity.GbPrefbsObject) as GameObject;
        // The new entity is handed to the type's box component, which the prefab must have.
        switch (_Type)
        {
            case eGameBoxType.AddSpeedProp:
                GameBox_PropOnPlane _Go_PropOnPlane = _GO.GetComponent<GameBox_PropOnPlane>();
                _Go_PropOnPlane.IsGod = _PointsContent.IsGod;
                _Go_PropOnPlane.MyGameBoxEntity = _NewEntity;
                break;
            case eGameBoxType.Obstacle:
                GameBox_Obstacle _Go_GameBox_Obstacle = _GO.GetComponent<GameBox_Obstacle>();
                _Go_GameBox_Obstacle.MyGameBoxEntity = _NewEntity;
                break;
            case eGameBoxType.CollectGo:
                GameBox_CollectGo _Go_GameBox_CollectGo = _GO.GetComponent<GameBox_CollectGo>();
                _Go_GameBox_CollectGo.MyGameBoxEntity = _NewEntity;
                break;
            case eGameBoxType.AddScore:
                GameBox_AddScore _Go_GameBox_AddScore = _GO.GetComponent<GameBox_AddScore>();
                _Go_GameBox_AddScore.MyGameBoxEntity = _NewEntity;
                break;
        }
        // 确保所有游戏块的父物体都相同
        if (_Parent != null)
        {
            _GO.transform.parent = _Parent;
        }
        // Set in world space, so the parent's transform does not offset the point's position.
        _GO.transform.position = _Tra.position;
        RandomTraRotation(_GO);

        return _GO;
    }

    /// <summary>
    /// 生成随机NPC
    /// </summary>
    public GameObject InstantiateNPCRandage(Transform _Tra, eNPCMode _NPCMode, Transform _Parent, bool _IsHaveOldNPC)
    {
        // Candidates are all NPC templates except keys JMS_A_S02 and JMS_A_S01; at least one must
        // remain or the draw below indexes an empty array.
        List<NPCEntity> _NPCEntityList = new List<NPCEntity>();
        foreach (KeyValuePair<string, NPCEntity> cell in GameSingleton.Instance.dicNPCEntity)
        {
            if (cell.Key != "JMS_A_S02" && cell.Key != "JMS_A_S01")
            {
                _NPCEntityList.Add(cell.Value);
            }
        }
        NPCEntity[] _NPCEntityArray = _NPCEntityList.ToArray();
        NPCEntity _NPCEntity = null;
        _NPCEntity = _NPCEntityArray[Random.Range(0, _NPCEntityArray.Length)];
        // 如果不包含老年人，就重复10次
        if (!_IsHaveOldNPC)
        {
            // Without old NPCs, up to ten fresh draws replace the first, stopping at one whose
            // ResName is not JMS_A_03. If all ten hit it, it is used anyway; with one such
            // template in 5 candidates that chance is (1/5)^10.
            for (int i = 0; i < 10; i++)
            {
                _NPCEntity = _NPCEntityArray[Random.Range(0, _NPCEntityArray.Length)];
                if (_NPCEntity.ResName != "JMS_A_03")
                {
                    break;
                }
            }
        }
        // A fresh NPCEntity holds the template's values, so setting NPCMode changes only this NPC;
        // the prefab reference is shared.
        NPCEntity _NewNPCEntity = new NPCEntity(_NPCEntity.ResName, _NPCEntity.Name, _NPCEntity.Level, _NPCEntity.RenderColor,
                _NPCEntity.NPCType, _NPCEntity.RedValue, _NPCEntity.Harm, _NPCEntity.HarmDistance, _NPCEntity.Score, _NPCEntity.Speed, _NPCEntity.deSpeed, _NPCEntity.GmBoxEntity);
        _NewNPCEntity.NPCGMObject = _NPCEntity.NPCGMObject;
        _NewNPCEntity.NPCMode = _NPCMode;
        GameObject _GO = GameObject.Instantiate(_NewNPCEntity.NPCGMObject) as GameObject;
        NPCController _NPCCtr = _GO.GetComponent<NPCController>();
        _NPCCtr.MyNPCEntity = _NewNPCEntity;
        // 确保所有游戏块的父物体都相同
        if (_Parent != null)
        {
            _GO.transform.parent = _Parent;
        }
        _GO.transform.position = _Tra.position;
        RandomTraRotation(_GO);
        return _GO;
    }

    /// <summary>
    /// 生成NPC
    /// </summary>
    public GameObject InstantiateNpc(Transform _Tra, eNPCMode _Mode, Transform _Parent)
    {
        GameObject _GO = null;
        // Scans every template for the key equal to the point's NPCResName text; with no match the
        // result stays null and is returned unrotated.
        foreach (KeyValuePair<string, NPCEntity> cell in GameSingleton.Instance.dicNPCEntity)
        {
            PointsContentMng _PointsMng = _Tra.GetComponent<PointsContentMng>();
            if (_PointsMng != null && cell.Key == _PointsMng.NPCResName.ToString())
            {
                NPCEntity _TmpNPCEntity = cell.Value;
                NPCEntity _NewNPCEntity = new NPCEntity(_TmpNPCEntity.ResName, _TmpNPCEntity.Name, _TmpNPCEntity.Level, _TmpNPCEntity.RenderColor,
                        _TmpNPCEntity.NPCType, _TmpNPCEntity.RedValue, _TmpNPCEntity.Harm, _TmpNPCEntity.HarmDistance, _TmpNPCEntity.Score, _TmpNPCEntity.Speed, 
                        _TmpNPCEntity.deSpeed, _TmpNPCEntity.GmBoxEntity);
                _NewNPCEntity.NPCGMObject = _TmpNPCEntity.NPCGMObject;
                _NewNPCEntity.NPCMode = _Mode;
                _NewNPCEntity.Level = _PointsMng.Level;
                // Stats scale by 0.5 + 0.5 × Level, truncated: Level 1 keeps them, Level 3 doubles
                // them (RedValue 100 becomes 200), Level 0 halves them.
                _NewNPCEntity.RedValue = (int)(_NewNPCEntity.RedValue * (0.5f + _NewNPCEntity.Level * 0.5f));
                _NewNPCEntity.Score = (int)(_NewNPCEntity.Score * (0.5f + _NewNPCEntity.Level * 0.5f));
                _GO = GameObject.Instantiate(_NewNPCEntity.NPCGMObject) as GameObject;
                NPCController _NpcController = _GO.GetComponent<NPCController>();
                _NpcController.MyNPCEntity = _NewNPCEntity;
                _GO.transform.position = _Tra.position;
                // Unlike the other spawners this always reparents, so a null _Parent puts the NPC
                // at the scene root.
                _GO.transform.parent = _Parent;
            }
        }
        RandomTraRotation(_GO);
        return _GO;
    }

    /// <summary>
    /// 生成的游戏块和NPC的朝向随机。
    /// </summary>
    private void RandomTraRotation(GameObject _Go)
    {
        if (_Go != null)
        {
            // The int overload of Random.Range gives whole degrees 0 to 359, turned about the
            // object's own up axis.
            float _Rotation = Random.Range(0, 360);
            _Go.transform.Rotate(Vector3.up * _Rotation);
        }
    }
}
