/*
 * Runs one track obstacle or pickup. Awake copies its entity data from a shared table, and Start
 * records its pose. Contact with the player car, a bullet, a missile or gunfire reports score and
 * damage through the car controller, then throws the object along a short iTween path that hides
 * it at the end. ResertInfo puts it back for reuse by re-showing it, restoring the recorded pose
 * and re-enabling colliders. Red oil drum obstacles also count gunfire hits, explode, swap in an
 * after-explosion model and remove this component.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 挂在障碍物上的脚本
/// </summary>
public class GameBox_Obstacle : MonoBehaviour
{
    /// <summary>
    /// 如果是障碍物则为障碍物，如果是获得道具为道具实体
    /// </summary>
    public GameBoxEntity MyGameBoxEntity;
    /// <summary>
    /// Fetched by Init in the same branch that builds the entity copy.
    /// </summary>
    private GameBox_Obstacle_AudioCtr _audioCtr;

    /// <summary>
    /// Pose recorded in Start. ResertInfo writes the reset position back here, so on dynamic scenes
    /// the forward offset adds up with each reset.
    /// </summary>
    private Vector3 _oldPos;
    private Quaternion _oldRotation;
    // 该脚本的碰撞体
    public Collider[] ColliderArray;

    //  死亡的时候起火的坐标
    private Transform _boomEffectTra;
    // 死亡以后出现的另一个物体
    private GameObject _afterBoomMode;
    /// <summary>
    /// 判断是否已经被车子撞过
    /// </summary>
    private bool _isCarHited = false;

    /// <summary>
    /// 暂时假定最大血量为5
    /// </summary>
    private int _maxHp = 5;
    /// <summary>
    /// 当前特效显示的时间
    /// </summary>
    private float _timer = 5f;

    /// <summary>
    /// 当前血量
    /// </summary>
    private int _currentHp;

    /// <summary>
    /// Keeps the drum's explosion score to one report. ResertInfo does not clear it.
    /// </summary>
    private bool _isAddScored = false;

    void Awake()
    {
        Init();
        // Set after Init, so a drum takes three gunfire hits harmlessly: 3→2→1→0, and the fourth
        // hit reaches -1 and explodes.
        _currentHp = 3;
    }
     
    void Start()
    {
        // Runs after Awake and records the pose that ResertInfo restores.
        NoteInfo();
    }

    void NoteInfo()
    {
        _oldPos = transform.position;
        _oldRotation = transform.rotation;
    }

    public void ResertInfo()
    {

        // 判断是否已经和浏览已经碰撞过一次
        if (_isCarHited)
        {
            _isCarHited = false;
        }

        // 停止可能存在的iTween动画
        iTween _iTween = gameObject.GetComponent<iTween>();
        if (_iTween != null)
        {
            // Removing the iTween component stops a flight started by FirePathAnim, so its
            // completion callback cannot hide the object again after the reset.
            Destroy(_iTween);
        }

        // 显示出来。
        if (!gameObject.activeSelf)
        {
            // Needed because HideGo deactivates the object at the end of every flight.
            gameObject.SetActive(true);
        }
        if (renderer != null)
        {
            // AfterBoomMethod turns the renderer off when a drum explodes.
            renderer.enabled = true;
        }

        // 重新刷新坐标。
        Vector3 _offset = 2 * Vector3.forward * GameManager.Instance.CarModeCtrl.CarCurrentData.MP_Length;
        // The selected match's scene name must be a key in dicSceneInfo, or the lookup throws.
        if (GameSingleton.Instance.dicSceneInfo[GameManager.Instance.SelectedMatch.SceneName].LoadType == SceneLoadType.eDynamic)
        {
            transform.position = _oldPos + _offset;
        }
        else 
        {
            transform.position = _oldPos ;
        }
        transform.rotation = _oldRotation;

        _oldPos = transform.position;
        // 重置碰撞体
        foreach (Collider _Co in ColliderArray)
        {
            // FirePathAnim disables these, so without this loop a reset object could never be hit
            // again.
            _Co.enabled = true;
        }
        
    }

    /// <summary>
    /// Copies the shared entity from dicGameBoxEntity, looked up by gameObject.name (a spawned
    /// copy's "(Clone)" left out), so each instance gets its own copy; the name must match a key or
    /// the lookup throws.
    /// </summary>
    void Init()
    {
        if (MyGameBoxEntity == null)
        {
            GameBoxEntity _gameBoxEntity = GameSingleton.Instance.dicGameBoxEntity[gameObject.name.Replace("(Clone)", "")];
            MyGameBoxEntity = new GameBoxEntity(_gameBoxEntity.ResName, _gameBoxEntity.Name, _gameBoxEntity.RedValue,
                _gameBoxEntity.Harm, _gameBoxEntity.Score, _gameBoxEntity.deSpeed);
            MyGameBoxEntity.GbPrefbsObject = _gameBoxEntity.GbPrefbsObject;
            MyGameBoxEntity.GameBoxType = _gameBoxEntity.GameBoxType;
            MyGameBoxEntity.ObstacleType = _gameBoxEntity.ObstacleType;
            _audioCtr = GetComponent<GameBox_Obstacle_AudioCtr>();
            ColliderArray = GetComponents<Collider>();
            
        }
    
        if (MyGameBoxEntity != null)
        {
            // Only red oil drums that are obstacles look up the explosion children.
            if (MyGameBoxEntity.ObstacleType == eObstacleType.RedOilDrum && MyGameBoxEntity.GameBoxType == eGameBoxType.Obstacle)
            {
                // Red drums placed without the prefab's child hierarchy lack these children; the
                // catch only logs so Awake still completes, and the explosion then goes without
                // them.
                try
                {
                    _boomEffectTra = transform.FindChild("EffectPoint/EFX_ES S").transform;
                    _afterBoomMode = transform.FindChild("AfterBoomMode/JMMA03_A_01").gameObject;
                    // Both children stay hidden until the drum explodes.
                    _afterBoomMode.gameObject.SetActive(false);
                    _boomEffectTra.gameObject.SetActive(false);

                    if (!renderer.enabled)
                    {
                        renderer.enabled = true;
                    }

                }
                catch
                {
                    Debug.LogError("有的红油桶不是预制体，所以没有特效点什么的");
                }
            }
        }
    }
 
    public void GunHitMe(Action<int> _CallBack)
    {
        // Other kinds of object ignore gunfire entirely.
        if (MyGameBoxEntity.ObstacleType == eObstacleType.RedOilDrum && MyGameBoxEntity.GameBoxType == eGameBoxType.Obstacle)
        {
            _currentHp--;
            if (_currentHp < 0)
            {
                if (_boomEffectTra != null)
                {
                    // The explosion effect shows for 2 seconds, then RealHideParticle hides it.
                    ShowTheParticle(_boomEffectTra, 2);
                }
                _audioCtr.PlayRedOildBoomAudio();

                // Hits that land before the component is removed 0.2 s later replay the effect and
                // audio, but the score guard below still holds.
                StartCoroutine(AfterBoomMethod());

                if (!_isAddScored)
                {
                    _CallBack(MyGameBoxEntity.Score);
                    // 添加动态分数
                    ScoreDynSingleton.Instance.AddScore(MyGameBoxEntity.Score, transform.position, Color.red);
                    _isAddScored = true;
                }
            }
        }
    }

    /// <summary>
    /// 碰撞销毁物体.
    /// </summary>
    /// <param name="other">Other.</param>
    void OnTriggerEnter(Collider other)
    {
        // Without a car-mode controller there is no car to report to.
        if (GameManager.Instance.CarModeCtrl==null)
            return;

        CarController _CarControllerCall = GameManager.Instance.CarModeCtrl.CarCurrentData.CarController;

        // The player car is recognised by its collider's parent carrying the "Player" tag.
        if(other.transform.parent != null && other.transform.parent.gameObject.tag == "Player")
        {
            bool _isGod = _CarControllerCall.GetIsGod();

            // The flag limits the score penalty to once per reset, even if the car touches the
            // object again.
            if (!_isCarHited)
            {
                // 掉分数
                _CarControllerCall.HitObstacleInvokeMethod(MyGameBoxEntity.Score);
                _isCarHited = true;
            }

            // 得到左,右侧车胎的坐标.
            Transform _leftWheel = _CarControllerCall.FLModel;
            Transform _rightWheel = _CarControllerCall.FRModel;

           
         
            // Outside god mode the car takes damage and slowdown, and the throw is shorter. With
            // an identity rotation and the left wheel nearer, the end point is position + (-2, 5,
            // 5), against (-4, 10, 10) in god mode.
            if (!_isGod)
            {
                // 掉血
                _CarControllerCall.HitObstacle(MyGameBoxEntity.Harm, MyGameBoxEntity.deSpeed);
                float _distance1 = Vector3.Distance(transform.position, _leftWheel.position);
                float _distance2 = Vector3.Distance(transform.position, _rightWheel.position);
                Vector3[] _path = new Vector3[2];
                _path[0] = transform.position;
                if (_distance1 < _distance2)
                {
                    _path[1] = transform.position + transform.up * 5 - transform.right * 2 +
                               transform.forward * 5;
                }
                else
                {
                    _path[1] = transform.position + transform.up * 5 + transform.right * 2 +
                               transform.forward * 5;
                }
                FirePathAnim(_path);
            }
            else
            {
                float _distance1 = Vector3.Distance(transform.position, _leftWheel.position);
                float _distance2 = Vector3.Distance(transform.position, _rightWheel.position);
                Vector3[] _path = new Vector3[2];
                _path[0] = transform.position;
                if (_distance1 < _distance2)
                {
                    _path[1] = transform.position + transform.up * 10 - transform.right * 4 +
                               transform.forward * 10;
                }
                else
                {
                    _path[1] = transform.position + transform.up * 10 + transform.right * 4 +
                               transform.forward * 10;
                }
                FirePathAnim(_path);
            }
            _audioCtr.PlayHitAduio();
            // Keeps the same car from re-triggering the object while it flies.
            collider.enabled = false;
        }
        // Checked separately from the car branch. Each bullet contact adds score again, because
        // this branch has no flag.
        if(other.gameObject.tag == "Bullet") // 被导弹碰了
        {
            Vector3[] _path = new Vector3[2];
            _path[0] = transform.position;
            // Pushed 5 units along the bullet's own forward direction.
            _path[1] = other.transform.forward*5 + transform.position;
            FirePathAnim(_path);
            _audioCtr.PlayMachineAudio();
            _CarControllerCall.HitObstacleInvokeMethod(MyGameBoxEntity.Score);
        }
    }

    /// <summary>
    /// Reports the score on every call and throws the object the same way as a god-mode hit toward
    /// the left.
    /// </summary>
    public void MissileBoom() // 被导弹命中
    {
        CarController _CarControllerCall = GameManager.Instance.CarModeCtrl.CarCurrentData.CarController;
        _CarControllerCall.HitObstacleInvokeMethod(MyGameBoxEntity.Score);

        Vector3[] _path = new Vector3[2];
        _path[0] = transform.position;
        _path[1] = transform.position +
                   transform.up*10 - transform.right*4 +
                   transform.forward*10;
        FirePathAnim(_path);
    }

    IEnumerator AfterBoomMethod()
    {
        if (renderer != null)
        {
            renderer.enabled = false;
        }
        yield return new WaitForSeconds(0.2f);
        if (_afterBoomMode != null)
        {
            _afterBoomMode.SetActive(true);
        }
        // Removes only this script, so the after-explosion model and the GameObject remain.
        Destroy(this);
    }

    /// <summary>
    /// 使障碍物向车身飞去，武器标靶命中的动画效果。参数为需要iTween.Path（3个点以内）
    /// direction
    /// </summary>
    public void FirePathAnim(Vector3[] _Paths)
    {
        // Colliders go off first so nothing triggers during the flight.
        foreach (Collider _Co in ColliderArray)
        {
            _Co.enabled = false;
        }
        // The move takes 1 second, and iTween then calls HideGo on this GameObject. The 2-second
        // spin is still running when the object is hidden.
        iTween.MoveTo(gameObject, iTween.Hash("path", _Paths, "movetopath",true,"time", 1, "oncomplete", "HideGo",
            "oncompletetarget",gameObject));
        iTween.RotateBy(gameObject, new Vector3(5, 1, 1),2);
    }
    /// <summary>
    ///  让这个物体隐藏
    /// </summary>
    public void HideGo()
    {
        gameObject.SetActive(false);
    }

    
    /// <summary>
    /// 显示物体一定时间.
    /// </summary>
    /// <param name="_Tra">粒子Tra</param>
    /// <param name="_Timer">粒子显示的时间</param>
    private void ShowTheParticle(Transform _Tra, float _Timer)
    {
        if (!_Tra.gameObject.activeSelf)
        {
            _Tra.gameObject.SetActive(true);
        }
        // The coroutine reads _timer when it starts, before its first yield, so each call waits
        // for its own duration.
        _timer = _Timer;
        // Started by name, so StopCoroutine("RealHideParticle") can cancel it.
        StartCoroutine("RealHideParticle", _Tra);
    }
    IEnumerator RealHideParticle(Transform _Tra)
    {
        yield return new WaitForSeconds(_timer);
        _Tra.gameObject.SetActive(false);
    }
}
