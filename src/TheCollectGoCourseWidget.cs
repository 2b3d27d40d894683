/*
 * Displays the collect tutorial overlay in game, hiding the game UI each frame and ending with
 * EndCourse(true) when a permitted click hits Mask.
 */
using UnityEngine;

public class TheCollectGoCourseWidget : TheCourseWidget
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
            // Only the name of the hit collider's own GameObject is checked, so a hit on a child
            // of Mask does not count.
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

    /// <summary>
    /// Sets JumpGameCourse first, so the flag is already set when EndCourse runs.
    /// </summary>
    void JumpBtnOnClick()
    {
        TutorialSingleton.Instance.JumpGameCourse = true;
        EndCourse(true);
    }
}
