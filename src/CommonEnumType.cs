/// <summary>
/// None is the last member, so its value equals the count of real kinds; inserting a member before
/// it shifts None and every later value.
/// </summary>
public enum eDoubleKillType
{
	eKillNPCNormal,      //普通击杀
	eKillNPCHitHead,     //打爆脑袋连续击杀
	eCollectGo,          //吃收集物不是吃加分的东西
	eHitObstacle,        //撞到障碍
	None,
}

/// <summary>
/// Members are positional, so reordering or inserting changes the stored value of every later
/// condition kind.
/// </summary>
public enum eConditionType
{
	eKillNPCNum, //击杀NPC数目
	eCarModeMaxScores,//摩托模式最高得分
	eCarModeCollectGoNum,//摩托模式收集物数目
	eCarModeGetAddSpeedNum,//摩托模式拿道具数目

	eGunModeMaxScore,//枪械模式最高得分
	eGunModeUseBoomNum,//枪械模式使用定时炸弹数目
	eGunModeUseAbilityNum,//枪械模式使用能量数目
	eGunModeShootAddScoreNum,//枪械模式射中加分箱数目
	
	eGunModeUseBulletNum,//枪械模式使用子弹数
	
    eUseCopperNum,  //消费铜币数
    eUseGoldNum,    //消费金币数
    eUseDiammonNum, //消费钻石数
    eHaveCarNum,    //拥有战车数目
    eHaveGunNum,    //拥有枪械数目
    eSignedNum,     //签到天数 
    eFirstPassNormalLevelNum, //初次通过普通关卡数目
    eFirstPassSpecialLevelNum,//初次通过特殊关卡数目
    eGetGoldStarNum,//拿金星星数目
}

public enum eMatchLevelType
{
	None,
	Normal,      //正常关卡
	CarEndLess,  //摩托车无尽模式
	GunEndLess,  //枪械无尽模式
}

/// <summary>
/// None is -1 so that 0 stays the first real button; keep the explicit numbers if members are
/// added.
/// </summary>
public enum eBtnTypeThisWidget
{
    None = -1,
    eAbout = 0,//关于
    eHelp = 1,//帮助
    eSetUp = 2,//设置
}

public enum eMatchPlayMode
{
	Hit,         //撞击
	Speed,       //速度
	Collect,     //收集
	Rescue,      //营救
	Live,        //生存
	Kill,        //杀掉
	None,        
}

public enum ePlayerDeadReasonType
{
	eHpLowZero,          //血量小于等于0
	eHitModeNumLess,     //撞击模式数目少于
	eSpeedModeTimeLess,  //速度模式,时间到
	eCollectModeNumLess, //收集模式数目少于
	eRescueKillNPC, //营救模式打到了怪
	None,
}

public enum eRewardType
{
    eCopper,  //铜币
    eGold,    //金币
    eDiammon, //钻石
    eProp,    //道具
}

public enum eCarOrGun//战车机枪
{
	eCar,
	eGun,
	None,
}

public enum eTaskType//任务类型
{
	eCarMode,      
	eGunMode,      
	eMoney,        
	eOther,        
}

//难度等级
//Before与全部字相关的,
public enum eDifficultyLevel
{ 
	BeforeEasy,      //在容易之前
	Easy,            //容易
	BeforeMiddle,    //在中等之前
	Middle,          //中等
	BeforeHigh,      //在高之前
	High,            //高
	BeforeBest,      //在最好之前
	Best,            //最好
	/// <summary>
	/// The Special levels come after Best, so an ordered check against Best also counts them as
	/// higher.
	/// </summary>
	SpecialEasy,     //特殊容易
	SpecialMiddle,   //特殊中等
	SpecialHigh,     //特殊高等
	None,            //无
}

//游戏结束后星级结果
public enum eStarType
{
	eCopper,  //铜星
	eSilver,  //银星
	eGold,    //金星
	None,     //无
}

public enum eNPCType
{
	Human,       //人
	Normal,      //普通车
	Speed,       //速度车
	Boom,        //原子弹车
	Remote,      //遥感车
	Tank,        //坦克车
}

public enum eNPCMode
{
	CarModeNPC,
	GunModeNPC,
}

//eCurrent前用于激活使用
public enum ePointType 
{
	eCameraPoint,     //摄像机
	eSpawnPoint1,     //出生点1
	eSpawnPoint2,     //出生点2
	eSpawnPoint3,     //出生点3
	eSpawnPoint4,     //出生点4
	eCurrentSpawnPoint,//当前出生点
}

//NPC资源名
public enum eNPCResName
{
	None,
	JMS_A_01,//普通怪
	JMS_A_03,//遥感车
	JMS_A_04,//坦克车
	JMS_A_05,//速度电子
	JMS_A_06,//原子电子
	JMS_A_07,//人
	JMS_A_09,//原子车未做
	JMS_A_10,//遥感爆炸未做
	JMS_A_S01,//波斯车
	JMS_A_S02,//土车
}

public enum eDiammonOrGoldLimit
{
	eDiammonLimit,
	eGoldLimit,
	None,
}
public enum eLostCause
{
	eCopperCoinLimit,
	eGoldCoinLimit,
	eDiammonLimit,
	eRMBLimit,
	DontKnowReson,
	None,
}
public enum eRechargeType
{
	eUseRMBToDiammon,
	eUseDiammonToGold,
	None,
}

//射击模式
public enum eMatchLevelPlayType
{
	EarlyCar,//先车后枪
	EarlyGun,//先枪后车
	OnlyCar,//只车
	OnlyGun,//只枪
}

public enum ePositionType
{
	eLeft,
	eRight,
	None,
}
//障碍类型
public enum eObstacleType
{
	None,
	BigStone,//大石头
	MiddleStone,//中石头
	SmallStone,//小石头
	RedOilDrum,//红油桶
	BlueOilDrum,//蓝油桶
	GreyOilDrum,//灰油桶
	CapsuleBarricades,//胶囊路障
	BoxBarricades,//盒式路障 
	RedCar, 
	GreenCar,
	BlueCar,
	OrangeCar,
	BigBlueCar,
	BigOldGreenCar,
	BigSmallGreenCar,
	BigWhiteCar,
	OldOne,
	OldTwo,
	OldThree,
	OldFour,
	OldFive,
	OldSix,
	OldSeven,//旧版七
}

public enum eParticleType
{
	eMachineGun,//车机枪
	ePlayerGod,//玩家无敌状态（包括战车无敌和枪械充能状态）
	eEatProp,//吃道具特效
	eHitOtherGo,//撞到障碍物
	eCarDeadBoom,//车死掉爆炸
	eCarBackToLife,//车死亡复活
	eSmoking,//烟特效
	eAirPoking,//喷火（气体喷射）
	eCollectGo,//收集物品
	eCarDrift,//汽车漂移
	eGunBackToLife,//枪械复活
	eTimerBoom,//定时爆炸
	eAbilityIntensive,//使用能量
	
	eNPCNormalApplyDamage, //怪普通冲击力特效
	eNPCHitHeadApplyDamage,//怪爆头冲击力特效
	
	eShootingFire,//扫射特效
	
	eShootingPlane,//射击平面
	
	eAddScore,//加分
	
	eNPCNormalAttack,//普通怪打到的特效
	eNPCWeaponAttack,//遥感怪打到的特效
	eNPCBoomAttack,//爆炸类怪物打到的特效
	eNPCBoom,//怪物自爆炸
	
	eBoom,//主角死亡爆炸
	
	eMinusHp,//减血
	eHpVeryLow,//血很少
	
	ePassGame,
	eFailGame,
	
	eGunAddLevel,
	
	eCarBuyHanger,
	
	eIndianaStart,
	eIndianaEnd,
	
	ePlotModeSelect,
	eCarEndLessModeSelect,
	eGunEndLesModeSelect,
	
    eMapCurrentNormalMaxLevel,//当前最高普关
    eMapCurrentSpecialMaxLevel,//当前最高特关
    eMapSpecialEffect,//地图特殊标识
    eButtonOnClick,//按钮点击
    eSilderVaule,//滑动条拖动
    eGunChangeBullet,
}

public enum eCustomHpSlider
{
	eAttack,//攻击
	eShootSpeed,//射速
	eControll,//操控
	eBullet,//子弹
	None,
}

public enum eCoinType
{//铜币,金币,钻石
	Diammon,//钻石
	GoldCoin,//金币
	CopperCoin,//铜币
	RMB,//人民币
	None,
}

public enum eGetType
{
	eBuy,//购买
	eGift,//送礼
	eIndiana,//夺宝
}

/// <summary>
/// Receives the reason a purchase failed or was limited; None appears to mean no limit was hit.
/// </summary>
public delegate void SureBuyDel(eLostCause _LostCause);


//购物狂类型
public enum ShopTypeAboutUI
{
	PropShop,//道具商城
	IndianaShop,//夺宝大师
	GiftsShop,//礼物描述
	RechargeShop,//钻石商城
}

//static 静态   dynamic动态
public enum SceneLoadType
{
    eStatic,
    eDynamic,
}

/// <summary>
/// Values are positional and may be saved or compared as numbers, so add new kinds only at the end.
/// </summary>
public enum eEntityType
{
	//道具
	Diammon,   //钻石
	GoldCoin,  //金币
	CopperCoin,//铜币
	Car,       //汽车
	GameBox,//游戏箱子
	GiftPack,//鼓包
	Gun,//枪
	Hanger,//吊床
	Hero,//主角
	NPC,//nps
	Prop,//道具
}

public enum eStyle//低中高
{
	Low,
	Middle,
	Hight,
	None,
}

public enum ControllerSensitivity
{//方向控制器敏感度
	Low,
	Middle,
	Hight,
}

public enum eDirType
{
	eX,
	eY,
	eZ,
	None,
}


public enum ePlatfromType
{
	eAndroid,
	eWin,
	eIphone,
}

public enum eSureBuyEntityType
{
	eRMBToDiammon,   //人民币兑换钻石
    eDiammonToCopper, //钻石兑换铜币
	eDiammonToGold,  //钻石兑换金币
	eGift,           //礼物
	eCar,            //赛车
	eGun,            //枪械
	None,            //默认
}

public enum eCourseType
{
	MainMenu,//主菜单
	Game,    //游戏内
	None,    
}

public enum eAdMobType
{
	ExitGame,        //退出游戏
	BackToHome,      //回到主页
	PauseReplay,     //暂时灭游戏返回重玩
	PauseHome,       //暂时灭游戏返回主页
	CarParkToHome,   //车场返回主页
	MapSelectToCarPark,//地图选择返回车场
	PropSelectBack,//道具选择返回上个菜单
	NoBackToLife,//游戏结束后普通复活
	SignIn,//签到
	None
}

public enum eGameStatus
{
	Idle,        //空
	Gaming,      //游戏中
	Paused,      //暂停
	Over,        //游戏失败复活结束
	HeroDie,     //游戏死亡,选择返回或者立刻复活
}

public enum eGameBoxType
{
	None,
	Obstacle,//障碍物
	AddSpeedProp,//加速道具
	CollectGo,//收集物
	AddScore,//加分箱
	NPCWeapon,//遥感车武器
}

/// <summary>
/// Member names are Chinese identifiers and may double as display or lookup text, so renaming one
/// changes that text.
/// </summary>
public enum eGiftType
{
	新兵枪械, //新兵枪械
	新兵战车, //新兵战车
	火力全开,
	战神之铠,
	磁能风暴, //磁能风暴
	啸风战车, //啸风战车
	None,
}

public enum eGameType
{
	eStart,     
	eEnd,  
	None,
}

public enum eGunType
{
	eArrow,     //弓弩
	eEnergy,    //电能
	eModern,    //现代
	eLimitless, //无限
}

public enum ePropName
{//道具名字
	eMissile,      //!<导弹
	eMachineGun,   //!<机枪
	eAddSpeed,     //!<加速
	eTimerBoom,    //!<定时炸弹
	eAbilityIntensive, //!<能量
	eBackToLife,  //!<复活
	eAddHp,       //!<加血
	eAddScores,   //!<加分
	eAddMoney,    //!<加钱
	eAddBackShootBullet,//!<回退
	None,         //!<无
}

/// <summary>
/// Names follow the gun resource names; None is last, so its value equals the number of guns.
/// </summary>
public enum eGunResName
{
	eJMC_A_01,//枪械A
	eJMC_A_02,//枪械B
	eJMC_A_03,//枪械C
	eJMC_A_04,//枪械D
	eJMC_A_05,//枪械E
	eJMC_A_06,//枪械F
	eJMC_A_07,//枪械G
	eJMC_A_08,//枪械H
	eJMC_A_09,//枪械I
	eJMC_A_10,//枪械J
	eJMC_A_11,//枪械K
	None,
}

public enum eCarAudioType
{
	eAddSpeed,
	eCutSpeed,
	eNormalDrove,
	eEatAddProp,
	eGod,
	eMachineGun,
	eMissile,
	eCollectGo,
	eEffectBg,
    None,
}

public enum eGunAudioType
{
	eShooting,
	eChangeCartridge,
	eUsetimerBoom,
	eUseAbility,
	None,
}

public enum eStatisticsType
{
	ePlayerLevel,        //玩家等级
	eTask,               //任务
	eKillNPC,            //杀怪数字
	eHitObstacle,        //打到障碍物数目
	eHaveCar,            
	eHaveGun,            
	eOpenLock,           //开银锁数目
	eGetGoldStar,        //通关拿金星数目
	eCarEndLessMaxScores,//赛车无尽模式最高分
	eGunEndLessMaxScores,//枪械无尽模式最高分
}
