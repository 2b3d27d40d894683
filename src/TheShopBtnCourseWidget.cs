/*
 * Points the player at the shop on the main menu. ShopButton ends the step, Btn skips the
 * main-menu tutorial, and Start routes the current CourseInfo's callback to TopWidget's shop
 * handler. _desLabel comes only from the inspector.
 */
using UnityEngine;

public class TheShopBtnCourseWidget : TheCourseWidget
{
    private UIButton _btn;
    private UIButton _jumpBtn;

    [SerializeField]
    private UILabel _desLabel;

    private void Awake()
    {
        Init();
    }

    void Start()
    {
        ShowMessage();
        // Binds to the TopWidget instance present at Start.
        TutorialSingleton.Instance.NowCourseInfo.BtnOnClick = TopWidget.Instance.ShopOnClickMethod;
    }

    private void Init()
    {
        _btn = transform.FindChild("ShopButton").GetComponent<UIButton>();
        _btn.onClick.Add(new EventDelegate(this,"BtnOnClick"));
        _jumpBtn = transform.FindChild("Btn").GetComponent<UIButton>();
        _jumpBtn.onClick.Add(new EventDelegate(this, "JumpBtnOnClick"));
    }

    void ShowMessage()
    {
        _desLabel.text = "Tap Shop to buy items";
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
