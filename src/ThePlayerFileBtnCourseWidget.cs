/*
 * Introduces the player profile on the main menu. The PlayerFileButton child ends the step, and
 * Btn flags the main-menu tutorial as skipped and ends it. Start sets the current CourseInfo's
 * callback to open the player file widget through BeforeInGameController.
 */
using UnityEngine;

public class ThePlayerFileBtnCourseWidget : TheCourseWidget
{
    private UIButton _btn;
    private UIButton _jumpBtn;
    private UILabel _desLabel;

    private void Awake()
    {
        Init();
    }

    void Start()
    {
        ShowMessage();
        // Replaces whatever callback was already on the current CourseInfo.
        TutorialSingleton.Instance.NowCourseInfo.BtnOnClick = DiaryOnClickMethod;
    }

    private void Init()
    {
        _btn = transform.FindChild("PlayerFileButton").GetComponent<UIButton>();
        _jumpBtn = transform.FindChild("Btn").GetComponent<UIButton>();
        _jumpBtn.onClick.Add(new EventDelegate(this, "JumpBtnOnClick"));
        _btn.onClick.Add(new EventDelegate(this, "BtnOnClick"));
        _desLabel = transform.FindChild("Label").GetComponent<UILabel>();
    }

    void ShowMessage()
    {
        _desLabel.text = "Welcome to Zombie Marauder, tap the avatar to complete your profile";
    }

    void BtnOnClick()
    {
        EndCourse(false);
    }

    void DiaryOnClickMethod()
    {
        BeforeInGameController.Instance.ShowBWidget("UI/BeforeInGame/PlayerFileWidget", true);
    }

    void JumpBtnOnClick()
    {
        TutorialSingleton.Instance.JumpMainMenuCourse = true;
        EndCourse(false);
    }
}
