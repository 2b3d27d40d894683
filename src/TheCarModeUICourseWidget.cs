/*
 * Shows the car-mode UI tutorial overlay during play. Each frame the game UI is hidden, and a
 * click on the Mask object, allowed only while the inherited _isCan is true, ends the step with
 * EndCourse(true). Unlike its sibling widgets, it sets no message at Start.
 */
using UnityEngine;

public class TheCarModeUICourseWidget : TheCourseWidget
{

    private UILabel _leftOrRightLabel;
    private UILabel _pauseLabel;
    private UILabel _prop1Label;
    private UILabel _prop2Label;
    private UILabel _prop3Label;

    private UIButton _jumpBtn;
    private EventDelegate _jumpDel;


    private void Awake()
    {
        Init();
    }

    void Start()
    {
    }

    void Update()
    {
        base.Update();
        GameManager.Instance.GameUIController.HideUI();
        if (Input.GetMouseButtonDown(0) && _isCan)
        {
            GameObject _ClickGo = UICamera.Raycast(Input.mousePosition) ? UICamera.lastHit.collider.gameObject : null;
            if (_ClickGo != null)
            {
                if (_ClickGo.name == "Mask")
                {
                    EndCourse(true);
                }
            }
        }
    }

    private void Init()
    {
        // The Btn child skips the in-game tutorial by setting JumpGameCourse before ending the
        // step.
        _jumpBtn = transform.FindChild("Btn").GetComponent<UIButton>();
        _jumpDel = new EventDelegate(this, "JumpBtnOnClick");
        _jumpBtn.onClick.Add(_jumpDel);
    }

    void JumpBtnOnClick()
    {
        TutorialSingleton.Instance.JumpGameCourse = true;
        EndCourse(true);
    }
}
