/*
 * Runs an in-game tutorial overlay that keeps the game UI hidden every frame. It closes with
 * EndCourse(true) when, with the inherited _isCan set, a click raycast hits the Mask object.
 */
using UnityEngine;

public class TheAddSpeedPropCourseWidget : TheCourseWidget
{
    private UILabel _label;

    private UIButton _jumpBtn;
    private EventDelegate _jumpDel;


    private void Awake()
    {
        Init();
    }

    void Start()
    {
        ShowDesMessage();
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
        // Awake wires the Btn child as a skip button; its handler sets JumpGameCourse before
        // closing, which flags the in-game tutorial as skipped.
        _jumpBtn = transform.FindChild("Btn").GetComponent<UIButton>();
        _jumpDel = new EventDelegate(this, "JumpBtnOnClick");
        _jumpBtn.onClick.Add(_jumpDel);
    }

    void ShowDesMessage()
    {

    }

    void JumpBtnOnClick()
    {
        TutorialSingleton.Instance.JumpGameCourse = true;
        EndCourse(true);
    }
}
