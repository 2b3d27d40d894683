/*
 * Shows the NPC introduction overlay during play. Update hides the game UI on every frame. On a
 * click allowed by the inherited _isCan, it ends the step through EndCourse(true) only if the UI
 * raycast hit the object named Mask; a click that hits nothing does nothing.
 */
using UnityEngine;

public class TheNPCShowCourseWidget : TheCourseWidget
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

    void OnDestroy()
    {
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
        // Sets the in-game skip flag before closing.
        TutorialSingleton.Instance.JumpGameCourse = true;
        EndCourse(true);
    }
}
