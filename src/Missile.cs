/*
 * Missile finds every NPCController and GameBox_Obstacle in the scene on Start, picks a target
 * ahead of the car, and then flies toward it. After 0.03 seconds it tweens its position toward
 * where the target stood at that moment. Each tween update moves the missile, turns it toward the
 * target and calls Boom once it is within 1 unit of that point. Boom plays audio and particles,
 * runs the callback passed to SetCallBack, hits every candidate within _distance of the target,
 * hides the model and destroys the object 2 seconds later. CarForwardDir must be set before Start,
 * and SetCallBack before Boom, because _action is called without a null check.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 导弹脚本
/// </summary>
public class Missile : MonoBehaviour
{
    #region 源

    /// <summary>
    /// Filled once in Init, so NPCs spawned after Start are never candidates for this missile.
    /// </summary>
    private NPCController[] _arrayNPCCtr;

    private GameBox_Obstacle[] _arrayObstacle;

    /// <summary>
    /// Exclusive upper bound on the distance from the launch point for any candidate.
    /// </summary>
    private float _serachDistance = 1000;

    /// <summary>
    /// Exclusive lower bound; an object at 5 units or closer is never a candidate. For example, 3
    /// is rejected, 40 is accepted and 1200 is rejected by the upper bound.
    /// </summary>
    private float _carForwordDistance = 5;

    /// <summary>
    /// 爆炸范围
    /// </summary>
    private float _distance = 30;

    /// <summary>
    /// Chosen by GetShorestGo and left null when no object qualifies. In that case
    /// PauseTimeStartToMove explodes at once instead of flying.
    /// </summary>
    private GameObject _target;

    public Vector3 CarForwardDir = Vector3.zero;

    /// <summary>
    /// 音效管理器
    /// </summary>
    private MissileAudioCtr _audioCtr;

    /// <summary>
    /// 粒子特效管理器
    /// </summary>
    private MissileParticleCtr _particleCtr;

    /// <summary>
    /// 模型渲染器
    /// </summary>
    private Renderer _modeRenderer;

    /// <summary>
    /// Preferred candidates keyed by their distance, added in ascending key order after sorting.
    /// </summary>
    private Dictionary<float, GameObject> _dicGoDistance = new Dictionary<float, GameObject>();

    /// <summary>
    /// Every qualifying object ahead, keyed by distance. Boom uses this set as the list of possible
    /// blast victims, and GetShorestGo uses it as the fallback target source.
    /// </summary>
    private Dictionary<float, GameObject> _dicAllGoDistance = new Dictionary<float, GameObject>();

    /// <summary>
    /// 运动总时间
    /// </summary>
    private float _time = 1f;

    #endregion

    #region 用于导弹运动

    /// <summary>
    /// Captured once when the flight starts. Both the tween end point and the 1-unit arrival test
    /// use it, not the target's live position.
    /// </summary>
    private Vector3 targetPos;

    private float distanceTemp = 0;

    /// <summary>
    /// 是否已经爆炸了
    /// </summary>
    private bool _boomEd = false;

    private System.Action _action;
    #endregion

    void Start()
    {
        Init();

        GetShorestGo();

        // Invoke counts scaled time, while the tween it starts ignores the time scale.
        Invoke("PauseTimeStartToMove", 0.03f);
    }

    /// <summary>
    /// 时间启动时才开始移动
    /// </summary>
    void PauseTimeStartToMove()
    {
        if (_target != null)
        {
            targetPos = _target.transform.position;
            // Interpolates a Vector3 from the current position to targetPos over _time (1 s) and
            // passes each value to CheckIsEnd. Because ignoretimescale is set, a slowed
            // Time.timeScale does not slow the flight.
            iTween.ValueTo(gameObject, iTween.Hash("from", transform.position,
                                                  "to", targetPos,
                                                  "time", _time,
                                                  "onupdate", "CheckIsEnd",
                                                  "ignoretimescale", true));
        }
        else
        {
            Boom();
        }
    }

    private void Init()
    {
        // Requires a child named "Mode"; its renderer is the one Boom hides.
        _modeRenderer = transform.FindChild("Mode").renderer;
        _arrayNPCCtr = FindObjectsOfType<NPCController>();
        _arrayObstacle = FindObjectsOfType<GameBox_Obstacle>();
        _audioCtr = gameObject.GetComponent<MissileAudioCtr>();
        _particleCtr = GetComponent<MissileParticleCtr>();
    }

    private void CheckIsEnd(Vector3 _Pos)
    {
        // Once Boom has set the flag, later tween updates are ignored, so the missile stays at the
        // blast point.
        if (!_boomEd)
        {
            this.transform.position = _Pos;
            if (_target != null)
            {
                this.transform.LookAt(_target.transform.position);
                distanceTemp = Vector3.Distance(_Pos, targetPos);
                // The tween ends exactly at targetPos, so this distance drops below 1 as the
                // flight completes.
                if (distanceTemp < 1f)
                {
                    Boom();
                }
            }
            else
            {
                Debug.LogError("没有追踪目标");
            }
        }
    }

    /// <summary>
    /// Fills two distance-keyed sets from NPCs and obstacles ahead of CarForwardDir. The nearest
    /// preferred entry becomes the target; otherwise the first entry of the broader set is used.
    /// </summary>
    private void GetShorestGo()
    {

        Dictionary<float, GameObject> dicTemp = new Dictionary<float, GameObject>();
        float distance = 0;

        Vector3 direction = Vector3.zero;
        bool isAhead = false;

        //遍历僵尸
        int arrayLength = _arrayNPCCtr.Length;
        for (int i = 0; i < arrayLength; i++)
        {
            direction = (_arrayNPCCtr[i].transform.position - this.transform.position).normalized;
            float angle = Vector3.Angle(direction, CarForwardDir);
            // An object counts as ahead when the angle between CarForwardDir and the direction to
            // it is under 90 degrees.
            if (angle < 90)
            {
                isAhead = true;
            }
            else
            {
                isAhead = false;
            }
            if (isAhead)
            {
                // The four listed ResNames never enter the preferred set. They still enter
                // _dicAllGoDistance below, so they can become the target only through the
                // fallback, and they can still be hit by the blast.
                if (_arrayNPCCtr[i].MyNPCEntity.ResName != "JMS_A_01" && _arrayNPCCtr[i].MyNPCEntity.ResName != "JMS_A_06" && _arrayNPCCtr[i].MyNPCEntity.ResName != "JMS_A_09" && _arrayNPCCtr[i].MyNPCEntity.ResName != "JMS_A_10")
                {
                    distance = Vector3.Distance(this.transform.position, _arrayNPCCtr[i].gameObject.transform.position);
                    try
                    {
                        if (_carForwordDistance < distance && distance < _serachDistance)
                        {
                            // Dictionary.Add throws on a duplicate key, so a second object at
                            // exactly the same distance is dropped and only logged.
                            dicTemp.Add(distance, _arrayNPCCtr[i].gameObject);
                        }
                    }
                    catch
                    {
                        Debug.LogError("两个僵尸离导弹的距离一模一样");
                    }
                }
            }
            if (isAhead)
            {
                distance = Vector3.Distance(this.transform.position, _arrayNPCCtr[i].gameObject.transform.position);
                try
                {
                    if (_carForwordDistance < distance && distance < _serachDistance)
                    {
                        _dicAllGoDistance.Add(distance, _arrayNPCCtr[i].gameObject);
                    }
                }
                catch
                {
                    Debug.LogError("两个僵尸离导弹的距离一模一样");
                }
            }
        }

        //遍历障碍物
        arrayLength = _arrayObstacle.Length;
        GameBoxEntity entity = null;
        for (int i = 0; i < arrayLength; i++)
        {
            direction = (_arrayObstacle[i].transform.position - this.transform.position).normalized;
            float angle = Vector3.Angle(direction, CarForwardDir);
            if (angle < 90)
            {
                isAhead = true;
            }
            else
            {
                isAhead = false;
            }
            entity = _arrayObstacle[i].MyGameBoxEntity;
            distance = Vector3.Distance(_arrayObstacle[i].transform.position, this.transform.position);
            // Preferred obstacles must be of type Obstacle and have nonzero Harm. Zero-Harm
            // obstacles reach only the broader set. Distance is recomputed to the same value, so
            // the inner range check repeats a test already passed.
            if (isAhead && entity.GameBoxType == eGameBoxType.Obstacle && entity.Harm != 0 && _carForwordDistance < distance && distance < _serachDistance)
            {
                distance = Vector3.Distance(this.transform.position, _arrayObstacle[i].gameObject.transform.position);
                try
                {
                    if (_carForwordDistance < distance)
                    {
                        dicTemp.Add(distance, _arrayObstacle[i].gameObject);
                    }
                }
                catch
                {
                    Debug.LogError("两个障碍物离导弹的距离一模一样");
                }
            }

            if (isAhead && entity.GameBoxType == eGameBoxType.Obstacle && _carForwordDistance < distance && distance < _serachDistance)
            {
                distance = Vector3.Distance(this.transform.position, _arrayObstacle[i].gameObject.transform.position);
                try
                {
                    if (_carForwordDistance < distance)
                    {
                        _dicAllGoDistance.Add(distance, _arrayObstacle[i].gameObject);
                    }
                }
                catch
                {
                    Debug.LogError("两个障碍物离导弹的距离一模一样");
                }
            }
        }

        List<float> listTemp = new List<float>();

        foreach (KeyValuePair<float, GameObject> item in dicTemp)
        {
            listTemp.Add(item.Key);
        }

        // Sorting the keys ascending makes listTemp[0] the nearest preferred candidate.
        listTemp.Sort();

        arrayLength = listTemp.Count;
        for (int i = 0; i < arrayLength; i++)
        {
            _dicGoDistance.Add(listTemp[i], dicTemp[listTemp[i]]);
        }

        // The fallback below is used only when there is no preferred candidate.
        if (listTemp.Count > 0)
        {
            // Both branches pick the nearest preferred candidate. The else branch runs only when a
            // single entry exists, since keys are unique. For example, keys 12, 40 and 300 select
            // the object at 12.
            if (listTemp[0] < listTemp[listTemp.Count - 1])
            {
                _target = _dicGoDistance[listTemp[0]];
            }
            else
            {
                _target = _dicGoDistance[listTemp[listTemp.Count - 1]];
            }
        }
        if (_target == null)
        {
            // Takes whichever entry the dictionary enumerates first, which need not be the nearest
            // object.
            foreach (KeyValuePair<float, GameObject> item in _dicAllGoDistance)
            {
                _target = item.Value;
                break;
            }
        }
    }

    /// <summary>
    /// 爆炸
    /// </summary>
    public void Boom()
    {
        // Set first so that any tween update arriving afterwards cannot move the missile or
        // trigger a second Boom.
        this._boomEd = true;

        _audioCtr.PlayBoomClip();

        _particleCtr.PlayBoomEffect();

        // The callback runs before any damage is dealt.
        _action();

        float distance = 0;
        foreach (KeyValuePair<float, GameObject> item in _dicAllGoDistance)
        {
            // The radius is measured from the target, not the missile. With _distance 30, the
            // target itself (distance 0) and anything within 30 units of it are hit, but only if
            // they were candidates at launch.
            distance = Vector3.Distance(item.Value.transform.position, _target.transform.position);
            if (distance < _distance)
            {
                // An object with an NPCController is handled only as an NPC; the obstacle
                // component is checked only when no NPCController is found.
                NPCController npcCtr = item.Value.GetComponent<NPCController>();
                if (npcCtr != null)
                {
                    npcCtr.MissileBoom();
                }
                else
                {
                    GameBox_Obstacle obstacle = item.Value.GetComponent<GameBox_Obstacle>();
                    if (obstacle != null)
                    {
                        obstacle.MissileBoom();
                    }
                }
            }
        }

        // Only the model is hidden. The object, with its audio and particle components, lives for
        // 2 more seconds before DestroySelf runs.
        this._modeRenderer.enabled = false;

        Invoke("DestroySelf", 2f);
    }

    private void DestroySelf()
    {
        DestroyObject(this.gameObject);
    }

    public void SetCallBack(System.Action _Action)
    {
        this._action = _Action;
    }
}
