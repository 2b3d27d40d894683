/*
 * Drives one in-game tutorial step as an overlay. Each frame it hides the game UI, and on a mouse
 * click, once the inherited _isCan allows it, a UI raycast that hits the object named Mask ends
 * the step. The Btn child, wired in Awake, instead marks the in-game tutorial as skipped before
 * ending. Both routes call EndCourse(true).
 */
using UnityEngine;

public class TheAbilityIntensiveCourseWidget : TheCourseWidget
{
    private UILabel _abilityIntensiveLabel;
    private UILabel _timerBoomLabel;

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
