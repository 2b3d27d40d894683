/*
 * Presents the obstacle tutorial overlay in game. While it exists, the game UI is hidden every
 * frame, and a click on Mask, once the inherited _isCan allows it, closes the step with
 * EndCourse(true).
 */
using UnityEngine;

public class TheObstacleCourseWidget : TheCourseWidget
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
            // UICamera.lastHit is read only when Raycast reports a hit, so a miss yields null and
            // is ignored.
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
