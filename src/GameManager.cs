using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's own start and the level in play. The start makes it once; it keeps itself across
/// loads and, on each scene load, creates what that scene holds of the game's scripts: the menu, the
/// loading screen or a level. In a level it owns the mode's controller (CarModeCtrl or GunModeCtrl,
/// plain classes it drives: Awake and Start when made, Update each frame, Destroy at the end), the
/// player's HP and score and the level's counters; at the end it keeps the results in HeroEntity and
/// reopens the menu on the screen the IsShow*Widget flags name.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    /// <summary>
    /// The menu scene, which the start loads first.
    /// </summary>
    public const string MainMenuScene = "BeforeInGame";
    private const string LoadingScene = "DynLoadingScenes";

    /// <summary>
    /// Share of the max HP at and under which the low-HP warning plays.
    /// </summary>
    private const float HpVeryLowRate = 0.2f;

    /// <summary>
    /// Track sections an endless car run has reached when it turns middle, then high, difficulty.
    /// </summary>
    private const int MiddleRound = 3;
    private const int HightRound = 6;

    #region 模式
    public CarModeController CarModeCtrl;
    public GunModeController GunModeCtrl;
    public GameResource GMRes;
    public GameUIController GameUIController;
    public GameObject GameCamera;

    /// <summary>
    /// The game camera's field of view, and the narrower ones a gun zooms to while aiming (arrow
    /// guns, and automatic guns).
    /// </summary>
    public float GameCameraNormalFieldofView = 60f;
    public float GameCameraNeedFieldofView = 30f;
    public float GameCameraAutoNeedFieldofView = 45f;
    #endregion

    #region 选中的关卡
    public int SelectedMatchLevel;
    public eMatchLevelType SelectedMatchLevelType;
    public MatchLevel SelectedMatch;

    /// <summary>
    /// Which menu screen the menu opens on when a level ends; all false opens the home page.
    /// </summary>
    public bool IsShowCarParkWidget;
    public bool IsShowPropSelectWidget;
    public bool IsShowMapSelectWidget;
    public bool IsShowGiftWidget;
    #endregion

    #region 关卡数据
    public int TheLevelAllKillNPCCount;
    public int TheLevelHitObstacleNum;
    public int TheLevelHitGoodsNum;
    /// <summary>
    /// HeroDie once the player gave up at the revive offer.
    /// </summary>
    public eGameStatus TheLevelGameStatus;
    public bool PlayerIsGod;

    /// <summary>
    /// The extra-HP prop's pool: it takes the hits before the player's HP does.
    /// </summary>
    public float PropHp;
    public float CurrentPropHp;

    /// <summary>
    /// Props multiply these: the coins paid for the level's score, and the level's final score.
    /// </summary>
    public float GetGoldCoinScale = 1f;
    public float GetLastScoresScale = 1f;

    private int _playerScore;
    private float _maxHp;
    private float _currentHp;
    /// <summary>
    /// Set when a level starts: the next load of its scene builds the level.
    /// </summary>
    private bool _isLevelToLoad;
    /// <summary>
    /// The revive offer is open; the next statement call is its answer.
    /// </summary>
    private bool _isWaitRelive;
    #endregion

    public int PlayerScore
    {
        get { return _playerScore; }
        set
        {
            _playerScore = value;
            if (GameUIController != null)
            {
                GameUIController.UpdatePlayerScore();
            }
        }
    }

    /// <summary>
    /// The current car's config for its level (a car of level 0 shows its level-1 config, as the
    /// garage does).
    /// </summary>
    public CarConfig CurrentCarConfig
    {
        get
        {
            CarEntity tempCar = HeroEntity.Instance.CurrentCar;
            return tempCar.DicCarConfig[System.Math.Max(tempCar.Level, 1)];
        }
    }

    public bool IsEnterMiddle
    {
        get
        {
            int tempRound = GetEndLessRound();
            return tempRound >= MiddleRound && tempRound < HightRound;
        }
    }

    public bool IsEnterHight
    {
        get { return GetEndLessRound() >= HightRound; }
    }

    private void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    private void Update()
    {
        if (CarModeCtrl != null)
        {
            CarModeCtrl.Update();
        }
        if (GunModeCtrl != null)
        {
            GunModeCtrl.Update();
        }
    }

    private void OnLevelWasLoaded(int _Level)
    {
        string tempScene = Application.loadedLevelName;
        if (tempScene == MainMenuScene)
        {
            CreateMenu();
        }
        else if (tempScene == LoadingScene)
        {
            // The loading screen's widget (bar, message) is the prefab the scene holds.
            GameObject tempUIRoot = GameObject.Find("UI Root");
            NGUITools.AddChild(tempUIRoot, Resources.Load<GameObject>("UI/DynLoadingScenes/LoadingScenesWidget")).name = "LoadingScenesWidget";
            tempUIRoot.AddComponent<DynLoadScenesCtr>();
        }
        else if (_isLevelToLoad && SelectedMatch != null && tempScene == SelectedMatch.SceneName)
        {
            CreateLevel();
        }
    }

    #region 场景
    private void CreateMenu()
    {
        GameObject.Find("UI Root/TopWidget").AddComponent<TopWidget>();
        GameObject tempMenu = new GameObject("BeforeInGameController");
        // The sound controller comes first: the menu controller takes it in its Awake. It plays the
        // menu music in its Start, before the menu controller's Start reads the settings, so they
        // are read here.
        SetUpGameSingleton.Instance.Get();
        tempMenu.AddComponent<BeforeInGameSoundCtr>();
        tempMenu.AddComponent<BeforeInGameController>();
    }

    /// <summary>
    /// The level's scripts, then the mode's controller by the level's play type, the level music
    /// and the props the player took into the level.
    /// </summary>
    private void CreateLevel()
    {
        _isLevelToLoad = false;

        GameObject tempRes = new GameObject("GameResource");
        GMRes = tempRes.AddComponent<GameResource>();
        tempRes.AddComponent<PoolCtr>();
        tempRes.AddComponent<GameSoundCtr>();
        tempRes.AddComponent<GameParticleCtr>();

        // The scene's UI root carries NGUI's UIRoot (the NPCs' HP bars look it up); the game camera
        // carries a gun mount per gun, which the gun model follows.
        GameObject tempUIRoot = GameObject.Find("UI Root");
        tempUIRoot.AddComponent<UIRoot>();
        GameUIController = tempUIRoot.AddComponent<GameUIController>();
        GameCamera = Camera.main.gameObject;
        foreach (string tempGun in GameSingleton.Instance.dicGunEntity.Keys)
        {
            GameCamera.transform.FindChild("GunChangeBulletPoint/" + tempGun);
        }
        GameCamera.AddComponent<CameraController>();
        GameCameraNormalFieldofView = GameCamera.GetComponent<Camera>().fieldOfView;

        if (SelectedMatch.PlayType != eMatchLevelPlayType.OnlyCar)
        {
            tempRes.AddComponent<BulletPoolMng>();
            tempRes.AddComponent<ShootingEffectCtr>();
            GameCamera.AddComponent<GunParticlesCtr>();
            GameObject.Find("UI Root/GunShootIcon").AddComponent<GunShootIconCtr>();
            GameObject.FindGameObjectWithTag("GunPoints").AddComponent<PathCtr>();
        }

        _maxHp = CurrentCarConfig.RedValue;
        _currentHp = _maxHp;
        TheLevelGameStatus = eGameStatus.Gaming;

        if (SelectedMatch.PlayType == eMatchLevelPlayType.OnlyGun || SelectedMatch.PlayType == eMatchLevelPlayType.EarlyGun)
        {
            CreateGunMode();
        }
        else
        {
            CreateCarMode();
        }
        UpdateHpUI();

        GameSoundCtr.Instance.PlayLevelBgClip();
        GameSoundCtr.Instance.PlayLevelEffectBgClip(SelectedMatch.SceneName);

        foreach (PropEntity tempProp in new List<PropEntity>(HeroEntity.Instance.MySelectPropDic.Values))
        {
            tempProp.UseProp();
        }
    }

    /// <summary>
    /// Start runs at once: the objects the controller's Awake made start on the next frame and
    /// read what its Start builds.
    /// </summary>
    private void CreateCarMode()
    {
        CarModeCtrl = new CarModeController();
        CarModeCtrl.Awake();
        CarModeCtrl.Start();
    }

    /// <summary>
    /// The NPC spawner goes with the gun mode: the controller's Start uses it and its Destroy
    /// removes it.
    /// </summary>
    private void CreateGunMode()
    {
        GMRes.gameObject.AddComponent<NPCSpawnCtr>();
        GunModeCtrl = new GunModeController();
        GunModeCtrl.Awake();
        GunModeCtrl.Start();
    }

    private void DestroyModeCtrl()
    {
        if (CarModeCtrl != null)
        {
            CarModeCtrl.Destroy();
            CarModeCtrl = null;
        }
        if (GunModeCtrl != null)
        {
            GunModeCtrl.Destroy();
            GunModeCtrl = null;
        }
    }

    private void LoadMenu()
    {
        DestroyModeCtrl();
        Time.timeScale = 1f;
        Application.LoadLevel(MainMenuScene);
    }
    #endregion

    #region 关卡流程
    /// <summary>
    /// Starts (or replays) a level: keeps the match and goes through the loading scene into it.
    /// </summary>
    public void StartMatchLevel(int _Level, eMatchLevelType _Type, MatchLevel _Match)
    {
        SelectedMatchLevel = _Level;
        SelectedMatchLevelType = _Type;
        SelectedMatch = _Match;
        DestroyModeCtrl();

        DynLoadingScenesSingleton.Instance.PreScenes = Application.loadedLevelName;
        DynLoadingScenesSingleton.Instance.NextScenes = _Match.SceneName;
        DynLoadingScenesSingleton.Instance.PlayType = _Match.PlayType;
        DynLoadingScenesSingleton.Instance.StartDynLoadScenes();
    }

    /// <summary>
    /// A new run of the selected level: clears the level's score, counters and prop effects, and
    /// marks its scene to be built when it loads.
    /// </summary>
    public void RealStartGame()
    {
        _isLevelToLoad = true;
        _isWaitRelive = false;
        _playerScore = 0;
        TheLevelAllKillNPCCount = 0;
        TheLevelHitObstacleNum = 0;
        TheLevelHitGoodsNum = 0;
        TheLevelGameStatus = eGameStatus.Idle;
        PlayerIsGod = false;
        PropHp = 0f;
        CurrentPropHp = 0f;
        GetGoldCoinScale = 1f;
        GetLastScoresScale = 1f;
        IsShowCarParkWidget = false;
        IsShowPropSelectWidget = false;
        IsShowMapSelectWidget = false;
        IsShowGiftWidget = false;
    }

    /// <summary>
    /// Car to gun mode (EarlyCar) or gun to car mode (EarlyGun) when the first part is over.
    /// </summary>
    public void ChangeModeCtrl()
    {
        if (CarModeCtrl != null)
        {
            CarModeCtrl.Destroy();
            CarModeCtrl = null;
            CreateGunMode();
        }
        else if (GunModeCtrl != null)
        {
            GunModeCtrl.Destroy();
            GunModeCtrl = null;
            CreateCarMode();
        }
        GameParticleCtr.Instance.HideHPVeryLow();
        UpdateHpUI();
    }

    /// <summary>
    /// Pauses the mode in play; its paused state stops time. Only a playing mode pauses: stopping
    /// time during the opening camera move would end that move's tween, and the level would never
    /// start.
    /// </summary>
    public void PauseGame()
    {
        GameStatusController tempStatus = GetModeStatus();
        if (tempStatus == null || tempStatus.CurrentStatus.StatusType != eGameStatus.Gaming)
        {
            return;
        }
        if (CarModeCtrl != null)
        {
            CarModeCtrl.PauseGame();
        }
        else
        {
            GunModeCtrl.PauseGame();
        }
    }

    /// <summary>
    /// Back to playing (and time running) from a pause.
    /// </summary>
    public void ContinueGame()
    {
        GameStatusController tempStatus = GetModeStatus();
        if (tempStatus == null || tempStatus.CurrentStatus.StatusType != eGameStatus.Paused)
        {
            return;
        }
        if (CarModeCtrl != null)
        {
            CarModeCtrl.ContinueGame();
        }
        else
        {
            GunModeCtrl.ContinueGame();
        }
    }

    public void PassGame()
    {
        StatementGameDataMethod(true, ePlayerDeadReasonType.None);
    }

    /// <summary>
    /// Brings the player back with full HP, and the mode back to playing.
    /// </summary>
    public void UseBackToLifeProp()
    {
        _isWaitRelive = false;
        TheLevelGameStatus = eGameStatus.Gaming;
        _currentHp = _maxHp;
        GameSoundCtr.Instance.PlayBackToLifeClip();
        GameParticleCtr.Instance.HideHPVeryLow();
        if (CarModeCtrl != null)
        {
            CarModeCtrl.UseReliveProp();
        }
        if (GunModeCtrl != null)
        {
            GunModeCtrl.UseReliveProp();
        }
        UpdateHpUI();
    }

    /// <summary>
    /// The end of a level. A death by HP first opens the revive offer (ReliveLifePanel), whose
    /// answers come back here. Otherwise the results are kept in HeroEntity, the score is paid in
    /// copper coins, and the menu opens on the level select after a pass, on the prop card to try
    /// again after a fail, on the garage after an endless run, or on the gift shop when the player
    /// took the offer without the gold for it.
    /// </summary>
    public void StatementGameDataMethod(bool _IsPass, ePlayerDeadReasonType _DeadReason)
    {
        if (!_IsPass && !_isWaitRelive && _DeadReason == ePlayerDeadReasonType.eHpLowZero)
        {
            _isWaitRelive = true;
            NGUITools.AddChild(GameUIController.UIRootGo, Resources.Load("UI/Game/ReliveLifePanel") as GameObject);
            return;
        }
        bool tempIsGoBuy = _isWaitRelive && TheLevelGameStatus != eGameStatus.HeroDie;
        _isWaitRelive = false;
        if (_IsPass)
        {
            TheLevelGameStatus = eGameStatus.Over;
        }

        int tempScore = (int)(PlayerScore * GetLastScoresScale);
        NoteMatchResult(_IsPass, tempScore);
        PaySingleton.Instance.GetCopper((int)(tempScore * GetGoldCoinScale));

        bool tempIsNormal = SelectedMatchLevelType == eMatchLevelType.Normal;
        IsShowGiftWidget = tempIsGoBuy;
        IsShowCarParkWidget = !tempIsGoBuy && !tempIsNormal;
        IsShowMapSelectWidget = !tempIsGoBuy && tempIsNormal && _IsPass;
        IsShowPropSelectWidget = !tempIsGoBuy && tempIsNormal && !_IsPass;
        LoadMenu();
    }

    /// <summary>
    /// Leaves the level without a statement: to the level select, or the garage for an endless run.
    /// </summary>
    public void BackToMainMenu()
    {
        IsShowMapSelectWidget = SelectedMatchLevelType == eMatchLevelType.Normal;
        IsShowCarParkWidget = !IsShowMapSelectWidget;
        IsShowPropSelectWidget = false;
        IsShowGiftWidget = false;
        LoadMenu();
    }

    /// <summary>
    /// The level's best score and, on a pass, its done mark, the stars its score reached (a new
    /// gold star is a gold medal) and the next normal level opened; an endless run's best score.
    /// </summary>
    private void NoteMatchResult(bool _IsPass, int _Score)
    {
        HeroEntity tempHero = HeroEntity.Instance;
        if (SelectedMatchLevelType == eMatchLevelType.CarEndLess)
        {
            tempHero.MaxScoreCarMode = System.Math.Max(tempHero.MaxScoreCarMode, _Score);
        }
        else if (SelectedMatchLevelType == eMatchLevelType.GunEndLess)
        {
            tempHero.MaxScoreGunMode = System.Math.Max(tempHero.MaxScoreGunMode, _Score);
        }

        HeroMatchInfo tempInfo = tempHero.GetHeroMatchInfoByMatchLevel(SelectedMatchLevel, SelectedMatchLevelType);
        tempInfo.MaxHighScores = System.Math.Max(tempInfo.MaxHighScores, _Score);
        if (_IsPass)
        {
            tempInfo.IsFirstMatchOK = true;
            tempInfo.IsGetedCopperStar |= _Score >= SelectedMatch.CopperStarNeedScore;
            tempInfo.IsGetedSilverStar |= _Score >= SelectedMatch.SilverStarNeedScore;
            if (!tempInfo.IsGetedGoldStar && _Score >= SelectedMatch.GoldStarNeedScore)
            {
                tempInfo.IsGetedGoldStar = true;
                tempHero.GoldMedalCount++;
            }

            HeroMatchInfo tempNext;
            if (SelectedMatchLevelType == eMatchLevelType.Normal
                && tempHero.dicNormalMatchInfo.TryGetValue(SelectedMatchLevel + 1, out tempNext) && !tempNext.IsOpenLock)
            {
                tempNext.IsOpenLock = true;
                tempNext.OpenLevelTimer = System.DateTime.Now.ToString("yyyy-MM-dd");
            }
        }
        tempHero.Save();
    }
    #endregion

    #region 血量
    /// <summary>
    /// A hit: the extra-HP prop's pool takes it first, then the player's HP; nothing while the
    /// player cannot be hurt. The HP at zero kills the player. MinusHp(0) only shows the HP again.
    /// </summary>
    public void MinusHp(int _Attack)
    {
        bool tempWasAlive = _currentHp > 0f;
        if (_Attack > 0 && !PlayerIsGod && tempWasAlive)
        {
            float tempRest = _Attack;
            if (CurrentPropHp > 0f)
            {
                float tempTaken = System.Math.Min(CurrentPropHp, tempRest);
                CurrentPropHp -= tempTaken;
                tempRest -= tempTaken;
            }
            _currentHp = Mathf.Max(0f, _currentHp - tempRest);

            GameSoundCtr.Instance.PlayMinusHpClip();
            GameParticleCtr.Instance.PlayMinusHp();
            if (_currentHp > 0f && _currentHp <= _maxHp * HpVeryLowRate)
            {
                GameSoundCtr.Instance.PlayHPVeryLowClip();
                GameParticleCtr.Instance.PlayHpVeryLow(true);
            }
        }
        UpdateHpUI();

        if (tempWasAlive && _currentHp <= 0f)
        {
            GameSoundCtr.Instance.PlayDeadClip();
            if (CarModeCtrl != null)
            {
                CarModeCtrl.HeroDie(ePlayerDeadReasonType.eHpLowZero);
            }
            else if (GunModeCtrl != null)
            {
                GunModeCtrl.HeroDie(ePlayerDeadReasonType.eHpLowZero);
            }
        }
    }

    /// <summary>
    /// The HP bar, and the prop HP bar while its pool lasts, of the mode in play.
    /// </summary>
    private void UpdateHpUI()
    {
        if (CarModeCtrl != null)
        {
            CarModeCtrl.UpdateHeroHPUI(_currentHp, _maxHp);
            if (CurrentPropHp > 0f)
            {
                CarModeCtrl.ShowAddHpPropUI();
                CarModeCtrl.UpdateAddHpPropUI(CurrentPropHp, PropHp);
            }
            else
            {
                CarModeCtrl.HideAddHpPropUI();
            }
        }
        else if (GunModeCtrl != null)
        {
            GunModeCtrl.UpdateHeroHPUI(_currentHp, _maxHp);
            if (CurrentPropHp > 0f)
            {
                GunModeCtrl.ShowAddHpPropUI();
                GunModeCtrl.UpdateAddHpPropUI(CurrentPropHp, PropHp);
            }
            else
            {
                GunModeCtrl.HideAddHpPropUI();
            }
        }
    }
    #endregion

    private GameStatusController GetModeStatus()
    {
        if (CarModeCtrl != null)
        {
            return CarModeCtrl.GmStatusController;
        }
        return GunModeCtrl != null ? GunModeCtrl.GmStatusController : null;
    }

    /// <summary>
    /// How far an endless car run has come: the track sections placed (dynamic track) or the
    /// rounds driven (static track); 0 in any other level.
    /// </summary>
    private int GetEndLessRound()
    {
        if (SelectedMatchLevelType != eMatchLevelType.CarEndLess || CarModeCtrl == null || CarModeCtrl.MapDyn == null)
        {
            return 0;
        }
        return CarModeCtrl.CarCurrentData.SceneLoadType == SceneLoadType.eDynamic ? CarModeCtrl.MapDyn.MapIndex : CarModeCtrl.MapDyn.CurrentRoundCount;
    }
}
