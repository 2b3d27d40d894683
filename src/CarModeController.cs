/*
 * Runs one car-mode play session. It builds the scene data, spawns and equips the player car,
 * times speed runs, and drives a game-status state machine whose enter handlers pause, resume,
 * finish or end the run. The class is not a component, so the host has to call Awake, Start,
 * Update and Destroy itself, and Start reads the selected match and the current car from the
 * singletons. Public actions such as PauseGame, HeroDie and PassGame only request a status change;
 * the OnEnter handlers do the actual work, depending on which status is being left. Destroy
 * removes the objects registered through AddGameBoxOrNPCInList together with the car and
 * MapDynamic.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 车模式 的数据信息
/// </summary>
public class CarModeController
{
    public CarCurrentData CarCurrentData;     //一个车模式场景的创建
    public GameObject CarGMObjet;             //车模型的创建 的物体
    public MapDynamic MapDyn;                 //需要动态创建的东西 NPC 和 游戏箱
    public NPCEntity[] AllNPCEntity;          //NPC的信息
    /// <summary>
    /// Only SpeedModeStartNoteTime sets this; once it is true it stays true for the session.
    /// </summary>
    public bool _speedMode = false;           //是否是 极速模式
    /// <summary>
    /// Seconds counted while the speed timer runs; relive does not reset it, so counting resumes
    /// from where it stopped.
    /// </summary>
    public float SpeedTimer = 0;              //极度模式的时间
    public bool IsPauseNoteTime;             //是否记录时间
    /// <summary>
    /// The time limit, copied from the selected match in Start; reaching it kills the hero.
    /// </summary>
    private float _useTime = 0.0F;            //极速模式的使用时间    
    public List<NPCController> AllNPCController = new List<NPCController>();    //所有的 NPCController 用于清除的时候使用
    /// <summary>
    /// The list holds no duplicates, because both AddGameBoxOrNPCInList overloads check Contains
    /// before adding.
    /// </summary>
    public List<GameObject> AllGameBoxAndNPC = new List<GameObject>();          //所有的 NPC 和 箱子 子弹的 清除         

    /// <summary>
    /// HeroDie stores this value, and it is read when the death is recorded on entering HeroDie.
    /// </summary>
    private ePlayerDeadReasonType _ePlayerDeadReason = ePlayerDeadReasonType.None;

    public GameStatusController GmStatusController;

    public void Awake()
    {
        // MapDynamic gets its own new object so that Destroy can remove it by destroying that
        // object.
        GameObject mapDynamicGo = new GameObject();
        mapDynamicGo.name = "MapDynamic";
        mapDynamicGo.AddComponent<MapDynamic>();
        MapDyn = mapDynamicGo.GetComponent<MapDynamic>();
    }

    public void Start()
    {
        // The scene data must be built first, because the car is placed at its MP_CarStart point.
        InitCarCurrentData();
        InitNPCEntity();

        // Car components are added here at runtime; CarParticleCtr is added only when the prefab
        // lacks one.
        CarGMObjet = GameObject.Instantiate(HeroEntity.Instance.CurrentCar.CarPrefbsObject) as GameObject;
        CarGMObjet.AddComponent<CarController>();
        CarGMObjet.AddComponent<CarAudioCtr>();

        if (CarGMObjet.GetComponent<CarParticleCtr>() == null)
        {
            CarGMObjet.AddComponent<CarParticleCtr>().SetCarEntity(HeroEntity.Instance.CurrentCar.ResName);
        }

        CarGMObjet.AddComponent<SolveCarQuestion>();

        CarGMObjet.AddComponent<CarAnimCtr>();
        CarGMObjet.transform.position = CarCurrentData.MP_CarStart.position;
        CarGMObjet.transform.rotation = CarCurrentData.MP_CarStart.rotation;
        // GetPropPoint finds the car through GameManager.Instance.CarModeCtrl, so it relies on
        // that being this instance with CarGMObjet already set.
        CarCurrentData.GetPropPoint();
        //初始化游戏状态机
        InitGameStatus();
        GameManager.Instance.GameUIController.ShowCarModelUI();

        _useTime = GameManager.Instance.SelectedMatch.UseTime;  //记录下最大的使用时间
        CameraController.Instance.CarInit();                    //相机信息初始化
    }


    public void Update()
    {
        if (_speedMode && !IsPauseNoteTime)
        {
            // Time.deltaTime is scaled, so it adds nothing while the game is paused with timeScale
            // 0.
            SpeedTimer += Time.deltaTime;
            // Example: with a limit of 60, HeroDie is called on the first frame SpeedTimer reaches
            // 60; in speed mode, entering HeroDie from Gaming calls SpeedModeEndNoteTime, which
            // stops further ticks.
            if (SpeedTimer >= _useTime)
            {
                //玩家死亡
                HeroDie(ePlayerDeadReasonType.eSpeedModeTimeLess);
            }
        }
    }

    public void Destroy()
    {
        // The null test also skips objects Unity has already destroyed, because Unity's ==
        // operator treats them as null.
        foreach (GameObject Go in AllGameBoxAndNPC)
        {
            if (Go != null)
            {
                GameObject.Destroy(Go.gameObject);
            }
        }

        // Only active objects tagged NPCBody are found and destroyed here.
        GameObject[] AllNpcBody = GameObject.FindGameObjectsWithTag("NPCBody");
        for (int i = 0; i < AllNpcBody.Length; i++)
        {
            GameObject.Destroy(AllNpcBody[i]);
        }
        GameObject.Destroy(CarGMObjet);

        if (MapDyn != null)
        {
            GameObject.Destroy(MapDyn.gameObject);
        }

        //clear game ui 
        HideCarModelUI();
    }

    //管理 CarCurrentData
    /// <summary>
    /// 初始化 init CarCurrentData
    /// </summary>
    public void InitCarCurrentData()
    {
        CarCurrentData = new CarCurrentData(GameManager.Instance.SelectedMatch, GameManager.Instance.GMRes);
    }

    //游戏状态机控制
    /// <summary>
    /// 暂停游戏
    /// </summary>
    public void PauseGame()
    {
        // GmStatusItem is indexed by the eGameStatus value cast to int.
        GmStatusController.ChangeGameStatus(GmStatusController.GmStatusItem[(int)eGameStatus.Paused]);
    }

    /// <summary>
    /// 继续游戏
    /// </summary>
    public void ContinueGame()
    {
        GmStatusController.ChangeGameStatus(GmStatusController.GmStatusItem[(int)eGameStatus.Gaming]);
    }

    /// <summary>
    /// 重新开始
    /// </summary>
    public void AfreshGame()
    {
        // Restarts by asking GameManager to start the same selected level, level type and match
        // again.
        GameManager.Instance.StartMatchLevel(GameManager.Instance.SelectedMatchLevel, GameManager.Instance.SelectedMatchLevelType, GameManager.Instance.SelectedMatch);
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    public void BackToMainMenu()
    {
        GameManager.Instance.BackToMainMenu();
    }

    /// <summary>
    ///使用道具进行复活
    /// </summary>
    public void UseReliveProp()
    {
        // In speed mode the timer is restarted before the return to Gaming, and entering Gaming
        // from HeroDie then unpauses the game.
        if (_speedMode)
        {
            SpeedModeStartNoteTime();
        }
        GmStatusController.ChangeGameStatus(GmStatusController.GmStatusItem[(int)eGameStatus.Gaming]);
    }

    /// <summary>
    /// 玩家死亡，记录下分数
    /// </summary>
    public void HeroDie(ePlayerDeadReasonType _PlayerDeadReason = ePlayerDeadReasonType.None)
    {
        // The car is told first, and the reason is stored before the status change so that the
        // HeroDie enter handler can record it.
        CarCurrentData.CarController.PlayerDead();

        _ePlayerDeadReason = _PlayerDeadReason;

        GmStatusController.ChangeGameStatus(GmStatusController.GmStatusItem[(int)eGameStatus.HeroDie]);
    }

    /// <summary>
    /// 成功通关    ,记录 成绩(分数)
    /// </summary>
    public void PassGame()
    {
        // The cast applies before the multiplication, so each whole second left is worth 100
        // points: a limit of 60 and a SpeedTimer of 42.7 give (int)17.3 = 17, and so 1700.
        int score = (int)(_useTime - SpeedTimer) * 100;
        if (_speedMode)
        {
            // Points are added only in speed mode, and only after timing has started.
            if (0 < SpeedTimer)
            {
                GameManager.Instance.PlayerScore += score;
            }
        }

        // Entering Over from Gaming either hands over to the next mode or finishes the match.
        GmStatusController.ChangeGameStatus(GmStatusController.GmStatusItem[(int)eGameStatus.Over]);
    }

    /// <summary>
    /// 设置游戏暂停
    /// </summary>
    /// <param name="pause"></param>
    public void SetGameIsPause(bool pause)
    {
        if (pause)
        {
            // timeScale is global, so this freezes every system that runs on scaled time, not just
            // the car, until it is set back to 1.
            Time.timeScale = 0;
            CarGMObjet.GetComponent<CarController>().enabled = false;
        }
        else
        {
            Time.timeScale = 1;
            CarGMObjet.GetComponent<CarController>().enabled = true;
        }
    }

    /// <summary>
    /// 把物体加入销毁 list 中
    /// </summary>
    /// <param name="_GoList"></param>
    public void AddGameBoxOrNPCInList(List<GameObject> _GoList)
    {
        // i holds the count, taken once before the loop starts.
        for (int i = _GoList.Count, j = 0; j < i; j++)
        {
            if (!AllGameBoxAndNPC.Contains(_GoList[j])) { AllGameBoxAndNPC.Add(_GoList[j]); }
        }
    }

    /// <summary>
    /// 把物体加入销毁 list 中
    /// </summary>
    /// <param name="_GoList"></param>
    public void AddGameBoxOrNPCInList(List<Transform> _GoList)
    {
        for (int i = _GoList.Count, j = 0; j < i; j++)
        {
            // Transforms are stored as their GameObjects, so an object counts as one entry
            // whichever overload added it.
            if (!AllGameBoxAndNPC.Contains(_GoList[j].gameObject)) { AllGameBoxAndNPC.Add(_GoList[j].gameObject); }
        }
    }


    /// <summary>
    /// 开始计时
    /// </summary>
    public void SpeedModeStartNoteTime()
    {
        // Clearing IsPauseNoteTime lets a timer stopped by SpeedModeEndNoteTime carry on without
        // resetting SpeedTimer.
        _speedMode = true;
        IsPauseNoteTime = false;
    }

    /// <summary>
    /// 停止计时
    /// </summary>
    public void SpeedModeEndNoteTime()
    {
        // This only pauses counting; _speedMode and SpeedTimer are left unchanged.
        IsPauseNoteTime = true;
    }

    /// <summary>
    /// 获得 极度模式的秒计数用于单位换算计算
    /// </summary>
    /// <returns></returns>
    public float GetSpeedModeRealTime()
    {
        return SpeedTimer;
    }



    /// <summary>
    /// 玩家使用道具  创建玩家使用道具的接口
    /// </summary>
    public void UsePropMethodByPlayer(PropEntity _PropEntity)
    {
        // Props are used only while the status is Gaming; in any other status, or with a null
        // prop, the call does nothing.
        if (GmStatusController.CurrentStatus == GmStatusController.GmStatusItem[(int)eGameStatus.Gaming] && _PropEntity != null)
        {
            _PropEntity.UseProp();
        }
    }

    /// <summary>
    /// 获取所有的 NPC 信息
    /// </summary>
    public void InitNPCEntity()
    {
        List<NPCEntity> AllItemEntity = new List<NPCEntity>();

        // The array order follows the order in which dicNPCEntity enumerates its pairs.
        foreach (KeyValuePair<string, NPCEntity> Entity in GameSingleton.Instance.dicNPCEntity)
        {
            AllItemEntity.Add(Entity.Value);
        }
        AllNPCEntity = AllItemEntity.ToArray();
    }

    /// <summary>
    /// 隐藏车模式UI
    /// </summary>
    public void HideCarModelUI()
    {
        GameManager.Instance.GameUIController.HideCarModelUI();
    }

    /// <summary>
    /// 显示车模式UI
    /// </summary>
    public void ShowCarModelUI()
    {
        GameManager.Instance.GameUIController.ShowCarModelUI();
    }

    /// <summary>
    /// 显示增加血量道具UI
    /// </summary>
    public void ShowAddHpPropUI()
    {
        GameManager.Instance.GameUIController.CarUI.ShowAddPropUI();
    }

    /// <summary>
    /// 隐藏增加血量道具UI
    /// </summary>
    public void HideAddHpPropUI()
    {
        GameManager.Instance.GameUIController.CarUI.HideAddPropUI();
    }

    /// <summary>
    /// 更新增加血量道具值
    /// </summary>
    public void UpdateAddHpPropUI(float _CurrentHp, float _MaxHp)
    {
        GameManager.Instance.GameUIController.CarUI.UpdateAddPropUI(_CurrentHp, _MaxHp);
    }

    /// <summary>
    /// 更新主角 HP
    /// </summary>
    /// <param name="_CurrentHp"></param>
    /// <param name="_MaxHp"></param>
    public void UpdateHeroHPUI(float _CurrentHp, float _MaxHp)
    {
        GameManager.Instance.GameUIController.CarUI.UpdateHeroHpUI(_CurrentHp, _MaxHp);
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    public void RealStartGame()
    {
        // The UI tween starts before the status moves to Gaming.
        GameManager.Instance.GameUIController.CarUI.ShowUITweenMethod();

        GmStatusController.ChangeGameStatus(GmStatusController.GmStatusItem[(int)eGameStatus.Gaming]);
    }


    //游戏状态控制

    /// <summary>
    /// 状态 控制初始化
    /// </summary>
    public void InitGameStatus()
    {
        // A new state machine replaces any earlier one, and every status gets its enter and leave
        // handlers before SetOK is called.
        GmStatusController = new GameStatusController();
        GmStatusController.OnEnter_GmStatusIdle += OnEnter_GmStatusIdle;
        GmStatusController.OnLeave_GmStatusIdle += OnLeave_GmStatusIdle;

        GmStatusController.OnEnter_GmStatusGaming += OnEnter_GmStatusGaming;
        GmStatusController.OnLeave_GmStatusGaming += OnLeave_GmStatusGaming;

        GmStatusController.OnEnter_GmStatusPaused += OnEnter_GmStatusPaused;
        GmStatusController.OnLeave_GmStatusPaused += OnLeave_GmStatusPaused;

        GmStatusController.OnEnter_GmStatusOver += OnEnter_GmStatusOver;
        GmStatusController.OnLeave_GmStatusOver += OnLeave_GmStatusOver;

        GmStatusController.OnEnter_GmStatusHeroDie += OnEnter_GmStatusHeroDie;
        GmStatusController.OnLeave_GmStatusHeroDie += OnLeave_GmStatusHeroDie;

        GmStatusController.SetOK();
    }

    #region
    /// <summary>
    /// 状态机创建 GmStatusIdle 状态
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="From"></param>
    public void OnEnter_GmStatusIdle(object sender, GameStatusItem From)
    {
        // The car cannot be controlled until the first move into Gaming.
        CarGMObjet.GetComponent<CarController>().enabled = false;
    }

    public void OnLeave_GmStatusIdle(object sender, GameStatusItem To)
    {

    }
    #endregion

    #region
    /// <summary>
    /// 状态机创建 GmStatusGaming 状态
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="From"></param>
    public void OnEnter_GmStatusGaming(object sender, GameStatusItem From)
    {
        // What happens depends on the status being left: coming from Idle is the first start,
        // while coming from Paused or HeroDie unpauses the game.
        switch (From.StatusType)
        {
            case eGameStatus.Idle:
                //第一次进行游戏
                CarGMObjet.GetComponent<CarController>().enabled = true;
                // The timer starts on the first entry only for Speed matches.
                if (CarCurrentData.PlayMode == eMatchPlayMode.Speed)
                {
                    SpeedModeStartNoteTime();
                }
                break;
            case eGameStatus.Paused:
                //我需要进行游戏
                SetGameIsPause(false);
                break;
            case eGameStatus.HeroDie:
                //进行复活
                SetGameIsPause(false);
                break;
            default:
                break;
        }



        // This runs on every entry into Gaming, whatever status came before.
        TutorialSingleton.Instance.StartGameTheCourse(14);
    }

    public void OnLeave_GmStatusGaming(object sender, GameStatusItem To)
    {

    }
    #endregion

    #region
    /// <summary>
    /// 状态机创建 GmStatusPaused 状态
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="From"></param>
    public void OnEnter_GmStatusPaused(object sender, GameStatusItem From)
    {
        SetGameIsPause(true);
    }

    public void OnLeave_GmStatusPaused(object sender, GameStatusItem To)
    {

    }
    #endregion

    #region
    /// <summary>
    /// 状态机创建 GmStatusOver 状态
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="From"></param>
    public void OnEnter_GmStatusOver(object sender, GameStatusItem From)
    {
        // Only a finish reached from Gaming does anything; EarlyCar matches go on to another mode
        // instead of ending.
        switch (From.StatusType)
        {
            case eGameStatus.Gaming:
                //切换界面 （切换车模式和枪战模式）
                if (GameManager.Instance.SelectedMatch.PlayType == eMatchLevelPlayType.EarlyCar)
                {
                    GameManager.Instance.ChangeModeCtrl();
                }
                else
                {
                    GameManager.Instance.PassGame();
                }
                break;
            default:
                break;
        }
    }

    public void OnLeave_GmStatusOver(object sender, GameStatusItem To)
    {

    }
    #endregion

    #region
    /// <summary>
    /// 状态机创建 GmStatus 状态
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="From"></param>
    public void OnEnter_GmStatusHeroDie(object sender, GameStatusItem From)
    {
        switch (From.StatusType)
        {
            case eGameStatus.Gaming:
                // The game is frozen first, then the speed timer is stopped, and only then is the
                // result recorded.
                SetGameIsPause(true);
                if (CarCurrentData.PlayMode == eMatchPlayMode.Speed)
                {
                    SpeedModeEndNoteTime();
                }
                RealNoteGameData();
                break;
            default:
                break;
        }
    }

    public void OnLeave_GmStatusHeroDie(object sender, GameStatusItem To)
    {

    }
    #endregion


    /// <summary>
    /// 记录数据
    /// </summary>
    private void RealNoteGameData()
    {
        // Called only from the HeroDie handler; it passes false along with the reason that HeroDie
        // stored.
        GameManager.Instance.StatementGameDataMethod(false, _ePlayerDeadReason);
    }
}
