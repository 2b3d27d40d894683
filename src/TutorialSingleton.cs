using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The tutorial ("course"): the main menu's steps and the levels' steps, each one a prefab under UI/Course that holds
/// its TheCourseWidget. A step shows once, one step at a time, and no step of a skipped course shows. What has shown
/// and the skips are kept in PlayerPrefs.
/// </summary>
public class TutorialSingleton
{
    private const string _keyJumpMainMenuCourse = "TutorialSingleton_JumpMainMenuCourse";
    private const string _keyJumpGameCourse = "TutorialSingleton_JumpGameCourse";
    private const string _keyCourseIsShow = "TutorialSingleton_CourseIsShow_";

    /// <summary>
    /// Main-menu steps by number. They go in order: a step shows only once every step before it has shown.
    /// </summary>
    private SortedDictionary<int, CourseInfo> _dicMainMenuCourse = new SortedDictionary<int, CourseInfo>();
    /// <summary>
    /// Level steps by number. Each shows on its own trigger (its level, zone or event).
    /// </summary>
    private Dictionary<int, CourseInfo> _dicGameCourse = new Dictionary<int, CourseInfo>();

    private CourseInfo _nowCourseInfo;
    private TheCourseWidget _nowWidget;

    private TutorialSingleton()
    {
        Init();
    }

    private class GetTutorialSingleton
    {
        internal static readonly TutorialSingleton ins = new TutorialSingleton();
    }

    public static TutorialSingleton Instance
    {
        get { return GetTutorialSingleton.ins; }
    }

    private void Init()
    {
        //主菜单引导
        AddCourse(_dicMainMenuCourse, 1, "ThePlayerFileBtnCourseWidget");  // new player's garage: the avatar
        AddCourse(_dicMainMenuCourse, 2, "TheModelSelectCourseWidget");    // player file closed: pick a mode
        AddCourse(_dicMainMenuCourse, 3, "ThePlotBtnCourseWidget");        // started by step 2: story missions
        AddCourse(_dicMainMenuCourse, 4, "TheFirstLevelCourseWidget");     // map select: level 1
        AddCourse(_dicMainMenuCourse, 6, "TheComeIn2LevelWidget");         // garage again, before level 2
        AddCourse(_dicMainMenuCourse, 8, "TheShopBtnCourseWidget");        // sign-in closed over the garage
        AddCourse(_dicMainMenuCourse, 10, "TheReformBtnWidget");           // back in the garage: upgrade
        // No step 11 (CarParkWidget starts it): its TheReformWidgetBuyBtnWidget has no button and could never end.
        //游戏内引导
        AddCourse(_dicGameCourse, 12, "TheNPCShowCourseWidget");           // gun level starts
        AddCourse(_dicGameCourse, 13, "TheChangeBulletBtnCourseWidget");   // first NPC killed
        AddCourse(_dicGameCourse, 14, "TheCarModeUICourseWidget");         // car level starts
        AddCourse(_dicGameCourse, 15, "TheAddSpeedPropCourseWidget");      // speed prop zone
        AddCourse(_dicGameCourse, 16, "TheHumanShowCourseWidget");         // a human NPC in level 2
        AddCourse(_dicGameCourse, 17, "TheObstacleCourseWidget");          // obstacle zone
        AddCourse(_dicGameCourse, 18, "TheAbilityIntensiveCourseWidget");  // a later gun level starts: the props
        AddCourse(_dicGameCourse, 19, "TheCollectGoCourseWidget");         // collect zone in level 3
    }

    private void AddCourse(IDictionary<int, CourseInfo> _Dic, int _Index, string _WidgetName)
    {
        _Dic.Add(_Index, new CourseInfo(_Index, "UI/Course/" + _WidgetName));
    }

    /// <summary>
    /// The step showing now, or null. Its widget sets BtnOnClick, the real action of the step's button.
    /// </summary>
    public CourseInfo NowCourseInfo
    {
        get
        {
            // A step whose widget went with a scene change is no longer showing.
            if (_nowWidget == null)
            {
                _nowCourseInfo = null;
            }
            return _nowCourseInfo;
        }
    }

    /// <summary>
    /// True once the player skipped the main menu's course; no menu step shows after that.
    /// </summary>
    public bool JumpMainMenuCourse
    {
        get { return PlayerPrefs.GetInt(_keyJumpMainMenuCourse, 0) == 1; }
        set { PlayerPrefs.SetInt(_keyJumpMainMenuCourse, value ? 1 : 0); }
    }

    /// <summary>
    /// True once the player skipped the levels' course; no level step shows after that.
    /// </summary>
    public bool JumpGameCourse
    {
        get { return PlayerPrefs.GetInt(_keyJumpGameCourse, 0) == 1; }
        set { PlayerPrefs.SetInt(_keyJumpGameCourse, value ? 1 : 0); }
    }

    /// <summary>
    /// Shows main-menu step _Index over the menu's UI root, unless the course was skipped, the step has shown, another
    /// step shows, or an earlier step has not shown yet. A number with no step does nothing.
    /// </summary>
    public void StartMainMenuTheCourse(int _Index)
    {
        if (JumpMainMenuCourse || !_dicMainMenuCourse.ContainsKey(_Index) || BeforeInGameController.Instance == null)
        {
            return;
        }
        foreach (CourseInfo _info in _dicMainMenuCourse.Values)
        {
            if (_info.Index < _Index && !IsShown(_info))
            {
                return;
            }
        }
        ShowCourse(_dicMainMenuCourse[_Index], BeforeInGameController.Instance.UiRoot, eCourseType.MainMenu);
    }

    /// <summary>
    /// Shows level step _Index over the level's UI root and stops the game while it shows, unless the course was
    /// skipped, the step has shown or another step shows.
    /// </summary>
    public void StartGameTheCourse(int _Index)
    {
        if (JumpGameCourse || !_dicGameCourse.ContainsKey(_Index))
        {
            return;
        }
        ShowCourse(_dicGameCourse[_Index], GameManager.Instance.GameUIController.UIRootGo, eCourseType.Game);
    }

    /// <summary>
    /// Forgets the step of that widget (TheCourseWidget.EndCourse) and gives its action to run, or null when the
    /// step's course has been skipped.
    /// </summary>
    public BtnOnClick EndCourse(TheCourseWidget _Widget, bool _IsGame)
    {
        if (_nowWidget != _Widget || _nowCourseInfo == null)
        {
            return null;
        }
        BtnOnClick _action = _nowCourseInfo.BtnOnClick;
        _nowCourseInfo = null;
        _nowWidget = null;
        bool _isJump = _IsGame ? JumpGameCourse : JumpMainMenuCourse;
        return _isJump ? null : _action;
    }

    private bool IsShown(CourseInfo _Info)
    {
        _Info.IsShow = PlayerPrefs.GetInt(_keyCourseIsShow + _Info.Index, 0) == 1;
        return _Info.IsShow;
    }

    private void ShowCourse(CourseInfo _Info, GameObject _UIRoot, eCourseType _Type)
    {
        if (NowCourseInfo != null || IsShown(_Info) || _UIRoot == null)
        {
            return;
        }
        _Info.IsShow = true;
        PlayerPrefs.SetInt(_keyCourseIsShow + _Info.Index, 1);
        _Info.BtnOnClick = null;
        _nowCourseInfo = _Info;
        if (_Type == eCourseType.Game)
        {
            Time.timeScale = 0;
        }
        GameObject _go = NGUITools.AddChild(_UIRoot, Resources.Load<GameObject>(_Info.Path));
        _nowWidget = _go.GetComponent<TheCourseWidget>();
        _nowWidget.CourseType = _Type;
    }
}
