/*
 * Presents the change-bullet tutorial step during play. The game UI is hidden every frame, and a
 * click whose UI raycast hits Mask, once the inherited _isCan permits, ends the step with
 * EndCourse(true).
 */
using UnityEngine;

public class TheChangeBulletBtnCourseWidget : TheCourseWidget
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
        // _isCan is tested together with the click, so clicks made before it is set are ignored
        // and trigger no raycast.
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
        TutorialSingleton.Instance.JumpGameCourse = true;
        EndCourse(true);
    }
}
