/*
 * Builds the map selection screen. Awake wires the back button, the star and coin labels and the
 * centring callback. Start creates one MapItemCtr page per DicMapData entry and one index toggle
 * per page. It then centres on the page holding the player's furthest playable level and starts
 * tutorial step 4. Each time a page is centred, OnDrawItem turns on the toggle with the same
 * index. Choosing a level stores it in GameManager and opens the prop selection widget; Back shows
 * an ad and returns to the car park widget.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapSelectUICtr : MonoBehaviour {

    public static MapSelectUICtr Instance = null;


    [SerializeField]
    private UILabel _labStarCount;		//星星数量
    [SerializeField]
    private UILabel _labGoldCount;      //金币数量
    [SerializeField]
    private UIButton _btnBack;		    //返回

    [SerializeField]
    private UICenterOnChild _centor;
    [SerializeField]
    private UIGrid _indexGrid;

    private List<UIToggle> _listTog;
    private List<GameObject> _listMapItem;

    private string _strPrefabPath = "UI/BeforeInGame/MapSelect/MapItem";
    private string _strIndex = "UI/BeforeInGame/MapSelect/Index";

    #region public method


    private void Awake() {
        Instance = this;
        // UpdateInfo runs in Awake, before Start, so the onCenter handler is registered before
        // Start calls CenterOn.
        UpdateInfo();
    }

	// Use this for initialization
	void Start () {
        MapSelectDataCtr.Instance.Init(GameSingleton.Instance.dicNormalMatchChapter);
        SDKManager.Instance.LoadAdmob(eAdMobType.MapSelectToCarPark);       //加载一个计时器广告，用来，当进入到下一个界面后，计时结束，则显示广告
        int _CurSelectLevel = HeroEntity.Instance.GetPlayerCanBestLastNormalLevelIndex();     //得到当前是的选择关卡的等级
        int _totalCount = 0;
        Transform _curSelectTra = null;
        GameObject _mapItemPrefab = Resources.Load<GameObject>(_strPrefabPath);

        MapItemCtr _eachMapItem = null;
        UIGrid _centorGrid = _centor.GetComponent<UIGrid>();


        _listMapItem = new List<GameObject>();
        foreach (KeyValuePair<string ,List<OneMapData>> _item in MapSelectDataCtr.Instance.DicMapData) {
            _eachMapItem = NGUITools.AddChild(_centor.gameObject , _mapItemPrefab).GetComponent<MapItemCtr>();
            _eachMapItem.Init(this, _item.Value);
            _centorGrid.AddChild(_eachMapItem.transform);
            _listMapItem.Add(_eachMapItem.gameObject);
            _totalCount += _item.Value.Count;
            // Picks the first page whose running level total reaches the target. With pages of 10
            // and 8 levels and a target of 12, the totals are 10 and then 18, so the second page
            // is chosen.
            if (_CurSelectLevel <= _totalCount && _curSelectTra == null) {
                _curSelectTra = _eachMapItem.transform;
            }
        }

        //加载下引导的 tog
        GameObject _indexToggle = Resources.Load<GameObject>(_strIndex);
        // One toggle per page, created in the same order as _listMapItem, so a page's index
        // selects its toggle in OnDrawItem.
        int _indexCount = MapSelectDataCtr.Instance.DicMapData.Count;
        _listTog = new List<UIToggle>();      
        UIToggle _eachTog = null;
        for (int i = 0; i < _indexCount; i++) {
            _eachTog = NGUITools.AddChild(_indexGrid.gameObject, _indexToggle).GetComponent<UIToggle>();
            _indexGrid.AddChild(_eachTog.transform);
            _listTog.Add(_eachTog);
        }



        // If no running total reaches the target level, _curSelectTra stays null and the next line
        // throws. The target must therefore not exceed the total level count.
        _centor.CenterOn(_curSelectTra);
        OnDrawItem(_curSelectTra.gameObject);

        //开启下引导
        TutorialSingleton.Instance.StartMainMenuTheCourse(4);
	}

    public void BtnStartLevel(int _Index) {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);		//播放按钮音效

        // Level index, type and chapter are stored on GameManager before switching widgets, so the
        // next screen can read them.
        GameManager.Instance.SelectedMatchLevel = _Index;
        GameManager.Instance.SelectedMatchLevelType = eMatchLevelType.Normal;
        GameManager.Instance.SelectedMatch = GameSingleton.Instance.dicNormalMatchChapter[_Index];
        BeforeInGameController.Instance.FromAWidgetToBWidget(GetComponent<UIWidget>(), "UI/BeforeInGame/PropSelectWidget", true);       
    }

    #endregion

    #region private method

    private void UpdateInfo() {
        _btnBack.onClick.Add(new EventDelegate(BtnBackClick));
        // The star label shows GoldMedalCount.
        _labStarCount.text = HeroEntity.Instance.GoldMedalCount.ToString();		//显示总星星的数量
        _labGoldCount.text = HeroEntity.Instance.GoldCoin.ToString();
        _centor.onCenter += OnDrawItem;          //添加1个进入中心后的回调
    }

    private void BtnBackClick() {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);		//播放按钮音效
        SDKManager.Instance.ShowAdMob(eAdMobType.MapSelectToCarPark);       //显示地图选择到停车棚的广告
        BeforeInGameController.Instance.FromAWidgetToBWidget(GetComponent<UIWidget>(), "UI/BeforeInGame/CarParkWidget", true);
    }

    private void OnDrawItem(GameObject _Center) {
        int _curIndex = 0;
        // Finds the centred page's position in _listMapItem; it falls back to index 0 when the
        // object is not a listed page, so the first toggle is turned on.
        for (int _length = _listMapItem.Count, j = 0; j < _length; j++) {
            if (_listMapItem[j].Equals(_Center)) {
                _curIndex = j;
                break;
            }
        }

        _listTog[_curIndex].value = true;
    }
    #endregion
}
