/*
 * Hosts the player file screen: four tab buttons on the left and their content views on the right.
 * Each click handler plays a sound, shows that tab's view through InstantiateWidget, slides the
 * tab buttons with MoveBtn, stores the current tween in _lastTween, and disables only the clicked
 * tab. Views are created once per prefab name and then kept in _haveWidgetDic. Later clicks
 * reactivate the cached view and hide the one shown before.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerFileWidget : MonoBehaviour
{
    UIButton _headBtn;
    UIButton _plotBtn;
    UIButton _armedBtn;
    UIButton _statisticsBtn;

    private TweenPosition _headTween;
    private TweenPosition _plotTween;
    private TweenPosition _armedTween;
    private TweenPosition _statisticsTween;
    /// <summary>
    /// This holds the tween of the tab opened last. Handlers assign it after MoveBtn, because
    /// MoveBtn reverses this tween to slide the old tab back.
    /// </summary>
    private TweenPosition _lastTween;

    /// <summary>
    /// This cache is keyed by prefab name, so each view is instantiated once and then only toggled
    /// active.
    /// </summary>
    private Dictionary<string,UIWidget> _haveWidgetDic = new Dictionary<string, UIWidget>(); 

    UISprite _headIconSprite;

    UIButton _quitBtn;

    private UIWidget _rightWidget;

    private UIWidget _lastWidget;

    void Awake()
    {

        _headBtn = transform.Find("Bg1/LeftWidget/HeadBtn").GetComponent<UIButton>();
        // The icon on the head tab button. It is passed to HeadWidget so that head changes show on
        // the tab too.
        _headIconSprite = transform.Find("Bg1/LeftWidget/HeadBtn/HeadBtn").GetComponent<UISprite>();

        _plotBtn = transform.Find("Bg1/LeftWidget/PlotBtn").GetComponent<UIButton>();
        _armedBtn = transform.Find("Bg1/LeftWidget/ArmedBtn").GetComponent<UIButton>();
        _statisticsBtn = transform.Find("Bg1/LeftWidget/StatisticsBtn").GetComponent<UIButton>();
        _quitBtn = transform.Find("Bg1/QuitBtn").GetComponent<UIButton>();
        _rightWidget = transform.Find("Bg1/RightWidget").GetComponent<UIWidget>();

        _headTween = _headBtn.GetComponent<TweenPosition>();
        _plotTween = _plotBtn.GetComponent<TweenPosition>();
        _armedTween = _armedBtn.GetComponent<TweenPosition>();
        _statisticsTween = _statisticsBtn.GetComponent<TweenPosition>();

        _headBtn.onClick.Add(new EventDelegate(this, "OnHeadOnClick"));
        _plotBtn.onClick.Add(new EventDelegate(this, "OnPlotOnClick"));
        _armedBtn.onClick.Add(new EventDelegate(this, "OnArmedOnClick"));
        _statisticsBtn.onClick.Add(new EventDelegate(this, "OnStatisticOnClick"));
        _quitBtn.onClick.Add(new EventDelegate(this, "OnQuitOnClick"));
    }

    // Use this for initialization
    void Start()
    {
        //显示默认界面
        OnHeadOnClick();

    }

    void OnDestroy()
    {
        // Closing the screen moves the main-menu tutorial on to step 2.
        TutorialSingleton.Instance.StartMainMenuTheCourse(2);           
    }
    //点击头像
    private void OnHeadOnClick()
    {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
        //把这个物体带进去
        UIWidget _UIWidget = InstantiateWidget("UI/BeforeInGame/PlayerFile/HeadWidget");
        HeadWidget _HeadWidget = _UIWidget.gameObject.GetComponent<HeadWidget>();
        if (_HeadWidget!=null)
        {
            // This is set before HeadWidget's Start runs, which uses HeadIcon through UpdateInfo.
            // On a cached reactivation, Start does not run again.
            _HeadWidget.HeadIcon = _headIconSprite;
        }
        MoveBtn(_headTween, _lastTween);
        _lastTween = _headTween;
        EnableAllTabsButCurrent(_headBtn);
    }

    
    //点击剧情
    private void OnPlotOnClick()
    {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
        InstantiateWidget("UI/BeforeInGame/PlayerFile/PlotWidget");
        MoveBtn(_plotTween, _lastTween);
        _lastTween = _plotTween;
        EnableAllTabsButCurrent(_plotBtn);
    }

    //点击武装
    private void OnArmedOnClick()
    {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
        InstantiateWidget("UI/BeforeInGame/PlayerFile/ArmedWidget");
        MoveBtn(_armedTween, _lastTween);
        _lastTween = _armedTween;
        EnableAllTabsButCurrent(_armedBtn);
    }

    //点击统计
    private void OnStatisticOnClick()
    {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
        InstantiateWidget("UI/BeforeInGame/PlayerFile/StatisticsWidget");
        MoveBtn(_statisticsTween, _lastTween);
        _lastTween = _statisticsTween;
        EnableAllTabsButCurrent(_statisticsBtn);
    }

    //点击退出
    private void OnQuitOnClick()
    {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
        // Quitting passes this screen's own UIWidget to the controller to hide it.
        BeforeInGameController.Instance.HideB(GetComponent<UIWidget>());
    }



    private UIWidget InstantiateWidget(string viewPath)
    {
        GameObject prefab = Resources.Load(viewPath) as GameObject;
        UIWidget widget = prefab.GetComponent<UIWidget>();
        UIWidget clone;

        // A cached clone is reactivated. Otherwise the view is created under _rightWidget and
        // anchored to it with zero offsets on every side, so it fills the right panel.
        if (_haveWidgetDic.TryGetValue(prefab.name,out clone))
        {
            clone.gameObject.SetActive(true);
        }
        else
        {
            clone = NGUITools.AddChild(_rightWidget.gameObject, widget.gameObject).GetComponent<UIWidget>();
            clone.SetAnchor(_rightWidget.gameObject, 0, 0, 0, 0);
            _haveWidgetDic.Add(prefab.name,clone);
        }

        // The old view is hidden only when its object name differs, so reopening the current tab
        // leaves it visible.
        if (_lastWidget!=null && _lastWidget.gameObject.name != clone.gameObject.name)
        {
            _lastWidget.gameObject.SetActive(false);
        }

        //储存预制体
        PushViewInUIDic(prefab);

        _lastWidget = clone;
        return clone;
    }

   public  void PushViewInUIDic(GameObject go)
    {
        GameObject game = null;
        // The prefab is registered in the shared dicUiPrefeb under its name. When the name is
        // already present, the existing entry is kept.
        if (!GameSingleton.Instance.dicUiPrefeb.TryGetValue(go.name, out game))
        {
            GameSingleton.Instance.dicUiPrefeb.Add(go.name, go);
        }
    }


    //移动左边的大小
    private void MoveBtn(TweenPosition _Current, TweenPosition _Last)
    {
        // The new tab's tween plays forward. The old tab's tween plays in reverse, so only one tab
        // stays slid out.
        _Current.Play(true);
        if (_Last != null)
        {
            _lastTween.Play(false);
        }
    }

    //当前按钮禁用，其余按钮可用
    private void EnableAllTabsButCurrent(UIButton _UIButton)
    {
        // Every tab is disabled first, then each tab except the given one is enabled again. In the
        // end only the clicked tab is off.
        _headBtn.enabled = false;
        _plotBtn.enabled = false;
        _statisticsBtn.enabled = false;
        _armedBtn.enabled = false;

        if (_headBtn != _UIButton)
        {
            _headBtn.enabled = true;    
        }
        if (_plotBtn != _UIButton)
        {
            _plotBtn.enabled = true;
        }
        if (_statisticsBtn != _UIButton)
        {
            _statisticsBtn.enabled = true;
        }
        if (_armedBtn != _UIButton)
        {
            _armedBtn.enabled = true;
        }

    }
}
