/*
 * Runs one gun-mode round as a plain class whose Awake, Start, Update and Destroy are called from
 * outside in that order, like MonoBehaviour hooks. Awake builds the list of owned guns and spawns
 * the current gun model under a new parent carrying GunController and GunAudioCtr. Start prepares
 * spawning, the NPC target position, the match data and the UI, then builds the state machine. The
 * flow runs through that machine: entering Idle plays a camera path whose end switches to Gaming,
 * Gaming starts monster spawning and the survival timer, Paused and HeroDie freeze time and NPCs,
 * and Over hands control back to GameManager. Update counts survival time, and Destroy removes
 * NPCs, the gun, the car and leftover UI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GunModeController
{
    private GameObject GunGmObjectParent;//父节点
    public GameObject GunGMObjet;//当前的枪的模型              	
    /// <summary>
    /// Guns the player owns, in HeroEntity order; _currentIndex points into this list for
    /// previous/next cycling.
    /// </summary>
    private List<GunEntity> _myGunList;
    
    /// <summary>
    /// Iterated by the pause, continue, show/hide, kill and destroy methods. This class never adds
    /// to it.
    /// </summary>
    public List<NPCController> AllNPCController = new List<NPCController>();
    public List<GameBox_RemoteNPCWeapon> AllNPCWeapon = new List<GameBox_RemoteNPCWeapon>();
    public WayPointManager[] GunLessAllSpawnPoints; //非武器模式下所有的出生点
    public WayPointManager CurrentView;

    public List<NPCEntity> NPCEntityList = new List<NPCEntity>();
    /// <summary>
    /// Position NPCs head toward. It is set from the camera in Start, replaced by ChangePos, and
    /// reset to the camera point by UpdateNPCTargetPosition.
    /// </summary>
    public Vector3 Pos = Vector3.zero;
    private Vector3 _curentSpawnPoint = Vector3.zero;

    public bool IsUseChangePosProp = false;  //是否使用剥夺的方式
    public GunCurrentData GunCurrentData; //武器模式下当前关卡的全局数据
    private bool _isInstanteNPC = false; //是否开始生怪

    /// <summary>
    /// Seconds left below which Update triggers the end-of-survival sound and UI countdown, on
    /// every frame until time runs out.
    /// </summary>
    private float _backToTime = 10F;
    public GameStatusController GmStatusController;
    //---------------------------------
    private int _currentIndex = 0;
    private GroupsFactory _groupsFactory;
    private GunController _gunCtr;

    //------------------------------
    //另外的数据
    private float _surviveTime = 0.0f;
    private float _needTime = 0.0f;

    private ePlayerDeadReasonType _playerDeadReasonType = ePlayerDeadReasonType.eHpLowZero;
    private GameObject _carMode;

    #region 公有的方法

    /// <summary>
    /// Builds _myGunList and GunGMObjet, which UpdateGunModelByIndex later relies on.
    /// </summary>
    public void Awake()
    {
        //初始化自己发射时的枪
        InitMyGunList();
        //初始化枪
        InitGun();
    }

    /// <summary>
    /// Order matters here. Pos is copied after the camera update so it reflects the new camera
    /// position, and InitNPCAbout creates GunCurrentData, which Update and the Gaming handler read.
    /// InitGameStatus comes after the UI is shown, so state handlers find everything in place.
    /// </summary>
    public void Start()
    {
        //默认生怪
        NPCSpawnCtr.Instance.Init();
        //初始目的地摄像机位置
        this.UpdateGameCamer();
        Pos = GameManager.Instance.GameCamera.transform.position;

        //NPC初始化
        InitNPCAbout();

        InitNPCEntity();

        GameManager.Instance.GameUIController.ShowGunModelUI();

        InitGameStatus();

        _surviveTime = GameManager.Instance.SelectedMatch.SurviveTime;
        
    }

    /// <summary>
    /// Update needs Start to have run, because GunCurrentData is null before it. Example: with
    /// _surviveTime 60 and the timer at 52, _needTime is 8, which is below 10, so the warning plays
    /// this frame.
    /// </summary>
    public void Update()
    {
        if (GunCurrentData.IsSurviveMode && !GunCurrentData.IsPauseTimer)
        {
            GunCurrentData.SurviveTimer = GunCurrentData.SurviveTimer + Time.deltaTime;
            if (GunCurrentData.SurviveTimer >= _surviveTime)
            {
                PassGame();
                GunCurrentData.SurviveTimer = 0;
                GunCurrentData.IsSurviveMode = false;
            }
            // This is computed after a possible reset. On the finishing frame the timer is 0, so
            // _needTime equals _surviveTime and the warning branch is skipped.
            _needTime = _surviveTime - GunCurrentData.SurviveTimer;
            if (_needTime < _backToTime)
            {
                GunController.Instance.AudioCtr.PlaySurvivieAtOneEnd();
                GameManager.Instance.GameUIController.GunUI.TimeQuitEnd();
            }
        }
    }

    /// <summary>
    /// NPCs are removed twice over: once through the tracked list, and once by scanning the scene
    /// for the NPCBody tag.
    /// </summary>
    public void Destroy()
    {
        GameManager.Instance.GameUIController.HideGunModelUI();

        foreach(NPCController _NPCController in AllNPCController)
        {
            if(_NPCController!=null )
            {
                _NPCController.DestroySelfBecauseChangeMode();
            }
        }

        // This catches tagged NPC bodies whether or not they appear in AllNPCController.
        GameObject[] Allbodys = GameObject.FindGameObjectsWithTag("NPCBody");
        NPCController NpcController = null;
        for(int i=0;i<Allbodys.Length;i++)
        {
            NpcController = Allbodys[i].GetComponent<NPCController>();
            if(NpcController!=null)
            {
                NpcController.DestroySelfBecauseChangeMode();
            }
        }

        if (GunGmObjectParent != null)
        {
            UnityEngine.Object.Destroy(GunGmObjectParent.gameObject);
        }
        GameManager.Instance.GameUIController.HideGunModelUI();
        UnityEngine.Object.Destroy(NPCSpawnCtr.Instance);
        UnityEngine.Object.DestroyObject(_carMode);

        GameObject FadeMask = GameObject.Find("iTween Camera Fade");
        if (FadeMask!=null )
        {
            UnityEngine.Object.DestroyObject(FadeMask);
        }
        // Removes floating NPC HP info objects still present in the scene.
        NPCTopHpInfo[] TopInfos=GameObject.FindObjectsOfType<NPCTopHpInfo>();
        int TopInfoCount = TopInfos.Length;
        for(int i=0;i<TopInfoCount;i++)
        {
            if(TopInfos[i]!=null)
            {
                UnityEngine.Object.DestroyObject(TopInfos[i].gameObject );
            }
        }
    }

    /// <summary>
    /// The god flag is cleared before the Over transition that settles the match.
    /// </summary>
    public void LiveModePathFinshCallBackMethod()
    {
        //结算
        GameManager.Instance.PlayerIsGod = false;
        PassGame();
    }
    private void InitNPCAbout()
    {
        GunCurrentData = new GunCurrentData(GameManager.Instance.SelectedMatch); 
    }

    public void InitNPCEntity()
    {
        foreach(KeyValuePair<string ,NPCEntity> _Value in GameSingleton.Instance.dicNPCEntity)
        {
            NPCEntityList.Add(_Value.Value);
        }
    }

    /// <summary>
    /// Example: if the owned guns are A, B and C and the current gun is B, _currentIndex becomes 1.
    /// If the current gun's ResName matches none of them, _currentIndex keeps its previous value.
    /// </summary>
    public void InitMyGunList()
    {
        _myGunList = new List<GunEntity>();
        foreach (GunEntity _Gun in HeroEntity.Instance.MyGunList)
        {
            if (_Gun.IsPlayerGeted)
            {
                _myGunList.Add(_Gun);
            }
        }

        for (int i = 0; i < _myGunList.Count; i++)
        {
            if (_myGunList[i].ResName == HeroEntity.Instance.CurrentGun.ResName)
            {
                _currentIndex = i;
                break;
            }
        }
    }

    /// <summary>
    /// The model keeps the prefab's scale. Its transform is passed to the new GunController through
    /// UpdateModel.
    /// </summary>
    private void InitGun()
    {
        GunGmObjectParent = new GameObject("GunGmObjectParent");
        GunEntity _Gun = HeroEntity.Instance.CurrentGun;
        GunGMObjet = GameObject.Instantiate(_Gun.GunPrefbsObject) as GameObject;
        GunGMObjet.transform.localScale = _Gun.GunPrefbsObject.transform.localScale;
        _gunCtr = GunGmObjectParent.AddComponent<GunController>();

        GunGmObjectParent.AddComponent<GunAudioCtr>();

        _gunCtr.UpdateModel(GunGMObjet.transform);

    }

    /// <summary>
    /// State items are looked up by casting eGameStatus to an index into GmStatusItem.
    /// </summary>
    public void PauseGame()
    {
        GmStatusController.ChangeGameStatus(GmStatusController.GmStatusItem[(int)eGameStatus.Paused]);
    }

    public void ContinueGame()
    {
        GmStatusController.ChangeGameStatus(GmStatusController.GmStatusItem[(int)eGameStatus.Gaming]);
    }

    /// <summary>
    /// Restarts with the same level, level type and match already selected.
    /// </summary>
    public void AfreshGame()
    {
        GameManager.Instance.StartMatchLevel(GameManager.Instance.SelectedMatchLevel, GameManager.Instance.SelectedMatchLevelType, GameManager.Instance.SelectedMatch);

    }

    public void BackToMainMenu()
    {
        GameManager.Instance.BackToMainMenu();
    }

    /// <summary>
    /// Freezes only the survival count in Update; the game state is left unchanged.
    /// </summary>
    public void PauseLiveTimeRun()
    {
        GunCurrentData.IsPauseTimer = true;
    }


    public void ContinueLiveTimeRun()
    {
        GunCurrentData.IsPauseTimer = false;
    }

    /// <summary>
    /// Moving from HeroDie to Gaming unpauses time and NPCs through OnEnter_GmStatusGaming.
    /// </summary>
    public void UseReliveProp()
    {
        GmStatusController.ChangeGameStatus(GmStatusController.GmStatusItem[(int)eGameStatus.Gaming]);
    }

    /// <summary>
    /// The reason is stored before the state change, because OnEnter_GmStatusHeroDie passes it on
    /// through RealNoteGameData.
    /// </summary>
    public void HeroDie(ePlayerDeadReasonType _PlayerDeadReasonType)
    {
        _playerDeadReasonType = _PlayerDeadReasonType;

        GmStatusController.ChangeGameStatus(GmStatusController.GmStatusItem[(int)eGameStatus.HeroDie]);
        //死亡的动画
        GunController.Instance.PlayerDead();
    }

    /// <summary>
    /// The index may go to -1 here; UpdateGunModelByIndex wraps it.
    /// </summary>
    public void PreOnClickMethod(UIButton _GunIconBtn)
    {
        _currentIndex--;
        UpdateGunModelByIndex(_currentIndex, _GunIconBtn);
        
    }

    public void NextOnClickMethod(UIButton _GunIconBtn)
    {
        _currentIndex++;
        UpdateGunModelByIndex(_currentIndex, _GunIconBtn);
    }


    /// <summary>
    /// OnEnter_GmStatusOver acts only when the previous state was Gaming.
    /// </summary>
    public void PassGame()
    {
        _isInstanteNPC = false;

        GmStatusController.ChangeGameStatus(GmStatusController.GmStatusItem[(int)eGameStatus.Over]);
    }

    /// <summary>
    /// The wrap works on _currentIndex, not on the index argument. Example with 3 guns: -1 becomes
    /// 2, and 3 becomes 0.
    /// </summary>
    public void UpdateGunModelByIndex(float index, UIButton _UIButton)
    {
        if (_currentIndex < 0)
        {
            _currentIndex = _currentIndex + _myGunList.Count;
        }
        else if (_currentIndex >= _myGunList.Count)
        {
            _currentIndex = _currentIndex % (_myGunList.Count);
        }

        GunEntity _Gun = _myGunList[_currentIndex];

        HeroEntity.Instance.CurrentGun = _Gun;

        if (GunGMObjet != null)
        {
            foreach (GunEntity Entity in _myGunList)
            {
                // The shown gun is found by Unity's "(Clone)" name suffix. The sum of
                // GunCurrentBulletNum and GunCartridge is then saved as Cartridge in that gun's
                // config for its current level.
                if (Entity.ResName + "(Clone)" == GunGMObjet.name)
                {
                    GunController _GunCtl =  GunGMObjet.transform.parent.GetComponent<GunController>();
                    Entity.dicGunConfig[Entity.Level].Cartridge = _GunCtl.GunCurrentBulletNum + _GunCtl.GunCartridge;    
                }
            }           
           // Object.Destroy is deferred to the end of the frame, so the old model still exists
           // while the new one is created.
           UnityEngine.Object.Destroy(GunGMObjet);
        }
        GunGMObjet = GameObject.Instantiate(_Gun.GunPrefbsObject) as GameObject;

        // The controller gets the new GunEntity before the new model transform.
        GunController.Instance.UpdateCurrentGun(_Gun);

        GunGMObjet.transform.localScale = _Gun.GunPrefbsObject.transform.localScale;
        GunController.Instance.UpdateModel(GunGMObjet.transform);
       
        // All four button states use the icon, so it looks the same whether hovered, pressed or
        // disabled.
        _UIButton.normalSprite = _Gun.SpriteName;
        _UIButton.hoverSprite = _Gun.SpriteName;
        _UIButton.pressedSprite = _Gun.SpriteName;
        _UIButton.disabledSprite = _Gun.SpriteName;

    }

    /// <summary>
    /// Props take effect only while Gaming; in any other state they are ignored.
    /// </summary>
    public void UsePropMethodByPlayer(PropEntity _PropEntity)
    {
        if (GmStatusController.CurrentStatus == GmStatusController.GmStatusItem[(int)eGameStatus.Gaming])
        {
            _PropEntity.UseProp();
        }
    }

    /// <summary>
    /// Both loops work on copies made first, so they stay valid if NPCBoom or DestoryGo change the
    /// original lists. Only NPCs flagged awake are exploded, while every tracked NPC weapon is
    /// destroyed.
    /// </summary>
    public void KillAllNPC()
    {

        List<NPCController> awakeList = new List<NPCController>();
        NPCController[] list = AllNPCController.ToArray();
        foreach (NPCController nControl in list)
        {
            if (nControl.awake)
            {
                awakeList.Add(nControl);
            }
        }
        foreach (NPCController nControl in awakeList)
        {
            nControl.NPCBoom();
        }

        List<GameBox_RemoteNPCWeapon> NPCWeaponList = new List<GameBox_RemoteNPCWeapon>();
        int WeaponCount = AllNPCWeapon.Count;
        for (int i = 0; i < WeaponCount; i++)
        {
            NPCWeaponList.Add(AllNPCWeapon[i]);
        }
        for (int i = 0; i < WeaponCount; i++)
        {
            NPCWeaponList[i].DestoryGo();
        }
    }

    /// <summary>
    /// Returns how many NPCs were in the list at call time. SendMessage with default options logs
    /// an error for any NPC without a DestroyNoReason handler.
    /// </summary>
    public int DestroyAllNPC()
    {
        int count = 0;

        List<NPCController> tempList = new List<NPCController>();
        foreach (NPCController nControl in AllNPCController)
        {
            tempList.Add(nControl);
        }
        
        foreach (NPCController nControl in tempList)
        {
            count++;
            nControl.gameObject.SendMessage("DestroyNoReason");
        }

        return count;
    }

    /// <summary>
    /// Sets the override target. RecoverPos clears the flag and resets Pos to the camera point.
    /// </summary>
    public void ChangePos(Vector3 _Pos)
    {
        Pos = _Pos;
        IsUseChangePosProp = true;
    }

    public void RecoverPos()
    {
        IsUseChangePosProp = false;
        //所有NPC都朝向当前的进入的点目的位置移动
        UpdateNPCTargetPosition();

    }

    public void PauseAllNPC()
    {
        foreach (NPCController _NPCController in AllNPCController)
        {
            if (_NPCController != null)
            {
                _NPCController.Pause();
            }
        }
    }

    public void ContinueAllNpc()
    {
        foreach(NPCController _NPCController in AllNPCController)
        {
            if(_NPCController!=null )
            {
                _NPCController.Continue();
            }
        }
    }

    /// <summary>
    /// Hidden NPCs are also paused, and shown ones resumed.
    /// </summary>
    public void ShowAndHideAllNPC(bool _Value)
    {
        foreach (NPCController _NPCController in AllNPCController)
        {
            _NPCController.ShowOrHideNPC(_Value);
            if (_Value)
            {
                _NPCController.Continue();
            }
            else
            {
                _NPCController.Pause();
            }
        }
    }

    /// <summary>
    /// EndCameraPathAnim is handed over as the completion callback.
    /// </summary>
    public void StartCameraPathAnim()
    {
        //开始的时候是iTWeen的Path
        NPCSpawnCtr.Instance.StartGunModeCameraPathAnim(EndCameraPathAnim);
    }

    /// <summary>
    /// This Idle-to-Gaming transition triggers the Idle branch of OnEnter_GmStatusGaming, which
    /// starts spawning.
    /// </summary>
    private void EndCameraPathAnim()
    {
        GunController.Instance.PlayGunChangeBulletAnimation();
        GmStatusController.ChangeGameStatus(GmStatusController.GmStatusItem[(int)eGameStatus.Gaming]);

        GameManager.Instance.GameUIController.GunUI.ShowUITweenMethod();
    }

    /// <summary>
    /// A timeScale of 0 also makes Time.deltaTime 0, so the survival timer in Update stops counting
    /// while paused.
    /// </summary>
    public void SetGameIsPause(bool pause)
    {
        if (pause)
        {
            Time.timeScale = 0;
            PauseAllNPC();
            GunController.Instance.enabled = false;
        }
        else
        {
            Time.timeScale = 1;
            GunController.Instance.enabled = true;
            ContinueAllNpc();
        }
    }

    public void UpdateGameCamer()
    {
        CameraController.Instance.UpdateCameraInfo();
    }

    public void UpdateNPCTargetPosition()
    {
        Pos = NPCSpawnCtr.Instance.PointDic[ePointType.eCameraPoint].position;
    }
    /// <summary>
    /// Places the current car at the object tagged LiveCarPoint. The car is kept in _carMode so
    /// Destroy can remove it.
    /// </summary>
    public void AddCurrentCarInTargetPoint()
    {
        Transform _liveCarPoint = GameObject.FindGameObjectWithTag("LiveCarPoint").transform;
        GameObject _car = GameObject.Instantiate(HeroEntity.Instance.CurrentCar.CarPrefbsObject) as GameObject;
        _car.transform.position = _liveCarPoint.position;
        _car.transform.rotation = _liveCarPoint.rotation;
        CarParticleCtr _CarParticleCTR = _car.AddComponent<CarParticleCtr>();
        _CarParticleCTR.SetCarEntity(HeroEntity.Instance.CurrentCar.ResName);
        _carMode = _car;
    }

    public void ShowAddHpPropUI()
    {
        GameUIController.Instance.GunUI.ShowPropHp();
    }

    public void HideAddHpPropUI()
    {
        GameUIController.Instance.GunUI.HidePropHp();
    }

    public void UpdateAddHpPropUI(float _CurrentHp, float _MaxHp)
    {
        GameUIController.Instance.GunUI.UpdatePropHp(_CurrentHp, _MaxHp);
    }

    public void UpdateHeroHPUI(float _CurrentHp, float _MaxHp)
    {
        GameUIController.Instance.GunUI.UpdateHeroHp(_CurrentHp, _MaxHp);
    }


    #endregion
    //-----------------------------------------------以下是游戏的状态

    #region  游戏的状态
    public void InitGameStatus()
    {
        // Handlers are attached before SetOK, so any transition it triggers reaches them.
        GmStatusController = new GameStatusController();
        GmStatusController.OnEnter_GmStatusIdle += new EventHandler<GameStatusItem>(OnEnter_GmStatusIdle);
        GmStatusController.OnLeave_GmStatusIdle += new EventHandler<GameStatusItem>(OnLeave_GmStatusIdle);
        GmStatusController.OnEnter_GmStatusGaming += new EventHandler<GameStatusItem>(OnEnter_GmStatusGaming);
        GmStatusController.OnLeave_GmStatusGaming += new EventHandler<GameStatusItem>(OnLeave_GmStatusGaming);
        GmStatusController.OnEnter_GmStatusPaused += new EventHandler<GameStatusItem>(OnEnter_GmStatusPaused);
        GmStatusController.OnLeave_GmStatusPaused += new EventHandler<GameStatusItem>(OnLeave_GmStatusPaused);
        GmStatusController.OnEnter_GmStatusOver += new EventHandler<GameStatusItem>(OnEnter_GmStatusOver);
        GmStatusController.OnLeave_GmStatusOver += new EventHandler<GameStatusItem>(OnLeave_GmStatusOver);
        GmStatusController.OnEnter_GmStatusHeroDie += new EventHandler<GameStatusItem>(OnEnter_GmStatusHeroDie);
        GmStatusController.OnLeave_GmStatusHeroDie += new EventHandler<GameStatusItem>(OnLeave_GmStatusHeroDie);

        GmStatusController.SetOK();
    }

    //init 状态的时候
    public void OnEnter_GmStatusIdle(object sender, GameStatusItem From)
    {
        GunController.Instance.enabled = false;
        
        StartCameraPathAnim();
    }

    public void OnLeave_GmStatusIdle(object sender, GameStatusItem To)
    {
    }

    /// <summary>
    /// What happens depends on the previous state: from Idle the round starts, and in Live play
    /// mode the survival timer begins; from HeroDie or Paused the game is unpaused.
    /// </summary>
    public void OnEnter_GmStatusGaming(object sender, GameStatusItem From)
    {
        switch (From.StatusType)
        {
            case eGameStatus.Idle:
                {
                    //游戏刚刚开始的时候 npc开始移动
                    GunController.Instance.enabled = true;
                    NPCSpawnCtr.Instance.StartInstantiateMonster(false);
                    //直接进入游戏
                    if (GunCurrentData.PlayMode == eMatchPlayMode.Live)
                    {
                        GunCurrentData.IsSurviveMode = true;
                    }

                }
                break;
            case eGameStatus.HeroDie:
                {
                    //复活
                    SetGameIsPause(false);
                }
                break;
            case eGameStatus.Paused:
                {
                    SetGameIsPause(false);

                }
                break;
            default:
                {

                }
                break;
        }
    }

    public void OnLeave_GmStatusGaming(object sender, GameStatusItem To)
    {
    }

    public void OnEnter_GmStatusPaused(object sender, GameStatusItem From)
    {

        // Pausing only takes effect when coming from Gaming.
        if (From == GmStatusController.GmStatusItem[(int)eGameStatus.Gaming])
        {
            //暂停
            SetGameIsPause(true);
        }
    }
    public void OnLeave_GmStatusPaused(object sender, GameStatusItem To)
    {
    }

    public void OnEnter_GmStatusOver(object sender, GameStatusItem From)
    {
        
        // When coming from Gaming, EarlyGun matches switch mode through ChangeModeCtrl and all
        // other matches are settled with GameManager.PassGame. Other previous states do nothing.
        switch (From.StatusType)
        {
            case eGameStatus.Gaming:
                {
                    if (GameManager.Instance.SelectedMatch.PlayType == eMatchLevelPlayType.EarlyGun)
                    {
                        GameManager.Instance.ChangeModeCtrl();
                    }
                    else
                    {
                        GameManager.Instance.PassGame();
                    }
                }
                break;
        }
    }
    public void OnLeave_GmStatusOver(object sender, GameStatusItem To)
    {
    }

    /// <summary>
    /// A death during Gaming freezes the game and then records the result.
    /// </summary>
    public void OnEnter_GmStatusHeroDie(object sender, GameStatusItem From)
    {
        switch (From.StatusType)
        {
            case eGameStatus.Gaming:
                {
                    SetGameIsPause(true);

                    RealNoteGameData();

                }
                break;
            default:
                {

                }
                break;
        }
    }
    public void OnLeave_GmStatusHeroDie(object sender, GameStatusItem To)
    {
    }

    #endregion

    /// <summary>
    /// Reports false together with the death reason that HeroDie stored.
    /// </summary>
    private void RealNoteGameData()
    {
        GameManager.Instance.StatementGameDataMethod(false, _playerDeadReasonType);
    }

}
