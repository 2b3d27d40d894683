/*
 * Points the player at the story-mode button on the main menu. GutModeBtn is hooked through
 * UIEventListener, whose onClick assignment replaces any handler already there, and clicking it
 * ends the step. Btn skips the main-menu tutorial, and Start sets the current CourseInfo's
 * callback to CarParkWidget's GutMode.
 */
using UnityEngine;

public class ThePlotBtnCourseWidget : TheCourseWidget
{
    private GameObject _btn;
    private UIButton _jumpBtn;
    private UILabel _desLabel;

    private void Awake()
    {
        Init();
    }

    void Start()
    {
        // The delegate binds to the CarParkWidget instance present at Start.
        TutorialSingleton.Instance.NowCourseInfo.BtnOnClick = CarParkWidget.Instance.GutMode;
        ShowMessage();
    }

    private void Init()
    {
        _btn = transform.FindChild("GutModeBtn").gameObject;
        _desLabel = transform.FindChild("DesLabel").GetComponent<UILabel>();
        _jumpBtn = transform.FindChild("Btn").GetComponent<UIButton>();
        _jumpBtn.onClick.Add(new EventDelegate(this, "JumpBtnOnClick"));
        UIEventListener.Get(_btn.gameObject).onClick = BtnOnClick;
    }

    void ShowMessage()
    {
        _desLabel.text = "Click on the 'story missions'";
    }

    void BtnOnClick(GameObject _Go)
    {
        EndCourse(false);
    }

    void JumpBtnOnClick()
    {
        TutorialSingleton.Instance.JumpMainMenuCourse = true;
        EndCourse(false);
    }
}
