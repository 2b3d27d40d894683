/*
 * Watches the player's car for being stuck or facing backwards along the track, then shows a reset
 * button that moves it back to the last reset point passed. The single instance is set in Awake so
 * ResetPointCtr triggers and ResumeBtnCtr can reach it. Reset points are kept by index in
 * ResetPointDic, filled at Start for static maps or by ChangeMapUpdate. Checks run in Update only
 * after StartCheckCarIsJammed or ResetCarInfo turns them on.
 */
using UnityEngine;
using System.Collections.Generic;

public class SolveCarQuestion : MonoBehaviour
{
    public static SolveCarQuestion Instance;

    private CarController _carCtr;

    /// <summary>检测卡住的相隔时间</summary>
    private float _jammedDeadTime = 2;
    /// <summary>检测卡住的计时器</summary>
    private float _jammedTimer = 0;
    private bool _isStartCheck = false;
    public bool IsStartCheck { set { _isStartCheck = false; } }

    /// <summary>卡住所需的距离,大于此值则没有卡住</summary>
    private float _needDistance = 1f;
    /// <summary>卡住的坐标</summary>
    private Vector3 _position = Vector3.zero;
    private bool _isJammedDead = false;
    /// <summary>当前距离</summary>
    private float _nowDistance = 0;

    /// <summary>路点的倒向时间</summary>
    private float _invertTime = 0.5f;
    /// <summary>倒据判定转向角度</summary>
    private float _invertAngleValue = 110f;
    private float _nowAngleValue = 0;
    private bool _isInvert = false;
    private float _invertTimer = 0;

    /// <summary>重置按钮出现的时间</summary>
    private float _resumeSpangledTime = 5f;

    private ResumeBtnCtr _resumeBtnCtr;

    /// <summary>存储重置点的字典</summary>
    public Dictionary<int, ResetPointCtr> ResetPointDic = new Dictionary<int, ResetPointCtr>();

    public ResetPointCtr CurrentResetPointCtr;
    public ResetPointCtr NextResetPointCtr;

    /// <summary>
    /// Direction from the current reset point to the next, refreshed after each angle test, so each
    /// test uses the direction from half a second earlier.
    /// </summary>
    private Vector3 _trackDir = Vector3.zero;

    private GameObject[] GoArray;
    private List<WayPointManager> ManList = new List<WayPointManager>();
    private int _count;


    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        _carCtr = GetComponent<CarController>();

        if (GameSingleton.Instance.dicSceneInfo[GameManager.Instance.SelectedMatch.SceneName].LoadType == SceneLoadType.eStatic)
        {
            InitStaticMapResetPoints();
        }
    }

    void Update()
    {
        if (_isStartCheck)
        {
            // Every 2 seconds the car's position is compared with where it was 2 seconds before.
            // Moving 1 unit or less counts as stuck, stops all checks and shows the button; moving
            // farther hides any button still shown.
            _jammedTimer += Time.deltaTime;
            if (_jammedDeadTime <= _jammedTimer)
            {
                _jammedTimer = 0;
                _nowDistance = Vector3.Distance(transform.position, _position);
                if (_nowDistance <= _needDistance)
                {
                    _isJammedDead = true;
                    _isStartCheck = false;
                    ShowIsResumeBtn();
                }
                else if (_resumeBtnCtr != null)
                {
                    _resumeBtnCtr.HideResumeBtn();
                    _resumeBtnCtr = null;
                }
                // The sample point is updated on every check, stuck or not.
                _position = transform.position;
            }

            if (!_isInvert)
            {
                _invertTimer += Time.deltaTime;
                if (_invertTime <= _invertTimer)
                {
                    _invertTimer = 0;
                    // Both vectors are flattened to the XZ plane so slopes do not count. An angle
                    // over 110 degrees, such as a car turned 150 degrees from the track, shows the
                    // button, and _isInvert then stays true until ResetCarInfo.
                    _nowAngleValue = Vector3.Angle(new Vector3(_trackDir.x, 0, _trackDir.z), new Vector3(transform.forward.x, 0, transform.forward.z));
                    if (_invertAngleValue < _nowAngleValue)
                    {
                        _isInvert = true;
                        _isStartCheck = false;
                        ShowIsResumeBtn();
                    }
                    // Until a reset point is set the direction is not updated, and the return ends
                    // this Update call.
                    if (CurrentResetPointCtr == null)
                    {
                        return;
                    }
                    _trackDir = NextResetPointCtr.transform.position - CurrentResetPointCtr.transform.position;
                }

            }
        }
    }

    private void ShowIsResumeBtn()
    {
        GameObject _UIRoot = GameManager.Instance.GameUIController.UIRootGo;
        GameObject _ResumePrefbs = Resources.Load("UI/Game/CarModel/ResumeBtn") as GameObject;
        GameObject _Go = NGUITools.AddChild(_UIRoot, _ResumePrefbs);
        _Go.transform.localPosition = Vector3.zero;
        // The reference lets a later check that finds the car moving remove the button.
        _resumeBtnCtr = _Go.GetComponent<ResumeBtnCtr>();
    }

    /// <summary>
    /// Clears both flags and restarts checking, then moves the car to the current reset point,
    /// which must be set. The button destroys itself after calling here, so only the reference is
    /// dropped.
    /// </summary>
    public void ResetCarInfo()
    {
        _isJammedDead = false;
        _isInvert = false;
        _isStartCheck = true;
        _carCtr.ResetInfo(CurrentResetPointCtr.transform);
        _resumeBtnCtr = null;
    }

    public void StartCheckCarIsJammed()
    {
        _isStartCheck = true;
    }

    /// <summary>地图转换更新重置点列表（动态地图）</summary>
    public void ChangeMapUpdate()
    {
        // Needs exactly two objects tagged ResetPoints with equal point counts. Whichever has the
        // lower z on its first point gets keys 0 to n-1 and the other gets n to 2n-1, whatever
        // order they were found in; with 5 points each, keys run 0 to 9, and each point's Index
        // matches its key.
        ResetPointDic.Clear();
        ManList.Clear();
        GoArray = GameObject.FindGameObjectsWithTag("ResetPoints");
        foreach (GameObject go in GoArray)
        {
            ManList.Add(go.GetComponent<WayPointManager>());
        }


        Transform _Tra = null;
        ResetPointCtr _ResetPointCtr = null;
        _count = ManList[0].dicPointTransformByInt.Count;
        if (ManList[0].dicPointTransformByInt[0].position.z > ManList[1].dicPointTransformByInt[0].position.z)
        {
            for (int i = 0; i < ManList[1].dicPointTransformByInt.Count; i++)
            {
                _Tra = ManList[1].dicPointTransformByInt[i];
                _ResetPointCtr = _Tra.GetComponent<ResetPointCtr>();
                _ResetPointCtr.Index = i;
                ResetPointDic.Add(i, _ResetPointCtr);
            }

            for (int i = _count; i < _count * 2; i++)
            {
                _Tra = ManList[0].dicPointTransformByInt[i - _count];
                _ResetPointCtr = _Tra.GetComponent<ResetPointCtr>();
                _ResetPointCtr.Index = i;
                ResetPointDic.Add(i, _ResetPointCtr);
            }
        }
        else
        {
            for (int i = 0; i < _count; i++)
            {
                _Tra = ManList[0].dicPointTransformByInt[i];
                _ResetPointCtr = _Tra.GetComponent<ResetPointCtr>();
                _ResetPointCtr.Index = i;
                ResetPointDic.Add(i, _ResetPointCtr);
            }

            for (int i = _count; i < _count * 2; i++)
            {
                _Tra = ManList[1].dicPointTransformByInt[i - _count];
                _ResetPointCtr = _Tra.GetComponent<ResetPointCtr>();
                _ResetPointCtr.Index = i;
                ResetPointDic.Add(i, _ResetPointCtr);
            }
        }


        // Starts at the first point with the second as next, so at least two points are needed.
        CurrentResetPointCtr = ResetPointDic[0];
        NextResetPointCtr = ResetPointDic[1];

    }

    private void InitStaticMapResetPoints()
    {
        // Static maps use one tagged object, with keys and indices from 0 to count-1 in its point
        // order.
        WayPointManager _PointManager = GameObject.FindGameObjectWithTag("ResetPoints").GetComponent<WayPointManager>();
        ResetPointCtr _ResetPointCtr = null;
        for (int i = 0; i < _PointManager.dicPointTransformByInt.Count; i++)
        {
            _ResetPointCtr = _PointManager.dicPointTransformByInt[i].GetComponent<ResetPointCtr>();
            _ResetPointCtr.Index = i;
            ResetPointDic.Add(_ResetPointCtr.Index, _ResetPointCtr);
        }
    }

}
