/*
 * Runs the gun-mode HUD. Awake caches every sprite, label and button from fixed child paths and
 * binds their click handlers. Start shows the first two prop buttons only when the hero owns the
 * matching prop type, then reads the selected match from GameManager. Update rewrites the
 * level-goal text and advances prop cooldowns every frame. Button handlers do nothing while a
 * pause panel exists; otherwise they forward to the gun mode controller or GunController and play
 * a click sound. Other game code pushes state in through public methods such as UpdateHeroHp,
 * UpdateUI, NoBullet and UpdatePlayerScore.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 枪械模式界面：
/// 管理该界面为玩家提供的操作：按钮点击等
/// 管理UI上需要变化的内容
/// 
/// 该脚本挂在Camera-Interface 物体上，初始化时由GameManagerCtrl实例化
/// 
/// 该界面包含：
/// 界面上方的IconSprite、头像、自定义血条，摄像机控制按钮
/// 界面右侧的道具按钮，子弹预览
/// 界面下视的地图相关
/// 
/// </summary>
public class GunModelWidget : MonoBehaviour {
	#region 变量
	private UISprite _headSprite;//头像Sprite
	private UILabel _expNumLabel;//经验值
	
	//主角相关UI
	private UISprite _hpParentSprite;//血量Sprite
	private UISprite _hpPropParentSprite;
	private UILabel _hpLabel;//带有数字的血量
	private UISlider _hpSlider;//在血量Sprite上自动携带的组件
	private UISlider _hpPropSlider;
	private UILabel _hpPropLabel;
	
	private CustomHp _customHp;//自定义血量类

	private CustomHp _customHpProp;

	/// <summary>
	/// Horizontal spacing used by SetHpNum: item i sits at x = -81 + i * 40, so items 0, 1 and 2
	/// land at -81, -41 and -1.
	/// </summary>
	private int _propertyLenth = 40;//属性之间的间隔

	//界面下方数据相关
	private UIButton _cameraControllerBtn;//摄像机锁定按钮
	//暂停按钮
	private UIButton _pauseBtn;

	private UIButton _preBtn;
	private UIButton _nextBtn;
	private UIButton _changeGunBtn;
	private UILabel _bulletNumLabel;
	private UILabel _bulletAddNumLabel;
	private UILabel _bulletHeroNumLabel;

	private UILabel _labelScoreNum;//玩家分数显示
	private Transform _scorePoint;//加分时偏移量点

	private UIButton _prop1Btn;
	private UIButton _prop2Btn;
	private UIButton _prop3Btn;
	private UISprite _prop1IconSprite;
	private UISprite _prop2IconSprite;
	private UISprite _prop3IconSprite;
	private UILabel _prop1NumLabel;
	private UILabel _prop2NumLabel;
	private UILabel _prop3NumLabel;
	private UISprite _prop1IconCDCoolSprite;
	private UISprite _prop2IconCDCoolSprite;
	private UISprite _prop3IconCDCoolSprite;
	
	private UILabel _playerCanBuyLabel;//玩家未有子弹时提示是否购买子弹

	private UISprite _passGameNeedIconSprite;
	private UILabel _passGameNeedDesLabel;
	private UILabel _passGameNumLabel;
	private TweenAlpha _passGameTween;
	
	/// <summary>
	/// These are assigned only in Start, from HeroEntity's prop list, and then read by the use,
	/// count and cooldown methods.
	/// </summary>
	private PropEntity _prop1;
	private PropEntity _prop2;
	private PropEntity _prop3;

	public Transform ScorePoint
	{
		get
		{
			return _scorePoint;
		}
	}
	
	private GunModeController _gunModelCtr;
	private MatchLevel _matchLevel;
	private eMatchLevelType _matchLevelType;
	
	private TweenPosition _tween;
	
	private UIWidget _topWidget;//界面上方控件
	private UIWidget _bottomWidget;//界面下方控件
	private UIWidget _leftWidget;//界面左侧控件
	
	/// <summary>
	/// Start overwrites this with the hero bullet label's colour, so HaveBullet can restore it
	/// after NoBullet turns the label red.
	/// </summary>
	private Color _oldColor = Color.white;
	
	private TweenAlpha _timerBoomTween;
	private TweenAlpha _abilityTween;
	
	private string _timeLeftStr = string.Empty;
	/// <summary>
	/// These are kept as fields, so in non-endless mode a play mode that the switch does not handle
	/// keeps showing the previous frame's text.
	/// </summary>
	private string strLabel = string.Empty;
	private string strNum = string.Empty;
	
	/// <summary>
	/// Latch for TimeQuitEnd; it is never reset in this class, so the tween and red styling are
	/// applied at most once.
	/// </summary>
	private bool _isPlay = false;
	/// <summary>
	/// Cooldown state, indexed by prop slot (0 for prop 1, 1 for prop 2): _timer holds elapsed
	/// seconds, _time holds the target CD, and _isStartCool says whether counting is active. Index
	/// 2 is never touched.
	/// </summary>
	private float[] _timer = new float[3];
	private float[] _time = new float[3];
	private bool[] _isStartCool = new bool[3];
	private GameObject _doubleKill;
	private float _timeLeft = 0;
	#endregion
	
	#region 函数
	private void Awake()
	{
		// Init runs in Awake so every cached reference is set before Start uses them.
		Init();
	}
	
	// Use this for initialization
	private void Start () 
	{
		//设置按鈕
		_prop1Btn.gameObject.SetActive(false);
		_prop2Btn.gameObject.SetActive(false);
		_prop3Btn.gameObject.SetActive(false);
		
		// Both flashing hints start hidden; UpdatePropNumOnUI below re-shows the hint of any prop
		// whose count is zero.
		_timerBoomTween.gameObject.SetActive(false);
		_abilityTween.gameObject.SetActive(false);
		
		foreach (var _heroProp in HeroEntity.Instance.MyPropList)
		{
			if (_heroProp.ePropName == ePropName.eTimerBoom)
			{
				_prop1Btn.gameObject.SetActive(true);
				_prop1 = _heroProp;
				// The cooldown overlay's collider is enabled only while a cooldown runs (see
				// SetCDCoolTime), so it starts off here.
				ShowAndHideCollider(false, _prop1IconCDCoolSprite);
			}
			
			if (_heroProp.ePropName == ePropName.eAbilityIntensive)
			{
				_prop2Btn.gameObject.SetActive(true);
				_prop2 = _heroProp;
				ShowAndHideCollider(false, _prop2IconCDCoolSprite);
			}
		}
		
		// UpdatePropNumOnUI reads both _prop1 and _prop2, so this assumes the loop found both prop
		// types.
		UpdatePropNumOnUI();
		// Progress 1 of 1 gives fillAmount 1 - 1/1 = 0, so both overlays start empty.
		SetCDCoolProgress(_prop1IconCDCoolSprite, 1, 1);
		SetCDCoolProgress(_prop2IconCDCoolSprite, 1, 1);

		//初始化控制类
		_gunModelCtr = GameManager.Instance.GunModeCtrl;
		_matchLevel = GameManager.Instance.SelectedMatch;
		_matchLevelType = GameManager.Instance.SelectedMatchLevelType;

		//初始化头像
		_headSprite.spriteName = HeroEntity.Instance.HeadPic;
		
		_oldColor = _bulletHeroNumLabel.color;
		
		GameManager.Instance.MinusHp(0);
	}
	
	// Update is called once per frame
	private void Update () 
	{
		UpdatePassGameNeedMethod();
		CheckIsPropCDCool();
	}
	
	//暂停游戏
	public void PauseGameOnClickMethod()
	{
		if (PauseGamePanel.Instance != null)
			return;
		
		GameUIController.Instance.ShowGamePauseUI();
		NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Popup"]);
	}
	
	
	/// <summary>
	/// Turns off the given UIButton component for two seconds, then turns it back on. The three
	/// gun-button handlers start it by name to throttle repeated clicks.
	/// </summary>
	IEnumerator Method(UIButton _UIButton)
	{
		_UIButton.enabled = false;
		yield return new WaitForSeconds(2.0f);
		_UIButton.enabled = true;
	}
	
	//切换上一把枪
	private void PreOnClickMethod()
	{
		if (PauseGamePanel.Instance != null)
			return;
		
		GameManager.Instance.GunModeCtrl.PreOnClickMethod(_changeGunBtn);
		
		NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
		StartCoroutine("Method", _preBtn);
	}
	
	//切换下一把枪
	private void NextOnClickMethod()
	{
		if (PauseGamePanel.Instance != null)
			return;
		
		GameManager.Instance.GunModeCtrl.NextOnClickMethod(_changeGunBtn);
		
		NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
		StartCoroutine("Method", _nextBtn);
	}
	
	
	//更换枪械使用的子弹
	private void ChangeGunOnClickMethod()
	{
		if (PauseGamePanel.Instance != null)
			return;
		
		GunController.Instance.ChangeCartridge();
		
		NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
		StartCoroutine("Method", _changeGunBtn);
	}
	

	public void UpdateHeroHp(float _CurrentHp, float _MaxHp)
	{
		// CustomHp does the animated fill, so this only forwards the current and maximum values.
		_customHp.UpdateValueLerp(_CurrentHp, _MaxHp);
	}

	public void UpdatePropHp(float _CurrentHp, float _MaxHp)
	{
		_customHpProp.UpdateValueLerp(_CurrentHp, _MaxHp);
	}

	public void ShowPropHp()
	{
		// The prop hp bar is hidden in Init and stays hidden until this is called.
		_customHpProp.gameObject.SetActive(true);
	}

	public void HidePropHp()
	{
		_customHpProp.gameObject.SetActive(false);
	}

	private void SetHpNum(int count)
	{
		//此处仅仅是用来显示主角血量数量
		for (int i = 0; i < count; i++)
		{
			// The prefab is loaded inside the loop, so it is fetched once per item. Each copy is
			// parented under the hp background sprite.
			GameObject hpPrefab = Resources.Load("UI/Game/CarModel/OneHp") as GameObject;
			GameObject hpItem = NGUITools.AddChild(_hpParentSprite.gameObject, hpPrefab);
			hpItem.transform.localPosition = new Vector3(-81 + i * _propertyLenth, 0, 0);
		}
	}
	
	//更新UI，枪械更换时由GameManagerCtrl调用
	public void UpdateUI()
	{
		// Refreshes the bullet labels and then the gun icon, both from HeroEntity's current gun.
		UpdateGunBulletNumUI();
		UpdateGunIcon(HeroEntity.Instance.CurrentGun.SpriteName);
	}
	
	public void UpdateGunIcon(string _SpriteName)
	{
		// All four button states get the same sprite, so the icon looks the same when pressed,
		// hovered or disabled.
		_changeGunBtn.normalSprite = _SpriteName;
		_changeGunBtn.pressedSprite = _SpriteName;
		_changeGunBtn.disabledSprite = _SpriteName;
		_changeGunBtn.hoverSprite = _SpriteName;
	}
	
	//更新界面上子弹数量显示
	public void UpdateGunBulletNumUI()
	{
		// Modern, energy and arrow guns show "+cartridge" and "+back shots" at size 25. A
		// limitless gun shows "∞" at size 35. A gun type that is not listed leaves both labels as
		// they were.
		switch (HeroEntity.Instance.CurrentGun.TheType)
		{
		case eGunType.eModern:
			_bulletAddNumLabel.text = "+" + GunController.Instance.GunCartridge.ToString();
			_bulletHeroNumLabel.text = "+" + HeroEntity.Instance.BackShotCount.ToString();
			_bulletAddNumLabel.fontSize = 25;
			_bulletHeroNumLabel.fontSize = 25;
			break;
		case eGunType.eLimitless:
			_bulletAddNumLabel.fontSize = 35;
			_bulletHeroNumLabel.fontSize = 35;
			_bulletAddNumLabel.text = "∞";
			_bulletHeroNumLabel.text = "∞";
			break;
		case eGunType.eEnergy:
			_bulletAddNumLabel.text = "+" + GunController.Instance.GunCartridge.ToString();
			_bulletHeroNumLabel.text = "+" + HeroEntity.Instance.BackShotCount.ToString();
			_bulletAddNumLabel.fontSize = 25;
			_bulletHeroNumLabel.fontSize = 25;
			break;
		case eGunType.eArrow:
			_bulletAddNumLabel.text = "+" + GunController.Instance.GunCartridge.ToString();
			_bulletHeroNumLabel.text = "+" + HeroEntity.Instance.BackShotCount.ToString();
			_bulletAddNumLabel.fontSize = 25;
			_bulletHeroNumLabel.fontSize = 25;
			break;
		}
		
		// The magazine count is written for every gun type, including limitless.
		_bulletNumLabel.text = GunController.Instance.GunCurrentBulletNum.ToString();
	}
	
	//使用道具1
	private void UseProp1()
	{
		if (PauseGamePanel.Instance != null)
			return;

		// With a count above zero the prop is used and its cooldown starts. At zero the click only
		// tries to buy one with coins, and a later click uses it.
		if (0 < _prop1.Count)
		{
			GameManager.Instance.GunModeCtrl.UsePropMethodByPlayer(_prop1);
			SetCDCoolTime(_prop1IconCDCoolSprite, _prop1);
		}
		else
		{
			// _eLostCause set to None means the purchase went through; any other value is reported
			// as a lack of coins.
			PayPropArgs _tmp = PaySingleton.Instance.UseCoinBuyProp(_prop1, 1);
			
			if (_tmp._eLostCause == eLostCause.None)
			{
				InfoSingleton.Instance.Add("-" + _prop1.GoldCoinPrice + "Coin,+" + _prop1.Name);
			}
			else
			{
				InfoSingleton.Instance.Add("You don't have enough coins, please recharge");
			}
		}
		
		// Counts and icon tint are refreshed on every path, whether the prop was used, bought or
		// the purchase failed.
		UpdatePropNumOnUI();
		NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
	}
	
	//使用道具二
	private void UseProp2()
	{
		if (PauseGamePanel.Instance != null)
			return;
		
		if (0 < _prop2.Count)
		{
			GameManager.Instance.GunModeCtrl.UsePropMethodByPlayer(_prop2);
			SetCDCoolTime(_prop2IconCDCoolSprite, _prop2);
		}
		else
		{
			PayPropArgs _tmp = PaySingleton.Instance.UseCoinBuyProp(_prop2, 1);
			
			if (_tmp._eLostCause == eLostCause.None)
			{
				InfoSingleton.Instance.Add("-" + _prop2.GoldCoinPrice + "Coin,+" + _prop2.Name);
			}
			else
			{
				InfoSingleton.Instance.Add("You don't have enough coins, please recharge");
			}
		}
		
		UpdatePropNumOnUI();
		NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
	}
	
	//使用道具三
	private void UseProp3()
	{
		
	}
	
	//购买子弹事件
	private void BuyBackBulletMethod(GameObject _Go)
	{
		// Looks up the bullet prop by its resource name in the hero's inventory and tries to buy
		// one unit with coins.
		PropEntity _prop = HeroEntity.Instance.GetPropEntity("ResName13");
		PayPropArgs _tmp = PaySingleton.Instance.UseCoinBuyProp(_prop, 1);
		
		if (_tmp._eLostCause == eLostCause.None)
		{
			// Only on a successful purchase are the back bullets added, the labels refreshed and
			// the red warning cleared through HaveBullet.
			HeroEntity.Instance.UpdateAddBackBulletNum(_prop);
			UpdateGunBulletNumUI();
			
			InfoSingleton.Instance.Add("-" + _prop.GoldCoinPrice + "Coin,+" + _prop.Name);
			HaveBullet();
		}
		else
		{
			InfoSingleton.Instance.Add("You don't have enough coins, please recharge");
		}
	}
	
	//提示玩家没有子弹
	public void NoBullet()
	{
		// Shows the buy prompt and turns the hero bullet label red. Init wires clicks on that
		// label to BuyBackBulletMethod, so it doubles as the buy button.
		InfoSingleton.Instance.Add("Your bullet is insufficient, please purchase!");
		_playerCanBuyLabel.gameObject.SetActive(true);
		_bulletHeroNumLabel.color = Color.red;
	}
	
	//提示玩家有子弹
	public void HaveBullet()
	{
		_playerCanBuyLabel.gameObject.SetActive(false);
		_bulletHeroNumLabel.color = _oldColor;
	}
	
	//更改需要完成关卡的条件
	public void UpdatePassGameNeedMethod()
	{
		// In non-endless levels the goal text depends on the play mode. For Live with SurviveTime
		// 60 and SurviveTimer 12.5, _timeLeft is 47.5, and rounding to two decimals shows "47.5".
		if (_matchLevelType != eMatchLevelType.GunEndLess)
		{
			eMatchPlayMode tPlayMode = _gunModelCtr.GunCurrentData.PlayMode;
			string tSpirteName = " 末日UI-游戏-06条件模式";
			
			switch (tPlayMode)
			{
			case eMatchPlayMode.Kill:
				strLabel = "Zombies Destroy:";
				strNum = GunController.Instance.KillNPCNum + "/" + _matchLevel.KillNPCCount;
				break;
			case eMatchPlayMode.Rescue:
				strLabel = "Hostages Rescued:";
				strNum = GunController.Instance.RescueTheNPCNumber + "/" + _matchLevel.RescueNPCCount;
				break;
			case eMatchPlayMode.Live:
				_timeLeft = _matchLevel.SurviveTime - _gunModelCtr.GunCurrentData.SurviveTimer;
				_timeLeftStr = System.Math.Round(System.Convert.ToDouble(_timeLeft), 2).ToString();
				strLabel = "Time left:";
				strNum = _timeLeftStr;
				break;
			}
			
			SetPassGameNeedMethod(strLabel, strNum, tSpirteName);
		}
		else
		{
			// Endless mode shows only the running kill count, with no target.
			string StrLabel = "Zombies Destroy:";
			string strNum = GunController.Instance.KillNPCNum.ToString();
			
			string tSpirteName = "末日UI-游戏-06条件模式";
			
			SetPassGameNeedMethod(StrLabel, strNum, tSpirteName);
		}
	}
	
	//设置玩家完成关卡的条件
	private void SetPassGameNeedMethod(string _StrLabel, string _StrNum, string _StrSpriteName)
	{
		// Writes the goal description and the progress number into the left-side widget.
		_passGameNeedDesLabel.text = _StrLabel;
		_passGameNumLabel.text = _StrNum;
		_passGameNeedIconSprite.spriteName = "末日UI-游戏-06条件模式";
	}

	/// <summary>
	/// 初始化：获取界面相关按钮、图片
	/// </summary>
	private void Init()
	{
		//上方控件相关
		_headSprite = transform.Find("TopWidget/HeadSprite").GetComponent<UISprite>();
		_expNumLabel = transform.Find("TopWidget/ExpNumLabel").GetComponent<UILabel>();
		_hpParentSprite = transform.Find("TopWidget/HpBgSprite").GetComponent<UISprite>();
		_hpSlider = transform.Find("TopWidget/HpBgSprite").GetComponent<UISlider>();
		// The hp text is taken as the first UILabel under the slider object.
		_hpLabel = _hpSlider.GetComponentInChildren<UILabel>();

		_hpPropParentSprite = transform.Find("TopWidget/HpPropBgSprite").GetComponent<UISprite>();
		_hpPropSlider = transform.Find("TopWidget/HpPropBgSprite").GetComponent<UISlider>();
		_hpPropLabel = _hpPropSlider.GetComponentInChildren<UILabel>();


		_customHp = transform.FindChild("TopWidget/HpSilderWidget").GetComponent<CustomHp>();
		_customHpProp = transform.FindChild("TopWidget/HpPropSilderWidget").GetComponent<CustomHp>();

		_passGameNeedIconSprite = transform.FindChild("LeftWidget/PassGameNeedIconSprite").GetComponent<UISprite>();
		_passGameNeedDesLabel = transform.FindChild("LeftWidget/PassGameNeedIconSprite/PassGameNeedDesLabel").GetComponent<UILabel>();
		_passGameNumLabel = transform.FindChild("LeftWidget/PassGameNeedIconSprite/PassGameNumLabel").GetComponent<UILabel>();
		_passGameTween = _passGameNumLabel.GetComponent<TweenAlpha>();

		// The prop hp bar starts hidden until ShowPropHp is called.
		HidePropHp();

		_cameraControllerBtn = transform.Find("TopWidget/CameraControllerBtn").GetComponent<UIButton>();
		_pauseBtn = transform.Find("TopWidget/PauseBtn").GetComponent<UIButton>();
		
		//下方控件相关
		_preBtn = transform.Find("BottomWidget/PreBtn").GetComponent<UIButton>();
		_nextBtn = transform.Find("BottomWidget/NextBtn").GetComponent<UIButton>();
		_changeGunBtn = transform.Find("BottomWidget/ChangeGunBtn").GetComponent<UIButton>();
		_bulletNumLabel = transform.Find("BottomWidget/BulletNumLabel").GetComponent<UILabel>();
		_bulletAddNumLabel = transform.Find("BottomWidget/BulletAddNumLabel").GetComponent<UILabel>();
		_bulletHeroNumLabel = transform.Find("BottomWidget/BulletHeroNumLabel").GetComponent<UILabel>();
		
		_playerCanBuyLabel = transform.FindChild("BottomWidget/ShowCanBuyLabel").GetComponent<UILabel>();
		// The buy prompt starts hidden; only NoBullet shows it and HaveBullet hides it again.
		_playerCanBuyLabel.gameObject.SetActive(false);
		
		_prop1IconSprite = transform.Find("BottomWidget/Prop1Bg/Sprite").GetComponent<UISprite>();
		_prop2IconSprite = transform.Find("BottomWidget/Prop2Bg/Sprite").GetComponent<UISprite>();
		_prop3IconSprite = transform.Find("BottomWidget/Prop3Bg/Sprite").GetComponent<UISprite>();
		
		_timerBoomTween = transform.FindChild("BottomWidget/TimeBoomSprite").GetComponent<TweenAlpha>();
		_abilityTween = transform.FindChild("BottomWidget/AbilitiySprits").GetComponent<TweenAlpha>();
		
		_prop1Btn = transform.Find("BottomWidget/Prop1Bg").GetComponent<UIButton>();
		_prop2Btn = transform.Find("BottomWidget/Prop2Bg").GetComponent<UIButton>();
		_prop3Btn = transform.Find("BottomWidget/Prop3Bg").GetComponent<UIButton>();
		
		_prop1NumLabel = _prop1Btn.transform.FindChild("Num").GetComponent<UILabel>();
		_prop2NumLabel = _prop2Btn.transform.FindChild("Num").GetComponent<UILabel>();
		_prop3NumLabel = _prop3Btn.transform.FindChild("Num").GetComponent<UILabel>();
		
		_prop1IconCDCoolSprite = _prop1IconSprite.transform.FindChild("CDCool").GetComponent<UISprite>();
		_prop2IconCDCoolSprite = _prop2IconSprite.transform.FindChild("CDCool").GetComponent<UISprite>();
		_prop3IconCDCoolSprite = _prop3IconSprite.transform.FindChild("CDCool").GetComponent<UISprite>();


		
		//动画
		_tween = GetComponent<TweenPosition>();
		
		//当页面上的主角子弹UI文本任意一个被点击时
		UIEventListener.Get(_bulletHeroNumLabel.gameObject).onClick = BuyBackBulletMethod; 
		
		//按钮点击事件监听
		_pauseBtn.onClick.Add(new EventDelegate(this, "PauseGameOnClickMethod"));
		// EventDelegate binds each handler by its method-name string, so renaming a handler method
		// breaks the button binding.
		_cameraControllerBtn.onClick.Add(new EventDelegate(this, "CameraControllOnClickMethod"));
		_preBtn.onClick.Add(new EventDelegate(this, "PreOnClickMethod"));
		_nextBtn.onClick.Add(new EventDelegate(this, "NextOnClickMethod"));
		_changeGunBtn.onClick.Add(new EventDelegate(this, "ChangeGunOnClickMethod"));
		
		_prop1Btn.onClick.Add(new EventDelegate(this, "UseProp1"));
		_prop2Btn.onClick.Add(new EventDelegate(this, "UseProp2"));
		_prop3Btn.onClick.Add(new EventDelegate(this, "UseProp3"));
		
		_labelScoreNum = transform.FindChild("TopWidget/LabelScoreNum").GetComponent<UILabel>();
		_scorePoint = transform.FindChild("ScoreFollowPoint").transform;
		
		_topWidget = transform.FindChild("TopWidget").GetComponent<UIWidget>();
		_bottomWidget = transform.FindChild("BottomWidget").GetComponent<UIWidget>();
		_leftWidget = transform.FindChild("LeftWidget").GetComponent<UIWidget>();
		_doubleKill = transform.FindChild("DoubleKill").gameObject;
		
	}
	
	/// <summary>
	/// 界面隐藏
	/// </summary>
	public void HideUITweenMethod()
	{
		// Plays the position tween forward and deactivates the object in the same call.
		// ShowUITweenMethod reactivates it and plays the tween in reverse.
		_tween.PlayForward();
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// 界面出现
	/// </summary>
	public void ShowUITweenMethod()
	{
		_tween.PlayReverse();
		gameObject.SetActive(true);
	}
	
	//按钮设定
	private void ShowAndHideCollider(bool _Value, UISprite _UISprite)
	{
		// Toggles the collider on the sprite's GameObject through the legacy Component.collider
		// property.
		_UISprite.collider.enabled = _Value;
	}
	
	//设置按钮上道具数量
	public void UpdatePropNumOnUI()
	{
		// A prop with a count above zero shows a white icon and hides its flashing hint. At zero
		// the icon turns gray and the hint is shown. The bullet labels are refreshed afterwards.
		_prop1NumLabel.text = _prop1.Count.ToString();
		_prop2NumLabel.text = _prop2.Count.ToString();
		
		if (_prop1.Count > 0)
		{
			_prop1IconSprite.color = Color.white;
			_timerBoomTween.gameObject.SetActive(false);
		}
		else
		{
			_prop1IconSprite.color = Color.gray;
			_timerBoomTween.gameObject.SetActive(true);
		}
		
		if (_prop2.Count > 0)
		{
			_prop2IconSprite.color = Color.white;
			_abilityTween.gameObject.SetActive(false);
		}
		else
		{
			_prop2IconSprite.color = Color.gray;
			_abilityTween.gameObject.SetActive(true);
		}

		UpdateGunBulletNumUI();
	}
	
	//开始计算CD时间
	private void SetCDCoolTime(UISprite _UISprite, PropEntity _PropEntity)
	{
		// Finds the slot by comparing the prop's ResName with the two cached props. It then
		// enables that overlay's collider, stores the prop's CD as the target and starts counting.
		if (_PropEntity.ResName == _prop1.ResName)
		{
			ShowAndHideCollider(true, _prop1IconCDCoolSprite);
			_time[0] = _prop1.CD;
			_isStartCool[0] = true;
		}
		else if (_PropEntity.ResName == _prop2.ResName)
		{
			ShowAndHideCollider(true, _prop2IconCDCoolSprite);
			_time[1] = _prop2.CD;
			_isStartCool[1] = true;
		}
		
	}
	
	//判断CD计时是否到达
	private void CheckIsPropCDCool()
	{
		// Called every frame from Update. For example, with CD 5, after 2 seconds fillAmount is 1
		// - 2/5 = 0.6. Once elapsed time exceeds 5, the timer resets to 0, counting stops and the
		// overlay collider is turned off.
		if (_isStartCool[0])
		{
			_timer[0] += Time.deltaTime;
			// Progress uses _prop1.CD while the end check uses _time[0]; both hold the same value,
			// set by SetCDCoolTime.
			SetCDCoolProgress(_prop1IconCDCoolSprite, _timer[0], _prop1.CD);
			
			if (_time[0] < _timer[0])
			{
				_timer[0] = 0;
				_isStartCool[0] = false;
				ShowAndHideCollider(false, _prop1IconCDCoolSprite);
			}
		}
		
		if (_isStartCool[1])
		{
			_timer[1] += Time.deltaTime;
			SetCDCoolProgress(_prop2IconCDCoolSprite, _timer[1], _prop2.CD);
			
			if (_time[1] < _timer[1])
			{
				_timer[1] = 0;
				_isStartCool[1] = false;
				ShowAndHideCollider(false, _prop2IconCDCoolSprite);
			}
		}
	}
	
	private void SetCDCoolProgress(UISprite _UISprite, float _Now, float _Max)
	{
		// The fill goes from 1 at the start of a cooldown down to 0 at its end. A zero _Max is a
		// float division, so it gives infinity or NaN rather than throwing.
		_UISprite.fillAmount = 1.0f - _Now / _Max;
	}
	
	public void UpdatePlayerScore()
	{
		// Reads the score from GameManager each time it is called; nothing here caches it.
		_labelScoreNum.text = GameManager.Instance.PlayerScore.ToString();	
	}

	//显示界面UI（真实显示）
	public void ShowUI()
	{
		// The three containers are null-checked, but _doubleKill is not, because Init always
		// assigns it from a Find.
		if (_topWidget != null)
			_topWidget.gameObject.SetActive(true);

		if (_bottomWidget != null)
			_bottomWidget.gameObject.SetActive(true);

		if (_leftWidget != null)
			_leftWidget.gameObject.SetActive(true);

		_doubleKill.SetActive(true);
	}

	//隐藏界面UI（是否可选）
	public void HideUI()
	{
		// Only containers that are currently active are switched off.
		if (_topWidget != null && _topWidget.gameObject.activeSelf)
			_topWidget.gameObject.SetActive(false);

		if (_bottomWidget != null && _bottomWidget.gameObject.activeSelf)
			_bottomWidget.gameObject.SetActive(false);

		if (_leftWidget != null && _leftWidget.gameObject.activeSelf)
			_leftWidget.gameObject.SetActive(false);

		_doubleKill.SetActive(false);
	}
	
	public void TimeQuitEnd()
	{
		// Fades the goal number with its tween and restyles it red at size 30, at most once per
		// component lifetime.
		if (!_isPlay)
		{
			_isPlay = true;
			_passGameTween.PlayForward();
			_passGameNumLabel.color = Color.red;
			_passGameNumLabel.fontSize = 30;
		}
	}
	#endregion
}
