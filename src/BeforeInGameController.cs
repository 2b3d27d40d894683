/*
 * Runs the menu scene shown before a race. Awake restores the last chosen car name and index from
 * PlayerPrefs. Start finds the UI root, mask, top bar and car anchors by scene path, then opens
 * one screen picked by GameManager flags (car park, prop select, map select, gift) or else the
 * home page with the remembered car. Screens are loaded from Resources and added under the UI
 * root; the ShowBWidget overloads lay a screen over a dimming mask and HideB brings back the
 * screen they hid. Only one car instance is shown at a time, and each swap writes the choice back
 * to HeroEntity and PlayerPrefs.
 */
using UnityEngine;
using System.Text.RegularExpressions;

/// <summary>
/// Before in game controller.
/// 主菜单控制器
/// </summary>
public class BeforeInGameController : MonoBehaviour 
{
    //单例
    public static BeforeInGameController Instance;

    /// <summary>
    /// 全局
    /// </summary>
    #region

    private  Vector3 _carPos = new Vector3(0f, 0f, -0.4f);
    /// <summary>
    /// Yaw applied as local Euler angles only by the four Creat...View methods;
    /// UpdateCarByIndexChange leaves the prefab's own rotation.
    /// </summary>
    private Vector3 _carLocalAngular = new Vector3(0f, -130f, 0f);
    private string _oldCarResName = string.Empty;

    /// <summary>
    /// Each assignment through the setter also writes PlayerPrefs, while Awake fills the backing
    /// field directly, so loading writes nothing back.
    /// </summary>
    public string OldCarResName
    {
        get
        {
            return _oldCarResName;
        }
        set
        {
            _oldCarResName = value;
            PlayerPrefs.SetString("HeroEntity_OldCarResName", _oldCarResName);
        }
    }
    private int _oldCarIndex;

    /// <summary>
    /// Same write-through as OldCarResName, under its own PlayerPrefs key.
    /// </summary>
    public int OldCarIndex
    {
        get
        {
            return _oldCarIndex;
        }
        set
        {
            _oldCarIndex = value;
            PlayerPrefs.SetInt("HeroEntity_OldCarIndex", _oldCarIndex);
        }
    }

    /// <summary>
    /// uiroot节点
    /// </summary>
    public GameObject UiRoot;
    /// <summary>
    /// TopWidget
    /// </summary>
    private UIWidget _topWidget;

    /// <summary>
    /// 阴影
    /// </summary>
    private UISprite _maskSprite;

    /// <summary>
    /// 上一个视图界面
    /// </summary>
    private GameObject _lastWigetGo;

    /// <summary>
    /// 音效控制器
    /// </summary>
    public BeforeInGameSoundCtr AudioCtr;

    /// <summary>
    /// Seeds _carIndex from the saved index, so next/previous browsing continues from the
    /// remembered position instead of zero.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        _oldCarResName = PlayerPrefs.GetString("HeroEntity_OldCarResName", string.Empty);
        _oldCarIndex = PlayerPrefs.GetInt("HeroEntity_OldCarIndex", 0);

        _carIndex = OldCarIndex;

        AudioCtr = GetComponent<BeforeInGameSoundCtr>();
        // A time scale left near zero by an earlier scene is reset to 1; without this, Invoke
        // delays such as the one in NextCarMathod would stall.
        if (Time.timeScale < 0.1f)
        {
            Time.timeScale = 1f;
        }
    }
    
    /// <summary>
    /// Start runs after every Awake, so Instance and the restored car fields are ready before Init
    /// builds views.
    /// </summary>
    void Start()
    {
        Init();

        GameSingleton.Instance.UpdateLockScenesInfo();
        SetUpGameSingleton.Instance.Get();
        SDKManager.Instance.ShowOrHideLandAds(true);
    }

    /// <summary>
    /// Persists HeroEntity, including the CurrentCar that UpdateCarByIndexChange sets while
    /// browsing.
    /// </summary>
    void OnDestroy()
    {
        HeroEntity.Instance.Save();
    }

    /// <summary>
    /// 根据配置和ui界面初始化主菜单按钮
    /// </summary>
    void Init()
    {
        // Records the main camera's starting rotation and position in public fields before any
        // view is created.
        MainCamera = Camera.main;
        OldMainCameraRotation = MainCamera.transform.rotation;
        OldMainCameraPos = MainCamera.transform.position;

        // GameObject.Find returns null when no object has that path, so a missing or renamed scene
        // object throws on the chained member access.
        UiRoot = GameObject.Find("UI Root").gameObject;
        _carParentTra = GameObject.Find("Car").transform;
        _carTraPoint = GameObject.Find("Car/CarPoint").transform; 
        _topWidget = GameObject.Find("UI Root/TopWidget").GetComponent<UIWidget>();
        _maskSprite = GameObject.Find("UI Root/Mask").GetComponent<UISprite>();


        // Both start hidden; the car park, prop select and gift branches turn the top bar back on
        // through FromAWidgetToBWidget, while map select leaves it off.
        HideMask();
        HideTopWidget();

        // Flags are checked in order and the first true one wins; for example, with both
        // IsShowCarParkWidget and IsShowGiftWidget true only the car park opens.
        if (GameManager.Instance.IsShowCarParkWidget)
        {
            CreatCarParkingWidgetView();
        }
        else if (GameManager.Instance.IsShowPropSelectWidget)
            {
                CreatPropSelectWidgetView();
            }
            else if (GameManager.Instance.IsShowMapSelectWidget)
            {
                CreatMapSelectWidgetView();
            }
            else if (GameManager.Instance.IsShowGiftWidget)
                {
                    CreatGiftWidgetView();
                }
                else
                {
                    //按照ui界面的初始化
                    GameObject viewPrefab = CreatView("UI/BeforeInGame/HomePageWidget");
                    // Only the home page branch registers its prefab here and picks the car with
                    // UpdateCarByIndexChange.
                    PushViewInUIDic(viewPrefab);
                    // _First true lets a remembered car name override list entry 0 and restore its
                    // saved index.
                    UpdateCarByIndexChange(0,true);
                    if (SignedSingleton.Instance.NowIsCanSignedIn)
                    {
                        // Passing false keeps the home page visible under the sign-in overlay.
                        Instance.ShowBWidget("UI/BeforeInGame/SignedInWidget", false);
                    }
                }

		UpdateTopUI();
	}

    /// <summary>
    /// 把预设注册到界面，方便滑动使用
    /// </summary>
    public void PushViewInUIDic(GameObject go)
    {
        // The dictionary is keyed by prefab name; a name already present keeps its first entry,
        // and Add is skipped so duplicates do not throw.
        GameObject tempgo = null;
        if (!GameSingleton.Instance.dicUiPrefeb.TryGetValue(go.name, out tempgo))
        {
            GameSingleton.Instance.dicUiPrefeb.Add(go.name, go);
        }
    }

    /// <summary>
    /// 停车场界面
    /// </summary>
    public void CreatCarParkingWidgetView()
    {
        // A home page instance is built only to be handed to FromAWidgetToBWidget, which creates
        // the car park screen and destroys that instance right away.
        SetUpGameSingleton.Instance.Get();
        GameObject prefeb = Resources.Load("UI/BeforeInGame/HomePageWidget") as GameObject;
        UIWidget basePrefeb = prefeb.GetComponent<UIWidget>();
        UIWidget tempSelectWidget = NGUITools.AddChild(UiRoot, basePrefeb.gameObject).GetComponent<UIWidget>();
        tempSelectWidget.SetAnchor(UiRoot, 0, 0, 0, 0);
        FromAWidgetToBWidget(tempSelectWidget, "UI/BeforeInGame/CarParkWidget", true);

        if (LastCarGo != null)
        {
            Destroy(LastCarGo);
        }

        _currentCarEntity = HeroEntity.Instance.CurrentCar;
        CurrentCarGo = Instantiate(_currentCarEntity.CarPrefbsObject) as GameObject;
        // CarParticleCtr is added only when the prefab lacks one, and is told the car's ResName;
        // CarModeRotate is added every time.
        if (CurrentCarGo.GetComponent<CarParticleCtr>() == null)
        {
            CarParticleCtr tempCtr = CurrentCarGo.AddComponent<CarParticleCtr>();
            tempCtr.SetCarEntity(_currentCarEntity.ResName);
        }
        CurrentCarGo.AddComponent<CarModeRotate>();
        LastCarGo = CurrentCarGo;
        CurrentCarGo.transform.position = _carPos;
        CurrentCarGo.transform.localEulerAngles = _carLocalAngular;
        // Parenting after positioning keeps the world position, so the car stays at _carPos in
        // world space under the Car object.
        CurrentCarGo.transform.parent = _carParentTra;
    }

    /// <summary>
    /// 道具选择界面
    /// </summary>
    public void CreatPropSelectWidgetView()
    {
        SetUpGameSingleton.Instance.Get();
        GameObject prefeb = Resources.Load("UI/BeforeInGame/HomePageWidget") as GameObject;
        UIWidget basePrefeb = prefeb.GetComponent<UIWidget>();
        UIWidget tempSelectWidget = NGUITools.AddChild(UiRoot, basePrefeb.gameObject).GetComponent<UIWidget>();
        tempSelectWidget.SetAnchor(UiRoot, 0, 0, 0, 0);
        FromAWidgetToBWidget(tempSelectWidget, "UI/BeforeInGame/PropSelectWidget", true);

        if (LastCarGo != null)
        {
            Destroy(LastCarGo);
        }

        _currentCarEntity = HeroEntity.Instance.CurrentCar;
        CurrentCarGo = Instantiate(_currentCarEntity.CarPrefbsObject) as GameObject;
        if (CurrentCarGo.GetComponent<CarParticleCtr>() == null)
        {
            CarParticleCtr tempCtr = CurrentCarGo.AddComponent<CarParticleCtr>();
            tempCtr.SetCarEntity(_currentCarEntity.ResName);
        }
        CurrentCarGo.AddComponent<CarModeRotate>();
        LastCarGo = CurrentCarGo;
        CurrentCarGo.transform.position = _carPos;
        CurrentCarGo.transform.localEulerAngles = _carLocalAngular;
        CurrentCarGo.transform.parent = _carParentTra;
    }
    /// <summary>
    /// 礼包界面
    /// </summary>
    public void CreatGiftWidgetView()
    {
        SetUpGameSingleton.Instance.Get();
        GameObject prefeb = Resources.Load("UI/BeforeInGame/HomePageWidget") as GameObject;
        UIWidget basePrefeb = prefeb.GetComponent<UIWidget>();
        UIWidget tempSelectWidget = NGUITools.AddChild(UiRoot, basePrefeb.gameObject).GetComponent<UIWidget>();
        tempSelectWidget.SetAnchor(UiRoot, 0, 0, 0, 0);
        // The gift path opens the car park screen and then lays a GiftsShop shop over it, hiding
        // the car park until HideB.
        FromAWidgetToBWidget(tempSelectWidget, "UI/BeforeInGame/CarParkWidget", true);
        BeforeInGameController.Instance.ShowBWidget("UI/BeforeInGame/ShopWidget", ShopTypeAboutUI.GiftsShop, eDiammonOrGoldLimit.None, true);

        if (LastCarGo != null)
        {
            Destroy(LastCarGo);
        }

        _currentCarEntity = HeroEntity.Instance.CurrentCar;
        CurrentCarGo = Instantiate(_currentCarEntity.CarPrefbsObject) as GameObject;
        if (CurrentCarGo.GetComponent<CarParticleCtr>() == null)
        {
            CarParticleCtr tempCtr = CurrentCarGo.AddComponent<CarParticleCtr>();
            tempCtr.SetCarEntity(_currentCarEntity.ResName);
        }
        CurrentCarGo.AddComponent<CarModeRotate>();
        LastCarGo = CurrentCarGo;
        CurrentCarGo.transform.position = _carPos;
        CurrentCarGo.transform.localEulerAngles = _carLocalAngular;
        CurrentCarGo.transform.parent = _carParentTra;
    }

    /// <summary>
    /// 地图选择界面
    /// </summary>
    public void CreatMapSelectWidgetView()
    {
        SetUpGameSingleton.Instance.Get();
        GameObject prefeb = Resources.Load("UI/BeforeInGame/HomePageWidget") as GameObject;
        UIWidget basePrefeb = prefeb.GetComponent<UIWidget>();
        UIWidget tempSelectWidget = NGUITools.AddChild(UiRoot, basePrefeb.gameObject).GetComponent<UIWidget>();
        tempSelectWidget.SetAnchor(UiRoot, 0, 0, 0, 0);
        // False leaves the top bar hidden for map selection.
        FromAWidgetToBWidget(tempSelectWidget, "UI/BeforeInGame/MapSelectWidget", false);

        if (LastCarGo != null)
        {
            Destroy(LastCarGo);
        }

        _currentCarEntity = HeroEntity.Instance.CurrentCar;
        CurrentCarGo = Instantiate(_currentCarEntity.CarPrefbsObject) as GameObject;
        if (CurrentCarGo.GetComponent<CarParticleCtr>() == null)
        {
            CarParticleCtr tempCtr = CurrentCarGo.AddComponent<CarParticleCtr>();
            tempCtr.SetCarEntity(_currentCarEntity.ResName);
        }
        CurrentCarGo.AddComponent<CarModeRotate>();
        LastCarGo = CurrentCarGo;
        CurrentCarGo.transform.position = _carPos;
        CurrentCarGo.transform.localEulerAngles = _carLocalAngular;
        CurrentCarGo.transform.parent = _carParentTra;
    }


    /// <summary>
    /// 创建初始化界面
    /// </summary>
    public GameObject CreatView(string viewPath)
    {
        // Returns the loaded prefab asset, not the spawned instance; callers use it only for
        // name-based registration. Zero anchor offsets stretch the instance to fill UiRoot.
        GameObject prefeb = Resources.Load(viewPath) as GameObject;
        UIWidget basePrefeb = prefeb.GetComponent<UIWidget>();
        UIWidget tempSelectWidget = NGUITools.AddChild(UiRoot, basePrefeb.gameObject).GetComponent<UIWidget>();
        tempSelectWidget.SetAnchor(UiRoot, 0, 0, 0, 0);
        return prefeb;
    }

    /// <summary>
    /// 销毁A界面，创建B界面
    /// </summary>
    public void FromAWidgetToBWidget(UIWidget Awidget, string BWidgetName, bool IsShowTopWidget)
    {
        // B is created before A is removed; DestroyImmediate takes A out in the same frame, so a
        // later ShowBWidget search cannot pick it as the previous screen.
        GameObject viewPrefab = CreatView(BWidgetName);
        PushViewInUIDic(viewPrefab);
        
        SetActive(_topWidget.gameObject, IsShowTopWidget);
        DestroyImmediate(Awidget.gameObject);
    }

    /// <summary>
    /// 将A界面挫后
    /// </summary>
    public void ShowBWidget(string BWidgetName,bool _isHide = true)
    {
        InfoSingleton.Instance.Quit();
        // GetComponentsInChildren skips inactive objects by default, so hidden screens are never
        // chosen; the first active widget in hierarchy order whose name has word characters right
        // before "(Clone)" becomes the previous screen.
        UIWidget[] uis = UiRoot.transform.GetComponentsInChildren<UIWidget>();
        foreach (UIWidget widget in uis)
        {
            string name = widget.gameObject.name;
            if (new Regex(@"(\w+)\(Clone\)").IsMatch(name))
            {
                _lastWigetGo = widget.gameObject;
                break;
            }
        }

        // If no name matched, _lastWigetGo keeps the value from an earlier call, and if it was
        // never set this call throws; _isHide false leaves the previous screen visible under the
        // mask.
        _lastWigetGo.SetActive(!_isHide);

        ShowMask();
        GameObject prefeb = Resources.Load(BWidgetName) as GameObject;
        UIWidget basePrefeb = prefeb.GetComponent<UIWidget>();
        UIWidget tempSelectWidget = NGUITools.AddChild(UiRoot, basePrefeb.gameObject).GetComponent<UIWidget>();
        tempSelectWidget.SetAnchor(UiRoot, 0, 0, 0, 0);
        PushViewInUIDic(prefeb);
        // One above the mask's depth, so the new screen draws over the dimming.
        tempSelectWidget.depth = _maskSprite.depth + 1;
    }

    /// <summary>
    /// Same search and overlay as the two-argument form, with the mask shown first; a ShopWidget on
    /// the new screen receives the shop type and limit reason, and the instance is returned.
    /// </summary>
    public GameObject ShowBWidget(string BWidgetName, ShopTypeAboutUI type, eDiammonOrGoldLimit _LimitReson = eDiammonOrGoldLimit.None, bool _IsHide = true)
    {
        InfoSingleton.Instance.Quit();
        ShowMask();
        UIWidget[] uis = UiRoot.transform.GetComponentsInChildren<UIWidget>();
        foreach (UIWidget widget in uis)
        {
            string name = widget.gameObject.name;
            if (new Regex(@"(\w+)\(Clone\)").IsMatch(name))
            {
                _lastWigetGo = widget.gameObject;
                break;
            }
        }

        _lastWigetGo.SetActive(!_IsHide);


        GameObject prefeb = Resources.Load(BWidgetName) as GameObject;
        UIWidget basePrefeb = prefeb.GetComponent<UIWidget>();
        UIWidget tempSelectWidget = NGUITools.AddChild(UiRoot, basePrefeb.gameObject).GetComponent<UIWidget>();
        tempSelectWidget.SetAnchor(UiRoot, 0, 0, 0, 0);
        PushViewInUIDic(prefeb);
        tempSelectWidget.depth = _maskSprite.depth + 1;

        ShopWidget tempshopWidget = tempSelectWidget.GetComponent<ShopWidget>();
        if (tempshopWidget != null)
        {
            tempshopWidget.MyShopType = type;
            tempshopWidget.LimitReson = _LimitReson;
        }

        return tempSelectWidget.gameObject;
    }


    /// <summary>
    /// 显示商店面板
    /// 用于车店、武器店从车库界面购买的情形
    /// </summary>
    public GameObject ShowBWidget(string BWidgetName, ShopTypeAboutUI type, string _ResName, eEntityType _EntityType)
    {
        // Always hides the previous screen; the resource name goes to GunResName or CarResName by
        // entity type, and any other type sets only the shop type.
        InfoSingleton.Instance.Quit();
        ShowMask();
        UIWidget[] uis = UiRoot.transform.GetComponentsInChildren<UIWidget>();
        foreach (UIWidget widget in uis)
        {
            string name = widget.gameObject.name;
            if (new Regex(@"(\w+)\(Clone\)").IsMatch(name))
            {
                _lastWigetGo = widget.gameObject;
                break;
            }
        }

        _lastWigetGo.SetActive(false);


        GameObject prefeb = Resources.Load(BWidgetName) as GameObject;
        UIWidget basePrefeb = prefeb.GetComponent<UIWidget>();
        UIWidget tempSelectWidget = NGUITools.AddChild(UiRoot, basePrefeb.gameObject).GetComponent<UIWidget>();
        tempSelectWidget.SetAnchor(UiRoot, 0, 0, 0, 0);
        PushViewInUIDic(prefeb);
        tempSelectWidget.depth = _maskSprite.depth + 1;

        ShopWidget tempshopWidget = tempSelectWidget.GetComponent<ShopWidget>();
        if (tempshopWidget != null)
        {
            tempshopWidget.MyShopType = type;

            switch (_EntityType)
            {
                case eEntityType.Gun:
                    tempshopWidget.GunResName = _ResName; 
                break;

                case eEntityType.Car:
                    tempshopWidget.CarResName = _ResName; 
                break;
            }

        }

        return tempSelectWidget.gameObject;
    }

    /// <summary>
    /// 隐藏面板
    /// </summary>
    public void HideB(UIWidget BWidget)
    {
        // Only the most recent previous screen is remembered, so after nested overlays HideB
        // restores just the last one hidden.
        if (_lastWigetGo != null)
        {
            _lastWigetGo.SetActive(true);
        }
        HideMask();
        // Destroy takes effect at the end of the frame, so BWidget still exists for the rest of
        // this call chain.
        Destroy(BWidget.gameObject);
    }

    private void ShowMask()
    {
        SetActive(_maskSprite.gameObject, true);
        // Alpha is set after activation, and HideMask clears it before deactivating, so the mask
        // is never left active while fully transparent.
        _maskSprite.alpha = 0.8f;
    }

    public void HideMask()
    {
        _maskSprite.alpha = 0f;
        SetActive(_maskSprite.gameObject, false);
    }

    /// <summary>
    /// 显示一个小界面
    /// </summary>
    public UIPanel ShowBPanel(string _BPanelName, eDiammonOrGoldLimit _LimitReson = eDiammonOrGoldLimit.None)
    {
        // Unlike ShowBWidget, this neither shows the mask nor hides the current screen; the panel
        // is reset to the root's origin, unit scale and no rotation, and drawn one depth above the
        // prefab's value.
        InfoSingleton.Instance.Quit();

        GameObject prefeb = Resources.Load(_BPanelName) as GameObject;
        UIPanel tempPanel = NGUITools.AddChild(UiRoot, prefeb).GetComponent<UIPanel>();
        tempPanel.transform.localPosition = Vector3.zero;
        tempPanel.transform.localScale = new Vector3(1, 1, 1);
        tempPanel.transform.localRotation = Quaternion.identity;
        tempPanel.depth++;

        // A recharge panel receives the limit reason; other panels ignore it.
        IsInRechargePanel tempRechargePanel = tempPanel.GetComponent<IsInRechargePanel>();
        if (tempRechargePanel != null)
        {
            tempRechargePanel.LimitReson = _LimitReson;
        }

        return tempPanel;
    }

    /// <summary>
    /// 显示上部信息界面
    /// </summary>
    public void ShowTopWidget()
    {
        SetActive(_topWidget.gameObject, true);
    }

    /// <summary>
    /// 隐藏上部信息
    /// </summary>
    public void HideTopWidget()
    {
        SetActive(_topWidget.gameObject, false);
    }

    public void UpdateTopUI()
    {
        // Skips the refresh when _topWidget is not yet assigned, as before Init runs.
        if (_topWidget != null)
        {
            _topWidget.GetComponent<TopWidget>().UpdateInfo();
        }
    }

    #endregion

    /// <summary>
    /// 主页面界面管理
    /// </summary>
    #region

    public UnityEngine.Camera MainCamera;
    /// <summary>
    /// Filled in Init from Camera.main before any view changes.
    /// </summary>
    public Quaternion OldMainCameraRotation;
    public Vector3 OldMainCameraPos;

    /// <summary>
    /// 仅按照切换更新车型
    /// </summary>
    private GameObject CurrentCarGo;
    private CarEntity _currentCarEntity;
    private GameObject LastCarGo;

    /// <summary>
    /// Refreshed from MyCarList on every swap, so cars added while browsing are included.
    /// </summary>
    private int CarTypeCount;
    private int _carIndex;

    private Transform _carParentTra;
    private Transform _carTraPoint;

    /// <summary>
    /// Wraps any index into the car list: with 3 cars, -1 becomes 2 through the while loop and 4
    /// becomes 1 through the modulo. With an empty list a negative index loops forever and a
    /// non-negative one throws DivideByZeroException.
    /// </summary>
    private void UpdateCarByIndexChange(int index,bool _First)
    {
        CarTypeCount = HeroEntity.Instance.MyCarList.Count;
        while (index < 0)
        {
            index += CarTypeCount;
        }

        CarEntity tempEntity = null;
        tempEntity = HeroEntity.Instance.MyCarList[index % CarTypeCount];
        // The list pick is still made first, so the list must be non-empty even when a remembered
        // car replaces it; _carIndex is then reset to the saved index.
        if (OldCarResName != string.Empty && _First)
        {
            tempEntity = HeroEntity.Instance.GetCarEntity(OldCarResName);
            _carIndex = OldCarIndex;
        }

        if (LastCarGo != null)
        {
            Destroy(LastCarGo);
        }

        _currentCarEntity = tempEntity;
        CurrentCarGo = Instantiate(tempEntity.CarPrefbsObject) as GameObject;
        if (CurrentCarGo.GetComponent<CarParticleCtr>() == null)
        {
            CarParticleCtr tempCtr = CurrentCarGo.AddComponent<CarParticleCtr>();
            tempCtr.SetCarEntity(tempEntity.ResName);
        }
        CurrentCarGo.AddComponent<CarModeRotate>();
        LastCarGo = CurrentCarGo;
        CurrentCarGo.transform.position = _carPos;
        // The car is parented and then moved to CarPoint's world position, so its final place is
        // the anchor point, not _carPos.
        CurrentCarGo.transform.parent = _carParentTra;
        CurrentCarGo.transform.position = _carTraPoint.position;

        // Updates HeroEntity and, through the property setters, PlayerPrefs, so the next Awake
        // resumes on this car.
        HeroEntity.Instance.CurrentCar = _currentCarEntity;
        OldCarResName = _currentCarEntity.ResName;
        OldCarIndex = _carIndex;
    }
    public void NextCarMathod(GameObject _Go)
    {
        // Next steps down through MyCarList and previous steps up; _carIndex is never wrapped
        // itself, and the modulo in UpdateCarByIndexChange keeps lookups in range.
        _carIndex--;
        UpdateCarByIndexChange(_carIndex,false);
        // Invoke finds the method by its name string, so renaming UpdateCarParkInfo silently stops
        // this call; the 0.1 second delay follows Time.timeScale.
        Invoke("UpdateCarParkInfo", 0.1f);
    }

    public void PreCarMathod(GameObject _Go)
    {
        _carIndex++;
        UpdateCarByIndexChange(_carIndex, false);
        Invoke("UpdateCarParkInfo", 0.1f);
    }

    private void UpdateCarParkInfo()
    {
        // Requires CarParkWidget.Instance to exist when the delayed call fires, which ties car
        // browsing to an open car park screen.
        CarParkWidget.Instance.BeforeInGameCtrCallBack(_currentCarEntity);
    }

   
    /// <summary>
    /// 获得CarEntity
    /// </summary>
    public CarEntity GetCurrentCarEntityInCarPark()
    {
        // Looks the car up again in HeroEntity by ResName rather than returning the cached entity;
        // this throws if no car has been shown yet.
        return HeroEntity.Instance.GetCarEntity(_currentCarEntity.ResName);
    }

    /// <summary>
    /// 获得真是车的Transform
    /// </summary>
    public Transform GetCurrentCarTraInCarPark()
    {
        // The instance is destroyed and replaced on the next swap, so a stored reference goes
        // stale.
        return CurrentCarGo.transform;
    }

    /// <summary>
    /// Plain wrapper over GameObject.SetActive, used for the mask and top bar.
    /// </summary>
    private void SetActive(GameObject go, bool active)
    {
        go.SetActive(active);
    }
    #endregion
}
