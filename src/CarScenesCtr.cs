/*
 * Sets up the car-mode scene for a match level and spawns game boxes and NPCs at waypoints.
 * SetCarScenesInfo picks a play mode and decides whether the run is endless. Init then empties or
 * creates the "Parent" holder, chooses which obstacle groups stay active and which waypoint groups
 * to use. InstantiateMethod starts a coroutine that fills _theGameBoxAndNPCList. In endless runs,
 * ChangeMapDynamic and ChangeMapStatic switch to the Middle or Hight style once per tier through
 * DesignCarEndLessStyle; their other calls destroy and respawn NPCs and game boxes and reset the
 * placed obstacles one per frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CarScenesCtr : MonoBehaviour
{
    public MatchLevel _currentMatchLevel;

    private eMatchPlayMode _currentPlayMode = eMatchPlayMode.None;

    /// <summary>
    /// Refilled each time Init or DesignCarEndLessStyle runs.
    /// </summary>
    private CarModeGameBoxCtr[] _gameBoxCtrArray;

    private bool _isCarEndLess;

    private Transform _npcAndGameboxParent;

    /// <summary>
    /// Children of the active CarModeGameBoxCtr groups; these placed obstacles are reset in place,
    /// never respawned.
    /// </summary>
    private List<Transform> _theGameBoxObstacleList = new List<Transform>();

    /// <summary>
    /// Everything spawned by InstantiateAllNPC; ResetNPCInfo destroys these and refills this same
    /// list object.
    /// </summary>
    private List<GameObject> _theGameBoxAndNPCList = new List<GameObject>();

    /// <summary>
    /// Waypoint groups that InstantiateAllNPC spawns from, chosen by play mode in Init or by style
    /// in DesignCarEndLessStyle.
    /// </summary>
    private List<WayPointManager> _currentGroupPointManagerList = new List<WayPointManager>();

    /// <summary>
    /// These four flags make each tier switch happen once per path: the dynamic and static entry
    /// points each keep their own Middle and Hight flag, and nothing in this class clears them.
    /// </summary>
    private bool _isEnterMiddleDynamic;

    private bool _isEnterHightDynamic;

    private bool _isEnterMiddleStatic;

    private bool _isEnterHightStatic;

    private void Init()
    {
        _npcAndGameboxParent = transform.FindChild("Parent");
        if (_npcAndGameboxParent == null)
        {
            _npcAndGameboxParent = new GameObject("Parent").transform;
        }
        else
        {
            // Destroy is deferred to the end of the frame, so childCount and the child indices
            // stay valid while this loop walks them.
            for (int i = 0, iMax = _npcAndGameboxParent.childCount; i < iMax; i++)
            {
                UnityEngine.Object.DestroyObject(_npcAndGameboxParent.GetChild(i).gameObject);
            }
        }
        // A newly created holder starts at the scene root; parenting it here and then zeroing its
        // world position puts it at the origin under this object.
        _npcAndGameboxParent.parent = transform;
        _npcAndGameboxParent.position = Vector3.zero;

        if (_isCarEndLess)
        {
            DesignCarEndLessStyle(eStyle.Low);
        }
        else
        {
            // Only groups matching the current play mode and not marked endless contribute
            // obstacles; the children of every other group are deactivated.
            _gameBoxCtrArray = transform.GetComponentsInChildren<CarModeGameBoxCtr>();
            for (int i = 0, iMax = _gameBoxCtrArray.Length; i < iMax; i++)
            {
                if (_gameBoxCtrArray[i].PlayMode == _currentPlayMode && !_gameBoxCtrArray[i].IsEndLess)
                {
                    for (int j = 0, jMax = _gameBoxCtrArray[i].transform.childCount; j < jMax; j++)
                    {
                        _theGameBoxObstacleList.Add(_gameBoxCtrArray[i].transform.GetChild(j));
                    }
                }
                else
                {
                    for (int j = 0, jMax = _gameBoxCtrArray[i].transform.childCount; j < jMax; j++)
                    {
                        _gameBoxCtrArray[i].transform.GetChild(j).gameObject.SetActive(false);
                    }
                }
            }

            // A child named CarNormalPoints must exist, and each WayPointManager under it must
            // carry a CarGroupPointsMng, since both are dereferenced without a null check.
            WayPointManager[] _pointMngArray = transform.FindChild("CarNormalPoints").GetComponentsInChildren<WayPointManager>();
            for (int i = 0, iMax = _pointMngArray.Length; i < iMax; i++)
            {
                GroupPointsMng _groupMng = _pointMngArray[i].transform.GetComponent<CarGroupPointsMng>();
                if (_groupMng.PlayMode == _currentPlayMode)
                {
                    _currentGroupPointManagerList.Add(_pointMngArray[i]);
                }
            }
        }

        // On a first call the NPC list is still empty here, because spawning only begins after
        // Init, in InstantiateMethod.
        GameManager.Instance.CarModeCtrl.AddGameBoxOrNPCInList(_theGameBoxAndNPCList);
        GameManager.Instance.CarModeCtrl.AddGameBoxOrNPCInList(_theGameBoxObstacleList);
    }

    public void SetCarScenesInfo(MatchLevel _MatchLevel)
    {
        _currentMatchLevel = _MatchLevel;
        // EarlyCar and OnlyCar use EarlyPlayMode, EarlyGun uses LatePlayMode, and only OnlyCar
        // turns on the endless layout. OnlyGun changes neither field, so a fresh component keeps
        // None and false.
        switch (_currentMatchLevel.PlayType)
        {
            case eMatchLevelPlayType.EarlyCar:
                _currentPlayMode = _currentMatchLevel.EarlyPlayMode;
                _isCarEndLess = false;
                break;
            case eMatchLevelPlayType.EarlyGun:
                _currentPlayMode = _currentMatchLevel.LatePlayMode;
                _isCarEndLess = false;
                break;
            case eMatchLevelPlayType.OnlyCar:
                _currentPlayMode = _currentMatchLevel.EarlyPlayMode;
                _isCarEndLess = true;
                break;
            case eMatchLevelPlayType.OnlyGun:
                break;
        }
        // Init must run first: it builds the holder and the waypoint group list that the spawn
        // coroutine reads.
        Init();
        InstantiateMethod();
    }

    public void InsGameOverTextMode()
    {
        CarCurrentData _currentData = GameManager.Instance.CarModeCtrl.CarCurrentData;

        // The title prefab is placed 2 units above the stored game-over position, using the stored
        // rotation.
        GameObject _go = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("PassGameTitle/PassGameTitle")) as GameObject;
        _go.transform.position = _currentData.MP_GameOverPos + Vector3.up * 2;
        _go.transform.rotation = _currentData.Mp_GameOverRotation;
    }

    public void ChangeMapDynamic()
    {
        // The Middle branch needs Middle set and Hight clear, the Hight branch the reverse, and
        // each runs once. Switching style only changes which groups and waypoints are active;
        // nothing is destroyed or spawned on that call. Every later call, and every call in a
        // non-endless run, falls to the else branch.
        if (_isCarEndLess && GameManager.Instance.IsEnterMiddle && !GameManager.Instance.IsEnterHight && !_isEnterMiddleDynamic)
        {
            _isEnterMiddleDynamic = true;
            DesignCarEndLessStyle(eStyle.Middle);
        }
        else if (_isCarEndLess && !GameManager.Instance.IsEnterMiddle && GameManager.Instance.IsEnterHight && !_isEnterHightDynamic)
        {
            _isEnterHightDynamic = true;
            DesignCarEndLessStyle(eStyle.Hight);
        }
        else
        {
            ResetNPCInfo();
            ResetGameBoxObstacleInfoMethod();
        }
    }

    public void ChangeMapStatic()
    {
        // Same rule as ChangeMapDynamic but with its own pair of flags, so a tier switch through
        // one path does not block the switch through the other.
        if (_isCarEndLess && GameManager.Instance.IsEnterMiddle && !GameManager.Instance.IsEnterHight && !_isEnterMiddleStatic)
        {
            _isEnterMiddleStatic = true;
            DesignCarEndLessStyle(eStyle.Middle);
        }
        else if (_isCarEndLess && !GameManager.Instance.IsEnterMiddle && GameManager.Instance.IsEnterHight && !_isEnterHightStatic)
        {
            _isEnterHightStatic = true;
            DesignCarEndLessStyle(eStyle.Hight);
        }
        else
        {
            ResetNPCInfo();
            ResetGameBoxObstacleInfoMethod();
        }
    }

    private void ResetGameBoxObstacleInfoMethod()
    {
        StartCoroutine(ResetGameBoxObstacleInfo());
    }

    private IEnumerator ResetGameBoxObstacleInfo()
    {
        // The count is read once, and the list is walked from last to first with one end-of-frame
        // wait before each entry, so 30 obstacles take 30 frames. Entries without GameBox_Obstacle
        // are passed over.
        int lenth = _theGameBoxObstacleList.Count;
        for (int i = lenth - 1; i >= 0; i--)
        {
            yield return new WaitForEndOfFrame();
            GameBox_Obstacle obstacle = _theGameBoxObstacleList[i].GetComponent<GameBox_Obstacle>();
            if (obstacle != null) { obstacle.ResertInfo(); }
        }
    }

    private void ResetNPCInfo()
    {
        // Destroys last round's spawns before InstantiateMethod starts a new round into the same
        // list.
        for (int k = 0, kMax = _theGameBoxAndNPCList.Count; k < kMax; k++)
        {
            UnityEngine.Object.DestroyObject(_theGameBoxAndNPCList[k]);
        }
        // Emptied in place, so the list holds only the new spawns.
        _theGameBoxAndNPCList.Clear();
        InstantiateMethod();
    }

    private void InstantiateMethod()
    {
        // Started by method name with the list as its single argument, so the coroutine fills this
        // same list over the following frames.
        StartCoroutine("InstantiateAllNPC", _theGameBoxAndNPCList);
    }

    private IEnumerator InstantiateAllNPC(List<GameObject> _AllGoList)
    {
        // Because of this wait, objects destroyed in the same frame by ResetNPCInfo are already
        // gone when spawning begins.
        yield return new WaitForSeconds(0.1f);

        int lenth1 = _currentGroupPointManagerList.Count;
        for (int i = 0; i < lenth1; i++)
        {
            WayPointManager pointGroup = _currentGroupPointManagerList[i];

            // A group with at least one point marked IsNeed spawns at each marked point; a group
            // with none makes Num random rolls instead.
            bool IsNeed = false;
            foreach (KeyValuePair<string, Transform> PointContent in pointGroup.dicPointTransformByStr)
            {
                if (PointContent.Value.GetComponent<PointsContentMng>().IsNeed)
                {
                    IsNeed = true;
                    break;
                }
            }

            if (!IsNeed)
            {
                GroupPointsMng GroupMng = pointGroup.GetComponent<GroupPointsMng>();
                // Each of the Num rolls, one per frame, spawns at a random point with a Rate
                // percent chance. Num 10 with Rate 30 gives about 3 spawns, and a point may be
                // picked more than once.
                int lenth = GroupMng.Num;
                for (int j = 0; j < lenth; j++)
                {
                    yield return 0;
                    int roll = UnityEngine.Random.Range(0, 100);
                    // Range(0,100) gives 0..99, and anything at or above Rate fails. Rate 50 lets
                    // 0..49 pass, a 50% chance.
                    if (roll < GroupMng.Rate)
                    {
                        int PointCount = pointGroup.dicPointTransformByStr.Count;
                        int realPoint = UnityEngine.Random.Range(0, PointCount);
                        // realPoint ranges over the dictionary's count but indexes the
                        // GetTransforms array, so that array must be at least as long.
                        Transform Tra = pointGroup.GetTransforms(pointGroup.gameObject)[realPoint];

                        PointsContentMng PointContent = Tra.GetComponent<PointsContentMng>();
                        eEntityType[] typeArray = PointContent.EntityTypeArray;
                        // The entity type is drawn uniformly from the point's EntityTypeArray,
                        // which must not be empty.
                        eEntityType type = typeArray[UnityEngine.Random.Range(0, typeArray.Length)];
                        switch (type)
                        {
                            case eEntityType.GameBox:
                                _AllGoList.Add(InstantiateGameBox(Tra, _npcAndGameboxParent));
                                break;
                            case eEntityType.NPC:
                                _AllGoList.Add(InstantiateNPCRandage(Tra, eNPCMode.CarModeNPC, _npcAndGameboxParent, PointContent.IsHaveOldNPC));
                                break;
                        }
                    }
                }
            }
            else
            {
                foreach (KeyValuePair<string, Transform> PointContent in pointGroup.dicPointTransformByStr)
                {
                    PointsContentMng pointMng = PointContent.Value.gameObject.GetComponent<PointsContentMng>();
                    if (pointMng.IsNeed)
                    {
                        // Marked points always spawn and only the entity type is random; game
                        // boxes take the type set on the point, and NPCs take the point's named
                        // NPC and level.
                        eEntityType EntityType = pointMng.EntityTypeArray[UnityEngine.Random.Range(0, pointMng.EntityTypeArray.Length)];
                        switch (EntityType)
                        {
                            case eEntityType.GameBox:
                                _AllGoList.Add(InstantiateGameBoxByType(pointMng.GameBoxType, PointContent.Value, _npcAndGameboxParent));
                                break;
                            case eEntityType.NPC:
                                _AllGoList.Add(InstantiateNpc(PointContent.Value, eNPCMode.CarModeNPC, _npcAndGameboxParent));
                                break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Synchronous form of InstantiateAllNPC: the same two spawn rules, but with the caller's list,
    /// NPC mode and parent and no waits between rolls, so every spawn exists when it returns.
    /// </summary>
    public void InstantiateGameobjectByWayPointManagerArray(WayPointManager[] _WayPointManagerArray, List<GameObject> _ListGo, eNPCMode _NPCMode, Transform _Parent)
    {
        foreach (WayPointManager pointGroup in _WayPointManagerArray)
        {
            bool IsNeed = false;
            foreach (KeyValuePair<string, Transform> PointContent in pointGroup.dicPointTransformByStr)
            {
                if (PointContent.Value.GetComponent<PointsContentMng>().IsNeed)
                {
                    IsNeed = true;
                    break;
                }
            }

            if (!IsNeed)
            {
                GroupPointsMng GroupMng = pointGroup.GetComponent<GroupPointsMng>();
                int lenth = GroupMng.Num;
                for (int i = 0; i < lenth; i++)
                {
                    int roll = UnityEngine.Random.Range(0, 100);
                    if (roll < GroupMng.Rate)
                    {
                        int PointCount = pointGroup.dicPointTransformByStr.Count;
                        int realPoint = UnityEngine.Random.Range(0, PointCount);
                        Transform Tra = pointGroup.GetTransforms(pointGroup.gameObject)[realPoint];

                        PointsContentMng PointContent = Tra.GetComponent<PointsContentMng>();
                        eEntityType[] typeArray = PointContent.EntityTypeArray;
                        eEntityType type = typeArray[UnityEngine.Random.Range(0, typeArray.Length)];
                        switch (type)
                        {
                            case eEntityType.GameBox:
                                _ListGo.Add(InstantiateGameBox(Tra, _Parent));
                                break;
                            case eEntityType.NPC:
                                _ListGo.Add(InstantiateNPCRandage(Tra, _NPCMode, _Parent, PointContent.IsHaveOldNPC));
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            else
            {
                foreach (KeyValuePair<string, Transform> PointContent in pointGroup.dicPointTransformByStr)
                {
                    PointsContentMng pointMng = PointContent.Value.gameObject.GetComponent<PointsContentMng>();
                    if (pointMng.IsNeed)
                    {
                        eEntityType EntityType = pointMng.EntityTypeArray[UnityEngine.Random.Range(0, pointMng.EntityTypeArray.Length)];
                        switch (EntityType)
                        {
                            case eEntityType.GameBox:
                                _ListGo.Add(InstantiateGameBoxByType(pointMng.GameBoxType, PointContent.Value, _Parent));
                                break;
                            case eEntityType.NPC:
                                _ListGo.Add(InstantiateNpc(PointContent.Value, _NPCMode, _Parent));
                                break;
                        }
                    }
                }
            }
        }
    }

    public GameObject InstantiateGameBox(Transform _Tra, Transform _Parent)
    {
        int index = -1;
        // Range(0,Count) gives 0..Count-1, and i counts up from 0, so each entry can be picked.
        index = UnityEngine.Random.Range(0, GameSingleton.Instance.dicGameBoxEntity.Count);
        int i = -1;
        GameObject _go = null;
        // The loop visits every entry even after the match, but only one position equals index, so
        // at most one box spawns; an empty dictionary leaves _go null.
        foreach (KeyValuePair<string, GameBoxEntity> GameBox in GameSingleton.Instance.dicGameBoxEntity)
        {
            i++;

            // When the pick lands on an NPCWeapon entry, null is returned and that null is added
            // to the caller's list.
            if (index == i && GameBox.Value.GameBoxType != eGameBoxType.NPCWeapon)
            {
                _go = InstantiateGameBoxByType(GameBox.Value.GameBoxType, _Tra, _Parent);
            }
        }
        return _go;
    }

    public GameObject InstantiateGameBoxByType(eGameBoxType _Type, Transform _Tra, Transform _Parent)
    {
        GameBoxEntity _Entity = null;

        // The point must carry a CarPointContentMng. Its ObstacleType, not _Type, chooses the
        // obstacle entry, and its IsGod flag is copied onto speed props.
        CarPointContentMng _CarPointContentMng = _Tra.GetComponent<CarPointContentMng>();
        eObstacleType obsType = _CarPointContentMng.ObstacleType;

        switch (_Type)
        {
            case eGameBoxType.AddSpeedProp:
                // Keys are read with the indexer, so a missing key throws KeyNotFoundException
                // rather than giving null.
                _Entity = GameSingleton.Instance.dicGameBoxEntity["GameBox_AddSpeedProp"]; 
                break;
            case eGameBoxType.Obstacle:
                switch (obsType)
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

        GameObject _retGo = null;
        // For NPCWeapon, or an obstacle of type None, _Entity stays null and nothing spawns.
        if (_Entity == null)
        {
            return _retGo;
        }
        // The chosen entry is looked up again by its ResName and copied into a new GameBoxEntity,
        // so each spawned box gets its own entity object while the prefab reference is shared.
        GameBoxEntity _TempEntity = GameSingleton.Instance.dicGameBoxEntity[_Entity.ResName];
        GameBoxEntity _GBEntity = new GameBoxEntity(_TempEntity.ResName, _TempEntity.Name, _TempEntity.RedValue, _TempEntity.Harm, _TempEntity.Score, _TempEntity.deSpeed);
        _GBEntity.GbPrefbsObject = _TempEntity.GbPrefbsObject;
        _GBEntity.GameBoxType = _TempEntity.GameBoxType;
        _GBEntity.ObstacleType = _TempEntity.ObstacleType;

        _retGo = UnityEngine.Object.Instantiate(_GBEntity.GbPrefbsObject) as GameObject;

        // Each type needs its matching component on the prefab, which receives the copied entity.
        switch (_Type)
        {
            case eGameBoxType.AddSpeedProp:
                GameBox_PropOnPlane _prop = _retGo.GetComponent<GameBox_PropOnPlane>();
                _prop.IsGod = _CarPointContentMng.IsGod;
                _prop.MyGameBoxEntity = _GBEntity;
                break;
            case eGameBoxType.Obstacle:
                GameBox_Obstacle _obstacle = _retGo.GetComponent<GameBox_Obstacle>();
                _obstacle.MyGameBoxEntity = _GBEntity;
                break;
            case eGameBoxType.CollectGo:
                GameBox_CollectGo _collectGo = _retGo.GetComponent<GameBox_CollectGo>();
                _collectGo.MyGameBoxEntity = _GBEntity;
                break;
            case eGameBoxType.AddScore:
                GameBox_AddScore _addScore = _retGo.GetComponent<GameBox_AddScore>();
                _addScore.MyGameBoxEntity = _GBEntity;
                break;
        }


        if (_Parent != null)
        {
            _retGo.transform.parent = _Parent;
        }

        // Position is set after parenting, so it is a world position; RandomTraRotation then turns
        // the object about the Y axis.
        _retGo.transform.position = _Tra.position;

        RandomTraRotation(_retGo);

        return _retGo;
    }

    public GameObject InstantiateNPCRandage(Transform _Tra, eNPCMode _NPCMode, Transform _Parent, bool _IsHaveOldNPC)
    {
        // Two NPC keys are excluded from random picks.
        List<NPCEntity> _NpcEntityList = new List<NPCEntity>();
        foreach (KeyValuePair<string, NPCEntity> NPC in GameSingleton.Instance.dicNPCEntity)
        {
            if (NPC.Key != "JMS_A_S02" && NPC.Key != "JMS_A_S01")
            {
                _NpcEntityList.Add(NPC.Value);
            }
        }
        NPCEntity[] _NPCEntityArray = _NpcEntityList.ToArray();
        NPCEntity _Entity = null;
        _Entity = _NPCEntityArray[UnityEngine.Random.Range(0, _NPCEntityArray.Length)];
        
        // Without IsHaveOldNPC, up to 10 draws try to avoid the entry whose ResName is JMS_A_03;
        // if all 10 land on it, the last draw is kept.
        if (!_IsHaveOldNPC)
        {
            for (int i = 0; i < 10; i++)
            {
                _Entity = _NPCEntityArray[UnityEngine.Random.Range(0, _NPCEntityArray.Length)];
                if (_Entity.ResName != "JMS_A_03")
                {
                    break;
                }
            }
        }
        // A fresh NPCEntity per spawn, copied field by field, so setting NPCMode changes only this
        // copy and not the dictionary entry.
        NPCEntity NPCEntity = new NPCEntity(_Entity.ResName, _Entity.Name, _Entity.Level, _Entity.RenderColor, _Entity.NPCType, _Entity.RedValue, _Entity.Harm, _Entity.HarmDistance, _Entity.Score, _Entity.Speed, _Entity.deSpeed, _Entity.GmBoxEntity);
        NPCEntity.NPCGMObject = _Entity.NPCGMObject;
        NPCEntity.NPCMode = _NPCMode;

        GameObject _RetGo = UnityEngine.Object.Instantiate(NPCEntity.NPCGMObject) as GameObject;
        NPCController NPCCtr = _RetGo.GetComponent<NPCController>();
        NPCCtr.MyNPCEntity = NPCEntity;

        if (_Parent != null)
        {
            _RetGo.transform.parent = _Parent;
        }
        _RetGo.transform.position = _Tra.position;

        RandomTraRotation(_RetGo);

        return _RetGo;
    }

    public GameObject InstantiateNpc(Transform _Tra, eNPCMode _Mode, Transform _Parent)
    {
        GameObject _retGo = null;
        // At most one dictionary key can equal the point's NPCResName, so at most one NPC spawns;
        // with no match, or no PointsContentMng on the point, null is returned.
        foreach (KeyValuePair<string, NPCEntity> NPC in GameSingleton.Instance.dicNPCEntity)
        {
            PointsContentMng _pointContent = _Tra.GetComponent<PointsContentMng>();
            if (_pointContent != null && NPC.Key == _pointContent.NPCResName.ToString())
            {
                NPCEntity _Entity = NPC.Value;

                NPCEntity _NPCEntity = new NPCEntity(_Entity.ResName, _Entity.Name, _Entity.Level, _Entity.RenderColor, _Entity.NPCType, _Entity.RedValue, _Entity.Harm, _Entity.HarmDistance, _Entity.Score, _Entity.Speed, _Entity.deSpeed, _Entity.GmBoxEntity);
                _NPCEntity.NPCGMObject = _Entity.NPCGMObject;
                _NPCEntity.NPCMode = _Mode;


                _NPCEntity.Level = _pointContent.Level;

                // Stats scale by 0.5 + Level × 0.5: Level 1 keeps them and Level 3 doubles them.
                // RedValue 75 at Level 0 gives 37.5, truncated to 37.
                _NPCEntity.RedValue = (int)(_NPCEntity.RedValue * (0.5f + _NPCEntity.Level * 0.5f));
                _NPCEntity.Score = (int)(_NPCEntity.Score * (0.5f + _NPCEntity.Level * 0.5f));

                _retGo = UnityEngine.Object.Instantiate(_NPCEntity.NPCGMObject) as GameObject;
                NPCController _NPCCtr = _retGo.GetComponent<NPCController>();


                _NPCCtr.MyNPCEntity = _NPCEntity;
                _retGo.transform.position = _Tra.position;
                // Here the position is set before parenting; assigning Transform.parent keeps the
                // world position, so the result matches the other spawners.
                _retGo.transform.parent = _Parent;
            }
        }

        RandomTraRotation(_retGo);

        return _retGo;
    }


    /// <summary>随机场景物体的朝向</summary>
    private void RandomTraRotation(GameObject _Go)
    {
        if (_Go != null)
        {
            // Integer arguments select the int overload, so the angle is a whole number from 0 to
            // 359 degrees.
            float _RandomValue = UnityEngine.Random.Range(0, 360);
            _Go.transform.Rotate(Vector3.up * _RandomValue);
        }
    }

    /// <summary>
    /// Switches the endless layout to one style. Matching endless groups have their children
    /// activated and collected as obstacles, every other group's children are hidden, and only
    /// CarEndLessPoints waypoint groups of that style are kept. Both lists are cleared first so the
    /// previous style's entries drop out; nothing is spawned here.
    /// </summary>
    public void DesignCarEndLessStyle(eStyle _Style)
    {
        _theGameBoxObstacleList.Clear();
        _currentGroupPointManagerList.Clear();

        _gameBoxCtrArray = transform.GetComponentsInChildren<CarModeGameBoxCtr>();
        for (int i = 0, iMax = _gameBoxCtrArray.Length; i < iMax; i++)
        {
            if (_gameBoxCtrArray[i].Style == _Style && _gameBoxCtrArray[i].IsEndLess)
            {
                for (int j = 0, jMax = _gameBoxCtrArray[i].transform.childCount; j < jMax; j++)
                {
                    _gameBoxCtrArray[i].transform.GetChild(j).gameObject.SetActive(true);
                    _theGameBoxObstacleList.Add(_gameBoxCtrArray[i].transform.GetChild(j));
                }
            }
            else
            {
                for (int j = 0, jMax = _gameBoxCtrArray[i].transform.childCount; j < jMax; j++)
                {
                    _gameBoxCtrArray[i].transform.GetChild(j).gameObject.SetActive(false);
                }
            }
        }

        // A child named CarEndLessPoints must exist, and each WayPointManager under it must carry
        // a CarGroupPointsMng.
        WayPointManager[] _pointMngArray = transform.FindChild("CarEndLessPoints").GetComponentsInChildren<WayPointManager>();
        for (int i = 0, iMax = _pointMngArray.Length; i < iMax; i++)
        {
            GroupPointsMng _groupMng = _pointMngArray[i].transform.GetComponent<CarGroupPointsMng>();
            if (_groupMng.Style == _Style)
            {
                _currentGroupPointManagerList.Add(_pointMngArray[i]);
            }
        }
    }
}
