/*
 * Shows a main-menu tutorial message and closes it with EndCourse(false) when a click lands on any
 * UI collider except Btn, provided the inherited _isCan is set. Btn is the skip button and flags
 * the main-menu tutorial as skipped before closing.
 */
using UnityEngine;

public class TheComeIn2LevelWidget : TheCourseWidget
{
    private UILabel _desLabel;
    [SerializeField]
    private UILabel _continueLabel;

    private UIButton _jumpBtn;

    private void Awake()
    {
        Init();
    }

    void Start()
    {
        ShowMessage();
    }

    void Update()
    {
        base.Update();
        // Raycasts every frame, even without a click; excluding Btn keeps a skip click from also
        // counting as continue.
        GameObject _ClickGo = UICamera.Raycast(Input.mousePosition) ? UICamera.lastHit.collider.gameObject : null;
        if (Input.GetMouseButtonDown(0) && _ClickGo != null && !_ClickGo.name.Equals("Btn") && _isCan)
        {
            BtnOnClick();
        }
    }

    void OnDestroy()
    {
    }

    private void Init()
    {
        // Replaces any inspector reference in _continueLabel with the Label child.
        _continueLabel = transform.FindChild("Label").GetComponent<UILabel>();
        _desLabel = transform.FindChild("DesLabel").GetComponent<UILabel>();
        _jumpBtn = transform.FindChild("Btn").GetComponent<UIButton>();
        _jumpBtn.onClick.Add(new EventDelegate(this, "JumpBtnOnClick"));
    }

    void ShowMessage()
    {
        _desLabel.text = "You can get lots of powerful items here~";
        _continueLabel.text = "Click on the screen to continue the game";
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
