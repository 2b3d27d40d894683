/*
 * Runs the car-park screen. It looks up its NGUI child widgets once and wires their clicks, then
 * shows the car that BeforeInGameController has selected: its name, animated stat bars, and a buy
 * or upgrade price. Whenever the car changes, is bought or is upgraded, _currentCarEntity is
 * refreshed and the same steps run: UpdateBuyOrUseSprite picks buy or upgrade pricing,
 * UpdateSpeedHpCtrAndReformMethod tweens the bars, and CheckCurrentCarIsMaxLevel swaps the button
 * for the max-level effect. Purchases go through a confirm panel with a callback, upgrades go
 * through PaySingleton, and a successful upgrade drops a hangar part onto the car with a sound and
 * a particle. A mode popup offers story, endless racing and endless shooting, and locks the other
 * buttons until a click lands elsewhere; Init must run before any handler or refresh because each
 * one reads the fields it fills.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class CarParkWidget : MonoBehaviour {
    /// <summary>
    /// Set in Awake so other scripts can reach the live screen; a later instance overwrites it.
    /// </summary>
    public static CarParkWidget Instance;

    /// <summary>
    /// Slide tweens for the three panel groups, reset and played forward on entry and reversed on
    /// exit.
    /// </summary>
    private TweenPosition _leftTween;
    private TweenPosition _rightTween;
    private TweenPosition _bottomTween;
    private UISprite _buyCoinTypeSprite;
    private UILabel _buyCoinNumLabel;
    private UISprite _threeModeBg;
    private UIButton Btn_NextCar;
    private UIButton Btn_PreCar;
    private UIButton _weaponBankBtn;
    private UIButton _signInBtn;
    private UIButton _giftsBtn;
    private UIButton _indianaBtn;
    private UIButton _taskBtn;
    private UIButton _modelSelectBtn;
    private UIButton _buyOrUpgradeLevelBtn;
    private UIButton _carParkBackBtn;
    private GameObject _btnGutMode;
    private GameObject _btnGunEndLess;
    private GameObject _btnCarEndLess;

    private UILabel _carNameLabel;
    private UILabel _speedLabel;
    private UILabel _hpLabel;
    private UILabel _controllLabel;
    private UILabel _reformLabel;

	private UISlider _speedSlider;
	private UISlider _hpSlider;
	private UISlider _ctrSlider;
	private UISlider _reformSlider;

    /// <summary>
    /// Number labels inside each bar, written by the label tween targets near the end of the class.
    /// </summary>
    private UILabel _speedLabelInSlider;
    private UILabel _hpLabelInSlider;
    private UILabel _controllLabelInSlider;
    private UILabel _reformLabelInSlider;

    /// <summary>
    /// Ownership of the shown car, cached by UpdateBuyOrUseSprite; the model-select and buy/upgrade
    /// clicks branch on it, so it is only as current as the last refresh.
    /// </summary>
    private bool _isGet;
    private GameObject _myGo;

    /// <summary>
    /// When CarIsCd is true a click on the endless racing button does nothing, and GunIsCd does the
    /// same for endless shooting; both are public and are not set anywhere in this class.
    /// </summary>
    public bool CarIsCd = false,GunIsCd = false;
    private string _oldCarScenesName;

    /// <summary>
    /// Landing and start points of the hangar-part drop; startPos sits 3 units above endPos, and
    /// timer is the drop time in seconds.
    /// </summary>
    Vector3 startPos = Vector3.zero;
    Vector3 endPos = Vector3.zero;  //升级车库动画效果
    float timer = 1;
    private Vector3 _upgradeHangerPos = Vector3.zero;            //车库升级按钮的尾气效果及车库起飞动作特效
    /// <summary>
    /// Scene object found by path in Awake; shown for two seconds after each upgrade, and hidden or
    /// shown as this screen is enabled or disabled.
    /// </summary>
    private GameObject _upgradeHangerEffect;
    private int _time = 2;
    /// <summary>
    /// Child shown in place of the price and the button once the car reaches its last config level.
    /// </summary>
    private GameObject _maxLevelEffect;

    /// <summary>
    /// Car the screen is showing; every price, stat and purchase call reads it, so it must be set
    /// before any of them run.
    /// </summary>
    private CarEntity _currentCarEntity;

    private UILabel _labelTaskNum;

    private int _ReformMaxValue = 100;

    /// <summary>
    /// True while the three mode buttons are open; Update polls it to close them on an outside
    /// click.
    /// </summary>
    private bool _isShowThreeModeBtn = false;

    private EndLessCdCtr _carEndLessCtr;
    private EndLessCdCtr _gunEndLessCtr;


    /// <summary>
    /// Last shown bar fractions and label numbers, in the order speed, hp, control, reform. Each
    /// stat tween starts from these values, so the first display animates up from zero and later
    /// ones move from the previous car's numbers.
    /// </summary>
    float[] _oldSliderNumArray = new float[4];
    float[] _oldLabelNumArray = new float[4];
    /// <summary>
    /// Duration in seconds of every stat tween.
    /// </summary>
    float _lerpTime = 1;


    delegate void UpdateCarEntityDel(CarEntity _CarEntity, Transform _carTra);
    private UpdateCarEntityDel MyUpdateCarEntityDel;
    /// <summary>
    /// Hide delay for ShowTheParticle, kept in a field so RealHideParticle can read it.
    /// </summary>
    private float _timer = 5;

    /// <summary>
    /// Awake runs before Start, so the upgrade effect is found and hidden before the screen is
    /// built.
    /// </summary>
    void Awake() {
        Instance = this;
        _myGo = this.gameObject;

        InitCarUpgradeEffect();
    }

    #region UIMethod
    /// <summary>
    /// Order matters here. Init fills every field the later calls use, and the mode popup is closed
    /// and the max-level effect hidden before the first refresh decides what to show.
    /// </summary>
    void Start() {
        SDKManager.Instance.LoadAdmob(eAdMobType.CarParkToHome);
        Init();
        _maxLevelEffect.SetActive(false);
        ShowOrHideModeSelectBtn(false);

        TopWidget.Instance.TweenPlayForward();
        PlayForwardTweenAnim();

        CheckFinshTaskNum();
        UpdateUIByDifferentCarEntity();
    }

    void Update() {
        // While the popup is open and the mouse is held, a raycast that hits nothing closes the
        // popup and unlocks the other buttons. A hit on any object whose name is not one of the
        // three mode buttons does the same. The test compares names only.
        if(_isShowThreeModeBtn) {
            if(Input.GetMouseButton(0)) {
                GameObject _clickedUIGo = UICamera.Raycast(Input.mousePosition) ? UICamera.lastHit.collider.gameObject : null;
                if(_clickedUIGo == null) {
                    ShowOrHideModeSelectBtn(false);
                    IsCanClickAllBtnButModeBtn(true);
                } else if(_clickedUIGo.name != _btnGutMode.gameObject.name && _clickedUIGo.name != _btnGunEndLess.gameObject.name && _clickedUIGo.name != _btnCarEndLess.gameObject.name) {
                    ShowOrHideModeSelectBtn(false);
                    IsCanClickAllBtnButModeBtn(true);
                }
            }
        }
    }

    void OnDestroy() {
        // Removes the iTween components that the stat tweens added to this object, then resets the
        // car-view camera if the rotator still exists.
        iTween[] _iTweenScript = this.GetComponents<iTween>();
        for(int i = 0; i < _iTweenScript.Length;i ++) {
            if(_iTweenScript[i] != null) {
                GameObject.Destroy(_iTweenScript[i]);
            }
        }

        if(CarModeRotate.Instance != null) {
            CarModeRotate.Instance.InitCameraPosAndRoatition();
        }
    }

    void OnEnable() {
        // Each enable requests tutorial steps 10 and 11 and turns the car rotator on. The task
        // badge is only refreshed once Init has filled _labelTaskNum, because the first OnEnable
        // runs before Start.
        TutorialSingleton.Instance.StartMainMenuTheCourse(10);
        TutorialSingleton.Instance.StartMainMenuTheCourse(11);
        
        if(CarModeRotate.Instance != null) {
            CarModeRotate.Instance.enabled = true;
        }
        if(_labelTaskNum != null) {
            CheckFinshTaskNum();
        }
        // The hangar effect stays hidden while this screen is active and is shown again in
        // OnDisable.
        if(_upgradeHangerEffect != null) {
            _upgradeHangerEffect.SetActive(false);
        }
    }

    void OnDisable() {
        if(CarModeRotate.Instance != null) {
            CarModeRotate.Instance.enabled = false;
        }
        if(_upgradeHangerEffect != null) {
            _upgradeHangerEffect.SetActive(true);
        }
    }
    #endregion UIMethod

    #region Init
    private void InitCarUpgradeEffect() {
        // The lookup happens only once; GameObject.Find returns only active objects, so the effect
        // must be active in the scene when Awake runs.
        if(_upgradeHangerEffect == null) {
            _upgradeHangerEffect = GameObject.Find("Car/CarUpgradeEffect");
            _upgradeHangerEffect.SetActive(false);
        }
    }

    private void Init() {
        // Each lookup expects a child at that exact path; a renamed child leaves a null Transform,
        // and Init throws at that point.
        _leftTween = this.transform.FindChild("LeftWidget").GetComponent<TweenPosition>();
        _rightTween = this.transform.FindChild("RightWidget").GetComponent<TweenPosition>();
        _bottomTween = this.transform.FindChild("BottonWidget").GetComponent<TweenPosition>();
        Btn_NextCar = this.transform.Find("RightWidget/Btn_goNext").GetComponent<UIButton>();
        Btn_PreCar = this.transform.Find("RightWidget/Btn_goPre").GetComponent<UIButton>();
        _weaponBankBtn = this.transform.Find("BottonWidget/WeaponBankBtn").GetComponent<UIButton>();
        _signInBtn = this.transform.Find("BottonWidget/SignInBtn").GetComponent<UIButton>();
        _giftsBtn = this.transform.Find("BottonWidget/GiftsBtn").GetComponent<UIButton>();
        _indianaBtn = this.transform.Find("BottonWidget/IndianaBtn").GetComponent<UIButton>();
        _taskBtn = this.transform.Find("BottonWidget/TaskBtn").GetComponent<UIButton>();
        _modelSelectBtn = this.transform.Find("BottonWidget/ModelSelectBtn").GetComponent<UIButton>();
        _buyOrUpgradeLevelBtn = this.transform.Find("RightWidget/BuyOrUpgradBtn").GetComponent<UIButton>();
        _carParkBackBtn = this.transform.Find("CarParkBackButton").GetComponent<UIButton>();
        _carNameLabel = this.transform.Find("LeftWidget/CarNameLabel").GetComponent<UILabel>();
        _speedLabel = this.transform.Find("LeftWidget/SpeedLabel").GetComponent<UILabel>();
        _hpLabel = this.transform.Find("LeftWidget/HpLabel").GetComponent<UILabel>();
        _controllLabel = this.transform.Find("LeftWidget/ControllLabel").GetComponent<UILabel>();
        _reformLabel = this.transform.Find("LeftWidget/ReformLabel").GetComponent<UILabel>();

        _buyCoinTypeSprite = this.transform.FindChild("RightWidget/CoinTypeSprite").GetComponent<UISprite>();
        _buyCoinNumLabel = this.transform.FindChild("RightWidget/CoinNumLabel").GetComponent<UILabel>();
        _maxLevelEffect = this.transform.FindChild("RightWidget/MaxLevelEffect").gameObject;

        _speedSlider = this.transform.FindChild("LeftWidget/SpeedSlider").GetComponent<UISlider>();
        _hpSlider = this.transform.FindChild("LeftWidget/HpSlider").GetComponent<UISlider>();
        _ctrSlider = this.transform.FindChild("LeftWidget/CtrSlider").GetComponent<UISlider>();
        _reformSlider = this.transform.FindChild("LeftWidget/ReformSlider").GetComponent<UISlider>();

        _speedLabelInSlider = _speedSlider.transform.FindChild("Label").GetComponent<UILabel>();
        _hpLabelInSlider = _hpSlider.transform.FindChild("Label").GetComponent<UILabel>();
        _controllLabelInSlider = _ctrSlider.transform.FindChild("Label").GetComponent<UILabel>();
        _reformLabelInSlider = _reformSlider.transform.FindChild("Label").GetComponent<UILabel>();

        // Badge label on the task button; it is found only here, which is why OnEnable checks it
        // before calling CheckFinshTaskNum.
        _labelTaskNum = _taskBtn.transform.FindChild("TaskNumLabel").GetComponent<UILabel>();

        _threeModeBg = this.transform.FindChild("BottonWidget/ThreeModeBg").GetComponent<UISprite>();
        _btnGutMode = this.transform.FindChild("BottonWidget/GutModeBtn").gameObject;
        _btnCarEndLess = this.transform.FindChild("BottonWidget/CarEndLessModeBtn").gameObject;
        _btnGunEndLess = this.transform.FindChild("BottonWidget/GunEndLessModeBtn").gameObject;

        _carEndLessCtr = _btnCarEndLess.GetComponent<EndLessCdCtr>();
        _gunEndLessCtr = _btnGunEndLess.GetComponent<EndLessCdCtr>();

        // The button captions are set in code and override whatever text the labels had in the
        // scene.
        _btnGutMode.transform.FindChild("Label").GetComponent<UILabel>().text = "Plots";
        _btnCarEndLess.transform.FindChild("Label").GetComponent<UILabel>().text = "Endless Racing";
        _btnGunEndLess.transform.FindChild("Label").GetComponent<UILabel>().text = "Endless Shooting";

        // The mode buttons get their own handlers, while the car arrows call straight into
        // BeforeInGameController rather than into this class.
        UIEventListener.Get(_btnGutMode).onClick = GutMode;
        UIEventListener.Get(_btnCarEndLess).onClick = CarEndLess;
        UIEventListener.Get(_btnGunEndLess).onClick = GunEndLess;

        UIEventListener.Get(Btn_PreCar.gameObject).onClick = BeforeInGameController.Instance.NextCarMathod;		//按钮事件
        UIEventListener.Get(Btn_NextCar.gameObject).onClick = BeforeInGameController.Instance.PreCarMathod;

        // The remaining buttons route to the click methods below, each taking the clicked
        // GameObject as NGUI's listener requires.
        UIEventListener.Get(_weaponBankBtn.gameObject).onClick = WeaponBankOnClickMethod;
        UIEventListener.Get(_signInBtn.gameObject).onClick = SignInBtnOnClickMethod;
        UIEventListener.Get(_giftsBtn.gameObject).onClick = GiftsBtnOnClickMethod;
        UIEventListener.Get(_indianaBtn.gameObject).onClick = IndianaBtnOnClickMethod;
        UIEventListener.Get(_taskBtn.gameObject).onClick = TaskBtnOnClickMethod;
        UIEventListener.Get(_modelSelectBtn.gameObject).onClick = ModelSelectBtnOnClickMethod;
        UIEventListener.Get(_buyOrUpgradeLevelBtn.gameObject).onClick = BuyOrUseBtnOnClickMethod;
        UIEventListener.Get(_carParkBackBtn.gameObject).onClick = CarParkBackOnClickMethod;
    }
    #endregion Init

    #region OnClickBtnMethod
    private void BuyMethod() {
        // Buying uses the config at Level, raised to 1 when lower, so an unowned car at level 0 is
        // priced from the first config entry.
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);

        string _buyCoinName = string.Empty;
        int _currentCarConfigIndex = _currentCarEntity.Level;
        if(_currentCarEntity.Level < 1) {
            _currentCarConfigIndex = 1;
        }
        CarConfig _currentCarConfig = _currentCarEntity.DicCarConfig[_currentCarConfigIndex];

        // Opens the confirm panel; the purchase itself happens there and reports back through
        // CallBackMethodSureBuy.
        UIPanel _curBPanel = BeforeInGameController.Instance.ShowBPanel("UI/BeforeInGame/SureBuyPanel", eDiammonOrGoldLimit.None);
        SureBuyPanel _curSureBuyPanel = _curBPanel.GetComponent<SureBuyPanel>();

        eCoinType _useCoinType = eCoinType.None;
        int _useCoinValue = 0;

        // Copper is checked first, then gold, then diamond, and the first non-zero price wins.
        // Example: copper 0 and gold 500 give GoldCoin for 500. If all three are 0, the type stays
        // None and the value 0.
        if(_currentCarConfig.CopperCoinPrice != 0) {
            _useCoinType = eCoinType.CopperCoin;
            _useCoinValue = _currentCarConfig.CopperCoinPrice;
            _buyCoinName = "末日UI-货币C";
        } else if(_currentCarConfig.GoldCoinPrice != 0) {
            _useCoinType = eCoinType.GoldCoin;
            _useCoinValue = _currentCarConfig.GoldCoinPrice;
            _buyCoinName = "末日UI-货币B";
        } else if(_currentCarConfig.DiamondPrice != 0) {
            _useCoinType = eCoinType.Diammon;
            _useCoinValue = _currentCarConfig.DiamondPrice;
            _buyCoinName = "末日UI-货币A";
        }
        _curSureBuyPanel.SetWantToBuyEntity<CarEntity>(eSureBuyEntityType.eCar, _currentCarEntity, _currentCarEntity.Name,                                                       _useCoinType, _useCoinValue, CallBackMethodSureBuy);
        // Refreshes the display right after the panel opens; the purchase result triggers another
        // refresh in the callback.
        _buyCoinTypeSprite.spriteName = _buyCoinName;
        UpdateUIByDifferentCarEntity();
    }
    private void UpgradeCarLevelOnClick() {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
        // Read before paying so the drop animation targets the car-park model.
        Transform _currentCarTra = BeforeInGameController.Instance.GetCurrentCarTraInCarPark();
        // PaySingleton decides whether the upgrade is affordable and performs it. None means
        // success; each shortage cause opens the recharge panel with the matching limit, and any
        // other cause opens it with None.
        eLostCause _lostCause = PaySingleton.Instance.UseCoinBuyCar(_currentCarEntity);
        if(_lostCause == eLostCause.None) {
            NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/Car/CarAddLevel"]);
            // On success the new hangar part is shown and the bars are retweened to the new level.
            // The price then moves to the next level and the button is checked against the
            // maximum, after which the car becomes the hero's current car.
            ShowCarHanger(_currentCarEntity,_currentCarTra);
            UpdateSpeedHpCtrAndReformMethod(_currentCarEntity);
            UpdateUpgradeBtnAboutInfo();
            CheckCurrentCarIsMaxLevel();
            HeroEntity.Instance.CurrentCar = _currentCarEntity;
        } else if(_lostCause == eLostCause.eDiammonLimit) {
            BeforeInGameController.Instance.ShowBPanel("UI/BeforeInGame/IsInRechargePanel", eDiammonOrGoldLimit.eDiammonLimit);
        } else if(_lostCause == eLostCause.eGoldCoinLimit) {
            BeforeInGameController.Instance.ShowBPanel("UI/BeforeInGame/IsInRechargePanel", eDiammonOrGoldLimit.eGoldLimit);
        } else {
            BeforeInGameController.Instance.ShowBPanel("UI/BeforeInGame/IsInRechargePanel", eDiammonOrGoldLimit.None);
        }
    }
    private void CheckCurrentCarIsMaxLevel() {
        // A level equal to or above the config count means there is no next level, so the price
        // and the button are hidden and the max-level effect shown. Example: with 5 configs, level
        // 5 hides them and level 4 keeps the button. The else branch does not re-show the price
        // sprite and label; the callers set those.
        if(_currentCarEntity.DicCarConfig.Count <= _currentCarEntity.Level) {
            _buyCoinTypeSprite.gameObject.SetActive(false);
            _buyCoinNumLabel.gameObject.SetActive(false);
            _buyOrUpgradeLevelBtn.gameObject.SetActive(false);
            _maxLevelEffect.gameObject.SetActive(true);
        } else {
            _buyOrUpgradeLevelBtn.gameObject.SetActive(true);
            _maxLevelEffect.gameObject.SetActive(false);
        }
    }

    private void UseMethod() {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
        HeroEntity.Instance.CurrentCar = _currentCarEntity;		//更新当前的车辆
        // Also records the car's resource name on the controller, next to the hero's current car.
        BeforeInGameController.Instance.OldCarResName = _currentCarEntity.ResName;
	}

    private void ShowCarHanger(CarEntity _CarEntity, Transform _CarTra) {
        // Levels 2 to 5 each map to one hangar part path under the car's model; any other level
        // leaves the path empty.
        int _level = _CarEntity.Level;
        string _hangerName = string.Empty;
        if(_level == 2) {   //第二级车库  
            _hangerName = "Hanger/JMM_A_Other/JMM_A_Other";
        } else if(_level == 3) {
            _hangerName = "Hanger/JMM_A_Head/JMM_A_Head";
        } else if(_level == 4) {
            _hangerName = "Hanger/JMM_A_MachineGun/JMM_A_MachineGun";
        } else if(_level == 5) {
            _hangerName = "Hanger/JMM_A_RPG/JMM_A_RPG";
        }
        // The part is shown twice: animated on the car-park transform, and at once on the entity's
        // prefab object.
        ShowCarHanger(_CarEntity, _hangerName, _CarTra);
        ShowCarHanger(_CarEntity, _hangerName);
    }
    private void ShowCarHanger(CarEntity _CarEntity,string _Str,Transform _Tra = null) {
        Transform _tempTra = null;
        if(_Tra == null) {
            // Without a transform the part is switched on under the entity's stored prefab object,
            // with no animation.
            _tempTra = _CarEntity.CarPrefbsObject.transform.FindChild(_CarEntity.ResName + "/" + _Str);
            _tempTra.gameObject.SetActive(true);
        } else {
            _tempTra = _Tra.FindChild(_CarEntity.ResName + "/" + _Str);
            // With a transform the part is lifted 3 units and eased back into place over timer
            // seconds, then the sound and the particle play. Example: a part at y 0.5 starts at y
            // 3.5.
            endPos = _tempTra.position;
            startPos = endPos + Vector3.up * 3;
            _upgradeHangerPos = endPos;
            _tempTra.gameObject.SetActive(true);		//从上空某高度落下
            _tempTra.position = startPos;
            iTween.MoveTo(_tempTra.gameObject, iTween.Hash("position", endPos, "time", timer, "easetype", iTween.EaseType.easeOutCubic));
            CarUpgradeLevelEffect();
        }
    }
    private void CarUpgradeLevelEffect() {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/HangerUpgrade/HangerUpgrade"]);	//播放起落架升级的音效
        // The effect is shown for two seconds and then hidden by RealHideParticle.
        ShowTheParticle(_upgradeHangerEffect.transform, 2);
    }
    private IEnumerator DestroyUpgradeHangerEffect(GameObject _Go,int _Time) {
        // Waits _Time seconds, then destroys the given object.
        yield return new WaitForSeconds(_Time);
        GameObject.DestroyObject(_Go);
    }
    #endregion OnClickBtnMethod

    public void PlayForwardTweenAnim() {
        // Resetting first makes the slide-in replay from the start even after the tweens have
        // finished once.
        _leftTween.ResetToBeginning();
        _rightTween.ResetToBeginning();
        _bottomTween.ResetToBeginning();

        _leftTween.PlayForward();
        _rightTween.PlayForward();
        _bottomTween.PlayForward();

        // The refresh and tutorial steps 1 and 6 run 0.1 s after the slide-in starts.
        this.Invoke("CallBackMethodAfterPlayForwardTweenAnim", 0.1f);
    }
    private void CallBackMethodAfterPlayForwardTweenAnim() {
        UpdateUIByDifferentCarEntity();
        TutorialSingleton.Instance.StartMainMenuTheCourse(1);
        TutorialSingleton.Instance.StartMainMenuTheCourse(6);
    }

    public void PlayReverseTweenAnim(string _CallBackMethod) {
        // Slides the three panels out and, through Invoke, calls the named method on this
        // component 0.4 s later. The string must match a method of this class, as "ComeInHome"
        // does.
        _leftTween.PlayReverse();
        _rightTween.PlayReverse();
        _bottomTween.PlayReverse();
        this.Invoke(_CallBackMethod, 0.4f);
    }

    private void ComeInHome() {
        // Replaces this widget with the home page widget.
        BeforeInGameController.Instance.FromAWidgetToBWidget(this.GetComponent<UIWidget>(), "UI/BeforeInGame/HomePageWidget", false);
    }

    /// <summary>
    /// ***********确认购买后的回调函数**********
    /// </summary>
    private void CallBackMethodSureBuy(eLostCause _LostCause) {
        // Every failure cause shows the same gold message. On success the car becomes the current
        // car before the sound and the message play. The refresh runs in both cases, so ownership
        // and price are read again.
        if(_LostCause != eLostCause.None) {
            InfoSingleton.Instance.Add("Fail:Lack of gold Coins");
        } else {
            UseMethod();
            NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/Car/CarGet"]);
            InfoSingleton.Instance.Add("Congratulations, you've got:" + _currentCarEntity.Name + " *1");
        }
        UpdateUIByDifferentCarEntity();
    }

    #region Change The UISlider Value And Description Method
    private void SetActive(GameObject go, bool active) {
        go.SetActive(active);
    }

    private void SetPropertySlider(UISlider _UISlider, int _Current, int _Max) {
        // Bar fraction of current over max; example: 3 of 5 gives 0.6.
        _UISlider.value = (float)_Current / _Max;
    }
    #endregion Change The UISlider Value And Description Method

    #region ChangedCar HanldMethod
    /// <summary>
    /// 外面操作车辆左右按钮调用的方法
    /// </summary>
    /// <param name="_CarEntity">Car entity.</param>
    public void BeforeInGameCtrCallBack(CarEntity _CarEntity) {
        // Used when the car is switched from outside: the entity is taken as passed instead of
        // being read from the controller, then the same refresh steps run as in
        // UpdateUIByDifferentCarEntity.
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
        _currentCarEntity = _CarEntity;
        UpdateBuyOrUseSprite();
        UpdateSpeedHpCtrAndReformMethod(_currentCarEntity);
        _carNameLabel.text = _currentCarEntity.Name;
        CheckCurrentCarIsMaxLevel();
    }

    public void UpdateUIByDifferentCarEntity() {
        // Reads the selected car from the controller, then refreshes the button, bars, name and
        // max-level state in that order. The max check comes last so it can hide what the earlier
        // steps turned on.
        _currentCarEntity = BeforeInGameController.Instance.GetCurrentCarEntityInCarPark();

        UpdateBuyOrUseSprite();
        UpdateSpeedHpCtrAndReformMethod(_currentCarEntity);
        _carNameLabel.text = _currentCarEntity.Name;
        CheckCurrentCarIsMaxLevel();
    }

    /// <summary>
    /// 通过车辆类型来改变Buy还是使用的按钮
    /// </summary>
    public void UpdateBuyOrUseSprite() {
        // Caches ownership for the click handlers, then shows either the buy price or the
        // next-level upgrade price.
        _isGet = _currentCarEntity.IsPlayerGeted;
        if(!_isGet) {	//没有获取此级车辆，出现购买按钮
            ShowBuyBtn();
        } else { //获取此级车辆----升级---出现升级按钮 ---- 已经满级----->出现关闭按钮
            UpdateUpgradeBtnAboutInfo();
        }
    }
    private void ShowBuyBtn() {
        // All four button states use one sprite, and the sprite is then resized to its image.
        _buyOrUpgradeLevelBtn.normalSprite = "末日UI-主页-05购买";
        _buyOrUpgradeLevelBtn.pressedSprite = "末日UI-主页-05购买";
        _buyOrUpgradeLevelBtn.disabledSprite = "末日UI-主页-05购买"; //灰度显示
        _buyOrUpgradeLevelBtn.hoverSprite = "末日UI-主页-05购买";
        _buyOrUpgradeLevelBtn.GetComponent<UISprite>().MakePixelPerfect();

        // Picks the config to price. It uses Level when that lies between 1 and the config count,
        // 1 when Level is below 1, and the count when Level exceeds it. Example: with 5 configs,
        // level 0 prices entry 1 and level 7 prices entry 5.
        int _currentCarConfigIndex = 0;
        if(_currentCarEntity.DicCarConfig.Count < _currentCarEntity.Level) {
            _currentCarConfigIndex = _currentCarEntity.DicCarConfig.Count;
        } else if(_currentCarEntity.Level < 1) {
            _currentCarConfigIndex = 1;
        } else {
            _currentCarConfigIndex = _currentCarEntity.Level;
        }

        CarConfig _nextCarConfig = _currentCarEntity.DicCarConfig[_currentCarConfigIndex];
        string _upgradeCoinName = string.Empty;
        int _upgradeCoinValue = 0;
        // Here diamond is checked before gold and copper, the reverse of the order in BuyMethod;
        // the first non-zero price is shown.
        if(_nextCarConfig.DiamondPrice != 0) {
            _upgradeCoinName = "末日UI-货币A";
            _upgradeCoinValue = _nextCarConfig.DiamondPrice;
        } else if(_nextCarConfig.GoldCoinPrice != 0) {
            _upgradeCoinName = "末日UI-货币B";
            _upgradeCoinValue = _nextCarConfig.GoldCoinPrice;
        } else if(_nextCarConfig.CopperCoinPrice != 0) {
            _upgradeCoinName = "末日UI-货币C";
            _upgradeCoinValue = _nextCarConfig.CopperCoinPrice;
        }

        //对于免费进行特殊处理
        if(_upgradeCoinValue != 0) {
            // A non-zero price shows the coin sprite and the amount, while zero hides both. The
            // button is made visible in either case.
            _buyCoinTypeSprite.gameObject.SetActive(true);
            _buyCoinNumLabel.gameObject.SetActive(true);
            _buyCoinNumLabel.text = _upgradeCoinValue.ToString();
            _buyCoinTypeSprite.spriteName = _upgradeCoinName;
        } else {
            _buyCoinTypeSprite.gameObject.SetActive(false);
            _buyCoinNumLabel.gameObject.SetActive(false);
        }
        _buyOrUpgradeLevelBtn.gameObject.SetActive(true);
    }
    private void UpdateUpgradeBtnAboutInfo() {
        _buyOrUpgradeLevelBtn.normalSprite = "末日UI-主页-06升级";
        _buyOrUpgradeLevelBtn.pressedSprite = "末日UI-主页-06升级";
        _buyOrUpgradeLevelBtn.disabledSprite = "末日UI-主页-06升级买"; //灰度显示
        _buyOrUpgradeLevelBtn.hoverSprite = "末日UI-主页-06升级";
        _buyOrUpgradeLevelBtn.GetComponent<UISprite>().MakePixelPerfect();

        // Prices the level after the current one, at Level + 1, with Level capped at count − 1 so
        // the lookup stays within the entries. Example: with 5 configs, level 2 prices entry 3 and
        // level 5 prices entry 5, which the closing CheckCurrentCarIsMaxLevel then hides.
        int _currentCarConfigIndex = _currentCarEntity.Level;
        if(_currentCarEntity.DicCarConfig.Count <= _currentCarConfigIndex) {
            _currentCarConfigIndex = _currentCarEntity.DicCarConfig.Count - 1;
        }
        CarConfig _nextCarConfig = _currentCarEntity.DicCarConfig[_currentCarConfigIndex + 1];
        string _upgradeCoinName = string.Empty;
        int _upgradeCoinValue = 0;
        if(_nextCarConfig.DiamondPrice != 0) {
            _upgradeCoinName = "末日UI-货币A";
            _upgradeCoinValue = _nextCarConfig.DiamondPrice;
        } else if(_nextCarConfig.GoldCoinPrice != 0) {
            _upgradeCoinName = "末日UI-货币B";
            _upgradeCoinValue = _nextCarConfig.GoldCoinPrice;
        } else if(_nextCarConfig.CopperCoinPrice != 0) {
            _upgradeCoinName = "末日UI-货币C";
            _upgradeCoinValue = _nextCarConfig.CopperCoinPrice;
        }
        // The price and the button are switched on unconditionally; the max-level check at the end
        // turns them off again when the car is at its last level.
        _buyCoinTypeSprite.gameObject.SetActive(true);
        _buyCoinNumLabel.gameObject.SetActive(true);
        _buyOrUpgradeLevelBtn.gameObject.SetActive(true);
        _buyCoinNumLabel.text = _upgradeCoinValue.ToString();
        _buyCoinTypeSprite.spriteName = _upgradeCoinName;
        CheckCurrentCarIsMaxLevel();
    }
    #endregion ChangedCar HanldMethod

    private void CheckFinshTaskNum() {
        // The badge shows the finished-task count and is hidden when the count is below 1.
        int _num = TaskSingleton.Instance.GetPlayerFinshTaskNum();
        if(_num < 1) {
            _labelTaskNum.gameObject.SetActive(false);
        } else {
            _labelTaskNum.gameObject.SetActive(true);
            _labelTaskNum.text = _num.ToString();
        }
    }

    /// <summary>
    /// 根据属性条动画
    /// 车辆模式修改属性的方法（修改ctr，hp，speed）
    /// </summary>
    /// <param name="_CurrentCarEntity">Cur car entity.</param> 
    private void UpdateSpeedHpCtrAndReformMethod(CarEntity _CurrentCarEntity) {
        // Each stat bar gets the fraction (value − min) / (max − min), with min and max taken from
        // the car's row in GameConstant. Example: min 100, max 200 and value 150 give 0.5. Bar and
        // label each tween from the last shown number to the new one, and the new numbers are
        // stored for the next call.
        float _value = 0;
        float _maxValue = 0;
        float _minValue = 0;
        // The table row is chosen by resource name, not by level.
        int _carArrayIndex = GetIndexInGameConstantArray(_CurrentCarEntity.ResName);

        _value = _CurrentCarEntity.MaxSpeed;
        _maxValue = GameConstant.CarSpeedPropertyArraySlider[_carArrayIndex, 1];
        _minValue = GameConstant.CarSpeedPropertyArraySlider[_carArrayIndex, 0];
        // iTween calls the "onupdate" method on _myGo by name on each update, so renaming the
        // ChangeValue methods would stop the bars and labels moving. "ignoretimescale" makes the
        // tween run on real time.
        iTween.ValueTo(_myGo, iTween.Hash("from", _oldSliderNumArray[0], "to", (_value - _minValue) / (_maxValue - _minValue), "time", _lerpTime,
            "onupdate", "SpeedSliderChangeValue", "ignoretimescale", true));
        iTween.ValueTo(_myGo, iTween.Hash("from", _oldLabelNumArray[0], "to", _value, "time", _lerpTime,
            "onupdate", "SpeedLabelChangeValue", "ignoretimescale", true));
        _oldSliderNumArray[0] = (_value - _minValue) / (_maxValue - _minValue);
        _oldLabelNumArray[0] = _value;

        int _curCarConfigIndex = _CurrentCarEntity.Level;      //当前的等级	，跟实际的车辆等级差一级
        // Speed comes from the entity itself, while hp and control come from the config at Level,
        // raised to 1 for a car below level 1.
        if(_curCarConfigIndex < 1) {
            _curCarConfigIndex = 1;
        }
        CarConfig _curCarConfig = _CurrentCarEntity.DicCarConfig[_curCarConfigIndex];
        _value = _curCarConfig.RedValue;
        _maxValue = GameConstant.CarHpPropertyArraySlider[_carArrayIndex, 1];
        _minValue = GameConstant.CarHpPropertyArraySlider[_carArrayIndex, 0];
        iTween.ValueTo(_myGo, iTween.Hash("from", _oldSliderNumArray[1], "to", (_value - _minValue) / (_maxValue - _minValue), "time", _lerpTime,
            "onupdate", "HpSliderChangeValue", "ignoretimescale", true));
        iTween.ValueTo(_myGo, iTween.Hash("from", _oldLabelNumArray[1], "to", _value, "time", _lerpTime,
            "onupdate", "HpLabelChangeValue", "ignoretimescale", true));
        _oldSliderNumArray[1] = (_value - _minValue) / (_maxValue - _minValue);
        _oldLabelNumArray[1] = _value;

        // Control uses the same config entry as hp.
        _value = _curCarConfig.ControlAngle;
        _maxValue = GameConstant.CarCtrPropertyArraySlider[_carArrayIndex, 1];
        _minValue = GameConstant.CarCtrPropertyArraySlider[_carArrayIndex, 0];
        iTween.ValueTo(_myGo, iTween.Hash("from", _oldSliderNumArray[2], "to", (_value - _minValue) / (_maxValue - _minValue), "time", _lerpTime,
            "onupdate", "CtrSliderChangeValue", "ignoretimescale", true));
        iTween.ValueTo(_myGo, iTween.Hash("from", _oldLabelNumArray[2], "to", _value, "time", _lerpTime,
            "onupdate", "CtrLabelChangeValue", "ignoretimescale", true));
        _oldSliderNumArray[2] = (_value - _minValue) / (_maxValue - _minValue); 
        _oldLabelNumArray[2] = _value;

        // The reform bar is level over config count with no minimum, and its label shows the level
        // itself. Example: level 2 of 5 gives 0.4 with the label 2.
        _maxValue = _CurrentCarEntity.DicCarConfig.Count;
        _value = _CurrentCarEntity.Level;
        iTween.ValueTo(_myGo, iTween.Hash("from", _oldSliderNumArray[3], "to", _value / _maxValue, "time", _lerpTime,
            "onupdate", "RechargeSliderChangeValue", "ignoretimescale", true));
        iTween.ValueTo(_myGo, iTween.Hash("from", _oldLabelNumArray[3], "to", _value, "time", _lerpTime,
            "onupdate", "RechargeLabelChangeValue", "ignoretimescale", true));
        _oldSliderNumArray[3] = _value / _maxValue;
        _oldLabelNumArray[3] = _value;
    }
    /// <summary>
    /// Seven known resource names map to rows 0 to 6 of the GameConstant stat tables; any other
    /// name falls back to row 0.
    /// </summary>
    private int GetIndexInGameConstantArray(string _CarResName) {
        int _index = 0;
        if(_CarResName == "JMM_A_03") {
            _index = 0;
        } else if(_CarResName == "JMM_A_04") {
            _index = 1;
        } else if(_CarResName == "JMM_A_01") {
            _index = 2;
        } else if(_CarResName == "JMM_A_02") {
            _index = 3;
        } else if(_CarResName == "JMM_A_05") {
            _index = 4;
        } else if(_CarResName == "JMM_A_06") {
            _index = 5;
        } else if(_CarResName == "JMM_A_07") {
            _index = 6;
        }
        return _index;
    }
    /// <summary>
    /// Tween targets named in UpdateSpeedHpCtrAndReformMethod; each writes the tweened fraction to
    /// its bar.
    /// </summary>
    private void SpeedSliderChangeValue(float _Value) {
        _speedSlider.value = _Value;
    }
    private void HpSliderChangeValue(float _Value) {
        _hpSlider.value = _Value;
    }
    private void CtrSliderChangeValue(float _Value) {
        _ctrSlider.value = _Value;
    }
    private void RechargeSliderChangeValue(float _Value) {
        _reformSlider.value = _Value;
    }

    /// <summary>
    /// Label targets cast to int, which truncates toward zero, so 149.9 shows as 149.
    /// </summary>
    private void SpeedLabelChangeValue(float _Value) {
        _speedLabelInSlider.text = ((int)_Value).ToString();
    }
    private void HpLabelChangeValue(float _Value) {
        _hpLabelInSlider.text = ((int)_Value).ToString();
    }
    private void CtrLabelChangeValue(float _Value) {
        _controllLabelInSlider.text = ((int)_Value).ToString();
    }
    private void RechargeLabelChangeValue(float _Value) {
        _reformLabelInSlider.text = ((int)_Value).ToString();
    }

    /// <summary>
    /// Shows or hides the three mode buttons and their background together and records the state
    /// for Update. Showing also locks the other buttons, but hiding does not unlock them; Update
    /// does that right after.
    /// </summary>
    private void ShowOrHideModeSelectBtn(bool _Value) {
        _btnGutMode.gameObject.SetActive(_Value);
        _btnCarEndLess.gameObject.SetActive(_Value);
        _btnGunEndLess.gameObject.SetActive(_Value);
        _threeModeBg.enabled = _Value;
        _isShowThreeModeBtn = _Value;
        if(_Value) {
            IsCanClickAllBtnButModeBtn(false);
        }
    }
    /// <summary>
    /// Toggles only each UIButton component; the button objects stay active.
    /// </summary>
    private void IsCanClickAllBtnButModeBtn(bool _IsCanClick) {
        Btn_PreCar.enabled = _IsCanClick;
        Btn_NextCar.enabled = _IsCanClick;
        _weaponBankBtn.enabled = _IsCanClick;
        _signInBtn.enabled = _IsCanClick;
        _giftsBtn.enabled = _IsCanClick;
        _indianaBtn.enabled = _IsCanClick;
        _taskBtn.enabled = _IsCanClick;
        _modelSelectBtn.enabled = _IsCanClick;
        _buyOrUpgradeLevelBtn.enabled = _IsCanClick;
        _carParkBackBtn.enabled = _IsCanClick;
    }

    #region OnClick MapInfo Btn EventMethod
    /// <summary>
    /// Both overloads open the map selection widget; the GameObject one is the one the mode
    /// button's listener calls.
    /// </summary>
    public void GutMode() {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
        BeforeInGameController.Instance.FromAWidgetToBWidget(this.GetComponent<UIWidget>(), "UI/BeforeInGame/MapSelectWidget", false);
    }
    public void GutMode(GameObject _Go) {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
        BeforeInGameController.Instance.FromAWidgetToBWidget(this.GetComponent<UIWidget>(), "UI/BeforeInGame/MapSelectWidget", false);
    }
    /// <summary>
    /// Returns the key at position _Index in the scene dictionary's enumeration. It returns
    /// "JM03_A" when the index is past the end or the matching key is empty.
    /// </summary>
    private string GetScenesName(int _Index) {
        string _scenesName = string.Empty;
        int _index = 0;
        foreach(KeyValuePair<string,string> _scene in GameSingleton.Instance.ScenesDic) {
            if(_Index == _index) {
                _scenesName = _scene.Key;
                break;
            }
            _index++;
        }
        return _scenesName == string.Empty ? "JM03_A" : _scenesName;
    }
    public void CarEndLess(GameObject _Go) {
        // Does nothing while CarIsCd is set. Otherwise it selects level 1 of the endless racing
        // chapter and draws a random index from 0 to the scene count minus one, since the int
        // maximum of Random.Range is exclusive. It then names the match's scene from that index
        // and opens prop selection. An empty scene dictionary gives index 0 and the fallback name.
        if(CarIsCd) {
            return;
        }
        GameManager.Instance.SelectedMatchLevel = 1;
        GameManager.Instance.SelectedMatchLevelType = eMatchLevelType.CarEndLess;
        GameManager.Instance.SelectedMatch = GameSingleton.Instance.dicCarEndLessMatchChapter[1];
        int _index = UnityEngine.Random.Range(0, GameSingleton.Instance.ScenesDic.Count);
        GameManager.Instance.SelectedMatch.SceneName = GetScenesName(_index);
        BeforeInGameController.Instance.FromAWidgetToBWidget(this.GetComponent<UIWidget>(),"UI/BeforeInGame/PropSelectWidget", true);
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
    }
    public void GunEndLess(GameObject _Go) {
        // Same flow as CarEndLess, for the endless shooting chapter, gated by GunIsCd.
        if(GunIsCd) {
            return;
        }
        GameManager.Instance.SelectedMatchLevel = 1;
        GameManager.Instance.SelectedMatchLevelType = eMatchLevelType.GunEndLess;
        GameManager.Instance.SelectedMatch = GameSingleton.Instance.dicGunEndLessMatchChaper[1];
        int _index = UnityEngine.Random.Range(0, GameSingleton.Instance.ScenesDic.Count);
        GameManager.Instance.SelectedMatch.SceneName = GetScenesName(_index);
        BeforeInGameController.Instance.FromAWidgetToBWidget(this.GetComponent<UIWidget>(), "UI/BeforeInGame/PropSelectWidget", true);
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
    }
    #endregion OnClickBtnMethod MAP

    private void CarParkBackOnClickMethod(GameObject _Go) {
        // Shows the ad loaded in Start and slides the panels out, with ComeInHome scheduled 0.4 s
        // later. It then reverses the top bar and calls InfoSingleton.Quit.
        SDKManager.Instance.ShowAdMob(eAdMobType.CarParkToHome);
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
        PlayReverseTweenAnim("ComeInHome");
        TopWidget.Instance.TweenPlayReverse();
        InfoSingleton.Instance.Quit();
    }
    /// <summary>
    /// The GameObject overloads serve the NGUI listeners; the parameterless ones do the same for
    /// callers that have no object to pass.
    /// </summary>
    public void WeaponBankOnClickMethod(GameObject _Go) {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
        BeforeInGameController.Instance.FromAWidgetToBWidget(this.GetComponent<UIWidget>(),"UI/BeforeInGame/WeaponBankWidget", true);
    }
    public void WeaponBankOnClickMethod() {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
        BeforeInGameController.Instance.FromAWidgetToBWidget(this.GetComponent<UIWidget>(), "UI/BeforeInGame/WeaponBankWidget", true);
    }
    /// <summary>
    /// The sign-in, gifts, shop and task buttons play the Popup sound instead of Click and open
    /// their widget through ShowBWidget.
    /// </summary>
    public void SignInBtnOnClickMethod(GameObject _Go) {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Popup"]);
        BeforeInGameController.Instance.ShowBWidget("UI/BeforeInGame/SignedInWidget",true);
    }
    public void SignInBtnOnClickMethod() {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Popup"]);
        BeforeInGameController.Instance.ShowBWidget("UI/BeforeInGame/SignedInWidget", true);
    }
    /// <summary>
    /// This button and the next one open the same shop widget, told apart by the ShopTypeAboutUI
    /// value.
    /// </summary>
    private void GiftsBtnOnClickMethod(GameObject _Go) {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Popup"]);
        BeforeInGameController.Instance.ShowBWidget("UI/BeforeInGame/ShopWidget", ShopTypeAboutUI.GiftsShop,eDiammonOrGoldLimit.None,true);
    }
    private void IndianaBtnOnClickMethod(GameObject _Go) {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Popup"]);
        BeforeInGameController.Instance.ShowBWidget("UI/BeforeInGame/ShopWidget", ShopTypeAboutUI.IndianaShop, eDiammonOrGoldLimit.None, true);
    }
    public void TaskBtnOnClickMethod(GameObject _Go) {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Popup"]);
        BeforeInGameController.Instance.ShowBWidget("UI/BeforeInGame/TaskWidget", true);
    }
    public void TaskBtnOnClickMethod() {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Popup"]);
        BeforeInGameController.Instance.ShowBWidget("UI/BeforeInGame/TaskWidget", true);
    }
    public void ModelSelectBtnOnClickMethod(GameObject _Go) {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
		// An owned car opens the mode popup; an unowned one goes to the buy flow instead, so this
		// button doubles as a buy button.
		if(_isGet) {
            ShowOrHideModeSelectBtn(true);
		} else {
			BuyMethod();
		}
    }
    public void ModelSelectBtnOnClickMethod() {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
        if(_isGet) {
            ShowOrHideModeSelectBtn(true);
        } else {
            BuyMethod();
        }
    }
    private void BuyOrUseBtnOnClickMethod(GameObject _Go) {   //升级按钮
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
        // Uses the same ownership test as the mode button: an owned car goes to upgrade, an
        // unowned one to the buy confirm panel.
        if(_isGet) {
            UpgradeCarLevelOnClick();	
		} else {
			BuyMethod();
		}
    }

    void ShowTheParticle(Transform _Tra, float _Timer) {
        // Shows the object, stores the delay in _timer and starts the hide coroutine by name. The
        // coroutine reads _timer before its first yield, so a later call that changes the field
        // does not alter a wait already started.
        _Tra.gameObject.SetActive(true);
        _timer = _Timer;
        StartCoroutine("RealHideParticle", _Tra);
    }
    IEnumerator RealHideParticle(Transform _Tra) {
        // Hides the object after the stored delay; nothing stops an earlier run, so overlapping
        // calls each hide it when their own delay ends.
        yield return new WaitForSeconds(_timer);
        _Tra.gameObject.SetActive(false);
    }
}
