/*
 * Shows the upgrade hint on the main menu: ReformBtn ends the step, and Btn flags the main-menu
 * tutorial as skipped before ending. Both handlers are kept in fields after being added to the
 * buttons. Unlike the sibling widgets, it sets no callback on the current CourseInfo.
 */
using UnityEngine;

public class TheReformBtnWidget : TheCourseWidget
{
    private UIButton _btn;
    private EventDelegate _btnDel;
    private UIButton _jumpBtn;
    private EventDelegate _jumpDel;
    private UILabel _desLabel;

    private void Awake()
    {
        Init();
    }

    void Start()
    {
        ShowMessage();
    }

    private void Init()
    {
        _btn = transform.FindChild("ReformBtn").GetComponent<UIButton>();
        _btnDel = new EventDelegate(this, "BtnOnClick");
        _desLabel = transform.FindChild("DesLabel").GetComponent<UILabel>();
        _jumpBtn = transform.FindChild("Btn").GetComponent<UIButton>();
        _jumpDel = new EventDelegate(this, "JumpBtnOnClick");
        _jumpBtn.onClick.Add(_jumpDel);
        _btn.onClick.Add(_btnDel);
    }

    void ShowMessage()
    {
        _desLabel.text = "Tap Upgrade to enhance the vehicle. Vehicles at different levels will have different armors。";
    }

    void BtnOnClick()
    {
        EndCourse(false);
    }

    void JumpBtnOnClick()
    {
        TutorialSingleton.Instance.JumpMainMenuCourse = true;
        EndCourse(false);
    }
}
