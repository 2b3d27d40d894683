/*
 * Runs the human-show overlay during play. Every frame the game UI is hidden, and a click that
 * hits Mask while the inherited _isCan holds ends the step with EndCourse(true).
 */
using UnityEngine;

public class TheHumanShowCourseWidget : TheCourseWidget
{
    private UIButton _jumpBtn;
    private EventDelegate _jumpDel;
    private UILabel _label;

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
        // Btn is wired once in Awake; clicking it sets JumpGameCourse and then ends the step the
        // same way.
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
