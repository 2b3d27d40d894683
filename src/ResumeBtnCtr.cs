using UnityEngine;


/// <summary>
/// Reset button. It is created by SolveCarQuestion and destroys itself when used or when no longer
/// needed.
/// </summary>
public class ResumeBtnCtr : MonoBehaviour
{
    private UIButton _btn;
    private EventDelegate _btnDel;

    private void Start()
    {
        Init();
    }

    private void Init()
    {
        _btn = GetComponent<UIButton>();
        // NGUI finds the method by its name string, so renaming OnClick breaks the button.
        _btnDel = new EventDelegate(this, "OnClick");
        _btn.onClick.Add(_btnDel);
    }

    /// <summary>点击重置</summary>
    private void OnClick()
    {
        // With no car in the scene the button does nothing and stays on screen.
        if (GameManager.Instance.CarModeCtrl.CarGMObjet == null)
        {
            return;
        }
        SolveCarQuestion.Instance.ResetCarInfo();
        HideResumeBtn();
    }

    public void HideResumeBtn()
    {
        Object.DestroyObject(gameObject);
    }


}
