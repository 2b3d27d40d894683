/*
 * Builds the per-match layout of a car-mode scene from named map points and the selected match,
 * and decides which game-box groups and monster paths a run uses. The constructor reads the
 * points, derives the finish position and picks PlayMode. GetPropPoint must run only after the car
 * object exists, because it searches that car's children. ShowNeedGameBoxMethod checks each tagged
 * group against the PlayMode chosen here and fills GameBoxList. The PlayType-to-mode mapping is
 * written twice, in the constructor and in UpdateWayPointManagerArray, and the two must agree.
 */
using UnityEngine;
using System.Collections.Generic;
//车模式数据
public class CarCurrentData
{
    public Transform MP_Begin;//一个区域的开始点
    public Transform MP_CarStart;
    public Transform MP_Change;
    public Transform MP_GameOver;//结束点  主角在上面
    public Transform MP_End;//这个是不记录距离的
    public Transform Mp_One;//失败位置
    public Transform Mp_Two;//完成 成功位置

    /// <summary>
    /// Track length along z from MP_Begin to MP_End; it is set only for dynamic scenes and stays 0
    /// for static ones.
    /// </summary>
    public float MP_Length;
    /// <summary>
    /// Where the hero ends up at the finish; in dynamic scenes it is pushed forward by one whole
    /// track length for each extra round.
    /// </summary>
    public Vector3 MP_GameOverPos; // 主角
    public Quaternion Mp_GameOverRotation;
    public Transform MissilePointTra1;
    public Transform MissilePointTra2;
    public Transform MachineGunPointTra1;
    public Transform MachineGunPointTra2;

    public SceneLoadType SceneLoadType = SceneLoadType.eDynamic;
    public eMatchPlayMode PlayMode = eMatchPlayMode.Speed; //地图的模式
    /// <summary>
    /// Filled by ShowNeedGameBoxMethod with every Transform of each enabled group, the group roots
    /// included; it is only appended to here, never cleared.
    /// </summary>
    public List<Transform> GameBoxList = new List<Transform>();//region in

    public GroupsFactory GroupsFactory;
    public WayPointManager[] WayPointManagerArray;
    public Transform GoParent;//gameBoxGroups 挂点

    private GameObject[] _gameBoxGroups;

    /// <summary>
    /// 车辆数据初始化
    /// </summary>
    /// <param name="_MatchLevel"></param>
    /// <param name="_GMRes"></param>
    public CarCurrentData(MatchLevel _MatchLevel, GameResource _GMRes)
    {
        // The factory must exist before UpdateWayPointManagerArray runs, because that method calls
        // GetNeedGroups on it.
        GroupsFactory = new GroupsFactory();
        UpdateWayPointManagerArray(_MatchLevel, _GMRes);

        MatchLevel _Match = GameManager.Instance.SelectedMatch;
        // The load type comes from GameManager's selected match, not from the _MatchLevel
        // argument.
        SceneLoadType = _Match.GetScenesInfoByScenesName(_Match.SceneName);
        //当前场景是动态的还是静态的
        if (SceneLoadType == SceneLoadType.eDynamic)
        {
            MP_Begin = GameManager.Instance.GMRes.MapPointMng.dicPointTransformByStr["MP_Begin"];
            MP_CarStart = GameManager.Instance.GMRes.MapPointMng.dicPointTransformByStr["MP_CarStart"];
            MP_Change = GameManager.Instance.GMRes.MapPointMng.dicPointTransformByStr["MP_Change"];
            MP_GameOver = GameManager.Instance.GMRes.MapPointMng.dicPointTransformByStr["MP_GameOver"];
            MP_End = GameManager.Instance.GMRes.MapPointMng.dicPointTransformByStr["MP_End"];

            MP_Length = (MP_End.position.z - MP_Begin.position.z);
            // Example: Begin at z 0, End at z 200, GameOver at z 180 and RoundCount 3 give
            // MP_Length 200 and a finish z of 2 * 200 + 180 = 580, which places the finish in the
            // last repeated segment.
            MP_GameOverPos = new Vector3(MP_GameOver.position.x, MP_GameOver.position.y, ((GameManager.Instance.SelectedMatch.RoundCount - 1) * MP_Length) + MP_GameOver.position.z);
            Mp_GameOverRotation = MP_GameOver.rotation;
        }
        else
        {
            MP_CarStart = GameManager.Instance.GMRes.MapPointMng.dicPointTransformByStr["MP_CarStart"];
            MP_GameOver = GameManager.Instance.GMRes.MapPointMng.dicPointTransformByStr["MP_GameOver"];
            MP_GameOverPos = MP_GameOver.position;
            Mp_GameOverRotation = MP_GameOver.rotation;
            // Static scenes spawn the finish title marker only for single-round matches, five
            // units above the finish point and turned the same way.
            if (_MatchLevel.RoundCount == 1)
            {
                GameObject passGo = GameObject.Instantiate(Resources.Load<GameObject>("PassGameTitle/PassGameTitle")) as GameObject;
                passGo.transform.position = MP_GameOver.position + (Vector3.up * 5);
                passGo.transform.rotation = MP_GameOver.rotation;
            }
        }
        // The fail and success points are read for both scene types.
        Mp_One = GameManager.Instance.GMRes.MapPointMng.dicPointTransformByStr["MP_One"];
        Mp_Two = GameManager.Instance.GMRes.MapPointMng.dicPointTransformByStr["MP_Two"];

        // OnlyGun and any unlisted type keep the field default, Speed; EarlyGun is the only case
        // that uses LatePlayMode.
        switch (_MatchLevel.PlayType)
        {
            case eMatchLevelPlayType.EarlyCar:
                PlayMode = _MatchLevel.EarlyPlayMode;
                break;
            case eMatchLevelPlayType.EarlyGun:
                PlayMode = _MatchLevel.LatePlayMode;
                break;
            case eMatchLevelPlayType.OnlyCar:
                PlayMode = _MatchLevel.EarlyPlayMode;
                break;
            case eMatchLevelPlayType.OnlyGun:
                break;
            default:
                break;
        }

        // Each construction creates a new empty root object named goParent.
        GoParent = new GameObject().transform;
        GoParent.gameObject.name = "goParent";
    }

    /// <summary>
    /// 获得车模型控制器
    /// </summary>
    public CarController CarController
    {
        // The controller is fetched anew on every access through GameManager's car-mode
        // controller, so this only works after that controller's CarGMObjet has been instantiated.
        get { return GameManager.Instance.CarModeCtrl.CarGMObjet.GetComponent<CarController>(); }
    }

    /// <summary>
    /// 获取 需要的道具挂点
    /// </summary>
    public void GetPropPoint()
    {
        // Point paths are relative to a child named after the current car's resource name, for
        // example "<ResName>/MissilePoint1".
        string _name = HeroEntity.Instance.CurrentCar.ResName;

        MissilePointTra1 = GameManager.Instance.CarModeCtrl.CarGMObjet.transform.FindChild(_name + "/MissilePoint1");
        MissilePointTra2 = GameManager.Instance.CarModeCtrl.CarGMObjet.transform.FindChild(_name + "/MissilePoint2");
        MachineGunPointTra1 = GameManager.Instance.CarModeCtrl.CarGMObjet.transform.FindChild(_name + "/MachineGunPoint1");
        MachineGunPointTra2 = GameManager.Instance.CarModeCtrl.CarGMObjet.transform.FindChild(_name + "/MachineGunPoint2");

        // Both machine-gun points start hidden; the second point is optional and is skipped when
        // the car model has none.
        MachineGunPointTra1.gameObject.SetActive(false);

        if (MachineGunPointTra2 != null)
        {
            MachineGunPointTra2.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 显示 需要的 游戏箱
    /// </summary>
    public void ShowNeedGameBoxMethod()
    {
        // FindGameObjectsWithTag returns only active objects, so groups disabled by an earlier
        // call are not found again.
        _gameBoxGroups = GameObject.FindGameObjectsWithTag("GameBoxGroups");
        MapDynamic _MapDy = GameManager.Instance.CarModeCtrl.MapDyn;

        for (int i = 0; i < _gameBoxGroups.Length; i++)
        {
            CarModeGameBoxCtr _CarModeGameBoxCtr = _gameBoxGroups[i].GetComponent<CarModeGameBoxCtr>();

            // OnlyCar matches use only endless groups, whatever their PlayMode; every other match
            // type uses the non-endless groups whose PlayMode equals the one chosen in the
            // constructor.
            if (GameManager.Instance.SelectedMatch.PlayType == eMatchLevelPlayType.OnlyCar)
            {

                if (_CarModeGameBoxCtr.IsEndLess)
                {
                    _gameBoxGroups[i].gameObject.SetActive(true);

                    // GetComponentsInChildren includes the group's own Transform, so the root is
                    // added to GameBoxList as well.
                    Transform[] AllTra = _gameBoxGroups[i].GetComponentsInChildren<Transform>();
                    foreach (Transform t in AllTra)
                    {
                        GameBoxList.Add(t);
                    }
                }
                else
                {
                    _gameBoxGroups[i].gameObject.SetActive(false);

                }
            }
            else if (_CarModeGameBoxCtr.PlayMode == this.PlayMode && !_CarModeGameBoxCtr.IsEndLess)
            {
                _gameBoxGroups[i].gameObject.SetActive(true);

                Transform[] AllTra = _gameBoxGroups[i].GetComponentsInChildren<Transform>();
                foreach (Transform t in AllTra)
                {
                    GameBoxList.Add(t);
                }
            }
            else
            {
                _gameBoxGroups[i].gameObject.SetActive(false);
            }

        }
    }

    /// <summary>
    /// 更新 每一次游戏 需要生成怪物的 路径
    /// </summary>
    /// <param name="_MatchLevel"></param>
    /// <param name="_GMRes"></param>
    public void UpdateWayPointManagerArray(MatchLevel _MatchLevel, GameResource _GMRes)
    {
        // OnlyGun and other types leave WayPointManagerArray unchanged, which means it stays null
        // when this is called from the constructor.
        switch (_MatchLevel.PlayType)
        {
            case eMatchLevelPlayType.EarlyCar://前置车模式应立即计算
                WayPointManagerArray = GroupsFactory.GetNeedGroups(_MatchLevel, _MatchLevel.EarlyPlayMode, _GMRes);
                break;
            case eMatchLevelPlayType.EarlyGun:
                WayPointManagerArray = GroupsFactory.GetNeedGroups(_MatchLevel, _MatchLevel.LatePlayMode, _GMRes);
                break;
            case eMatchLevelPlayType.OnlyCar:
                WayPointManagerArray = GroupsFactory.GetNeedGroups(_MatchLevel, _MatchLevel.EarlyPlayMode, _GMRes);
                break;
            case eMatchLevelPlayType.OnlyGun:
                break;
            default:
                break;
        }
    }
}
