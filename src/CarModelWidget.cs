using UnityEngine;

/// <summary>
/// Car-mode HUD (GameUIController.CarUI), the root of the prefab "UI/Game/CarModel/CarModelWidget":
/// the HP and prop-HP bars, the score, the car props' buttons (missile, machine gun, speed), pause,
/// and the steering. ControllerPower (-1 left .. 1 right) comes from the held left and right buttons,
/// or from tilting the device when button control is off in the settings.
/// </summary>
public class CarModelWidget : MonoBehaviour
{
    /// <summary>
    /// The steering input, read by CarController each frame.
    /// </summary>
    public float ControllerPower;

    private static readonly ePropName[] _propNames = { ePropName.eMissile, ePropName.eMachineGun, ePropName.eAddSpeed };

    private CustomHp _customHp;
    private CustomHp _customHpProp;
    private UILabel _labelScoreNum;
    private Transform _scorePoint;
    private GameObject _doubleKill;
    private UIWidget _topWidget;
    private UIWidget _bottomWidget;
    private TweenPosition _tween;

    private GameObject _leftBtn;
    private GameObject _rightBtn;
    private bool _isLeftPress;
    private bool _isRightPress;

    private UIButton _pauseBtn;
    private UIButton[] _propBtns = new UIButton[3];
    private UILabel[] _propNumLabels = new UILabel[3];
    private PropEntity[] _props = new PropEntity[3];

    /// <summary>
    /// Where the floating score labels fly to.
    /// </summary>
    public Transform ScorePoint
    {
        get { return _scorePoint; }
    }

    private void Awake()
    {
        Init();
    }

    private void Start()
    {
        // The buttons use the hero's own prop entities, so a use lowers the counts kept in
        // HeroEntity.
        foreach (PropEntity tempProp in HeroEntity.Instance.MyPropList)
        {
            int tempIndex = System.Array.IndexOf(_propNames, tempProp.ePropName);
            if (tempIndex >= 0)
            {
                _props[tempIndex] = tempProp;
            }
        }
        UpdateCarModeUIBackTopPausePanel();
    }

    private void Update()
    {
        if (SetUpGameSingleton.Instance.IsBtnController)
        {
            ControllerPower = (_isRightPress ? 1f : 0f) - (_isLeftPress ? 1f : 0f);
        }
        else
        {
            ControllerPower = Mathf.Clamp(Input.acceleration.x, -1f, 1f);
        }
    }

    private void Init()
    {
        _customHp = transform.FindChild("TopWidget/HpSilderWidget").GetComponent<CustomHp>();
        _customHpProp = transform.FindChild("TopWidget/HpPropSilderWidget").GetComponent<CustomHp>();
        _labelScoreNum = transform.FindChild("TopWidget/LabelScoreNum").GetComponent<UILabel>();
        _pauseBtn = transform.FindChild("TopWidget/PauseBtn").GetComponent<UIButton>();
        _leftBtn = transform.FindChild("BottomWidget/LeftBtn").gameObject;
        _rightBtn = transform.FindChild("BottomWidget/RightBtn").gameObject;
        for (int i = 0; i < _propBtns.Length; i++)
        {
            _propBtns[i] = transform.FindChild("BottomWidget/Prop" + (i + 1) + "Bg").GetComponent<UIButton>();
            _propNumLabels[i] = _propBtns[i].transform.FindChild("Num").GetComponent<UILabel>();
            int tempIndex = i;
            _propBtns[i].onClick.Add(new EventDelegate(() => UsePropOnClick(tempIndex)));
        }
        _scorePoint = transform.FindChild("ScoreFollowPoint");
        _doubleKill = transform.FindChild("DoubleKill").gameObject;
        _topWidget = transform.FindChild("TopWidget").GetComponent<UIWidget>();
        _bottomWidget = transform.FindChild("BottomWidget").GetComponent<UIWidget>();
        _tween = GetComponent<TweenPosition>();

        _pauseBtn.onClick.Add(new EventDelegate(this, "PauseGameOnClickMethod"));
        UIEventListener.Get(_leftBtn).onPress = LeftOnPress;
        UIEventListener.Get(_rightBtn).onPress = RightOnPress;

        // The prop HP bar shows only while an extra-HP prop is in use.
        HideAddPropUI();
    }

    private void LeftOnPress(GameObject _Go, bool _IsPress)
    {
        _isLeftPress = _IsPress;
    }

    private void RightOnPress(GameObject _Go, bool _IsPress)
    {
        _isRightPress = _IsPress;
    }

    private void PauseGameOnClickMethod()
    {
        if (PauseGamePanel.Instance != null)
        {
            return;
        }
        GameUIController.Instance.ShowGamePauseUI();
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Popup"]);
    }

    private void UsePropOnClick(int _Index)
    {
        if (PauseGamePanel.Instance != null)
        {
            return;
        }
        GameManager.Instance.CarModeCtrl.UsePropMethodByPlayer(_props[_Index]);
        UpdatePropNum();
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
    }

    /// <summary>
    /// Each prop's button shows while the hero has that prop, with its count; it is grey at zero.
    /// </summary>
    public void UpdatePropNum()
    {
        for (int i = 0; i < _props.Length; i++)
        {
            _propBtns[i].gameObject.SetActive(_props[i] != null);
            if (_props[i] != null)
            {
                _propNumLabels[i].text = _props[i].Count.ToString();
                _propBtns[i].defaultColor = _props[i].Count > 0 ? Color.white : Color.gray;
            }
        }
    }

    public void UpdatePlayerScore()
    {
        _labelScoreNum.text = GameManager.Instance.PlayerScore.ToString();
    }

    public void UpdateHeroHpUI(float _CurrentHp, float _MaxHp)
    {
        _customHp.UpdateValueLerp(_CurrentHp, _MaxHp);
    }

    public void UpdateAddPropUI(float _CurrentHp, float _MaxHp)
    {
        _customHpProp.UpdateValueLerp(_CurrentHp, _MaxHp);
    }

    public void ShowAddPropUI()
    {
        _customHpProp.gameObject.SetActive(true);
    }

    public void HideAddPropUI()
    {
        _customHpProp.gameObject.SetActive(false);
    }

    /// <summary>
    /// Steering buttons show only with button control; a hidden button lets go.
    /// </summary>
    public void UpdateBtnOrGrivityCtr()
    {
        bool tempIsBtn = SetUpGameSingleton.Instance.IsBtnController;
        _leftBtn.SetActive(tempIsBtn);
        _rightBtn.SetActive(tempIsBtn);
        if (!tempIsBtn)
        {
            _isLeftPress = false;
            _isRightPress = false;
        }
    }

    /// <summary>
    /// Brings the HUD up to date with the settings and counts, as after the pause panel.
    /// </summary>
    public void UpdateCarModeUIBackTopPausePanel()
    {
        UpdateBtnOrGrivityCtr();
        UpdatePropNum();
        UpdatePlayerScore();
    }

    /// <summary>
    /// Slides the HUD in when the level starts.
    /// </summary>
    public void ShowUITweenMethod()
    {
        _tween.PlayReverse();
        gameObject.SetActive(true);
    }

    public void ShowUI()
    {
        _topWidget.gameObject.SetActive(true);
        _bottomWidget.gameObject.SetActive(true);
        _doubleKill.SetActive(true);
    }

    public void HideUI()
    {
        _topWidget.gameObject.SetActive(false);
        _bottomWidget.gameObject.SetActive(false);
        _doubleKill.SetActive(false);
    }
}
