/*
 * Guides the player to pick level 1 on the map screen. Clicking MathchLevel1 ends the step, Btn
 * skips the main-menu tutorial, and Start points the current CourseInfo's callback at starting
 * level 1 through MapSelectUICtr. _desLabel is set only from the inspector, since Init never looks
 * it up.
 */
using UnityEngine;

public class TheFirstLevelCourseWidget : TheCourseWidget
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
        TutorialSingleton.Instance.NowCourseInfo.BtnOnClick = SureSelectMapOnClickMethod;
    }

    private void Init()
    {
        _btn = transform.FindChild("MathchLevel1").GetComponent<UIButton>();
        _jumpBtn = transform.FindChild("Btn").GetComponent<UIButton>();
        _jumpBtn.onClick.Add(new EventDelegate(this, "JumpBtnOnClick"));
        _btn.onClick.Add(new EventDelegate(this,"BtnOnClick"));
    }

    void SureSelectMapOnClickMethod()
    {
        MapSelectUICtr.Instance.BtnStartLevel(1);
    }

    void ShowMessage()
    {
        _desLabel.text = "Rookie mercenaries";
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
