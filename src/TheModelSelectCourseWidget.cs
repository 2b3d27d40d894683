/*
 * Opens the main-menu tutorial with a greeting and gives the current CourseInfo a callback that
 * forwards this widget's GameObject to CarParkWidget's model-select handler. Btn ends this step
 * and starts main-menu step 3. JumpBtn flags the main-menu tutorial as skipped and ends without
 * starting another step.
 */
using UnityEngine;

public class TheModelSelectCourseWidget : TheCourseWidget
{
    private UIButton _btn;
    private UILabel _messageLabel;
    private UIButton _jumpBtn;

    private void Awake()
    {
        Init();
    }

    void Start()
    {
        TutorialSingleton.Instance.NowCourseInfo.BtnOnClick = ModelSelectBtnOnClickMethod;
        ShowMessage();
    }

    private void Init()
    {
        _btn = transform.FindChild("Btn").GetComponent<UIButton>();
        _messageLabel = transform.FindChild("Label").GetComponent<UILabel>();
        _jumpBtn = transform.FindChild("JumpBtn").GetComponent<UIButton>();
        _jumpBtn.onClick.Add(new EventDelegate(this, "JumpBtnOnClick"));
        _btn.onClick.Add(new EventDelegate(this, "BtnOnClick"));
    }

    void ShowMessage()
    {
        _messageLabel.text = "Hello, I will serve as your observer for the Zombie Marauder. First, let's have a practice in the virus zone。";
    }

    void BtnOnClick()
    {
        // Ends this step first, so main-menu step 3 starts only after this one is closed.
        EndCourse(false);
        TutorialSingleton.Instance.StartMainMenuTheCourse(3);
    }

    void ModelSelectBtnOnClickMethod()
    {
        CarParkWidget.Instance.ModelSelectBtnOnClickMethod(this.gameObject);
    }

    void JumpBtnOnClick()
    {
        TutorialSingleton.Instance.JumpMainMenuCourse = true;
        EndCourse(false);
    }
}
