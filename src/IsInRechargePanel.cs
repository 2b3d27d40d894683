using UnityEngine;

/// <summary>
/// The small "not enough money" panel (prefab "UI/BeforeInGame/IsInRechargePanel", opened with
/// BeforeInGameController.ShowBPanel, which sets LimitReson before Start). Its sure button opens
/// the recharge shop for the money that was short; cancel only closes it. Instance is set only
/// while it is open.
/// </summary>
public class IsInRechargePanel : MonoBehaviour
{
    public static IsInRechargePanel Instance;

    /// <summary>
    /// Which money the player lacked.
    /// </summary>
    public eDiammonOrGoldLimit LimitReson = eDiammonOrGoldLimit.None;

    private UILabel _messageLabel;
    private UIButton _sureBtn;
    private UIButton _cancelBtn;

    private void Awake()
    {
        Instance = this;
        _messageLabel = transform.FindChild("MessageLabel").GetComponent<UILabel>();
        _sureBtn = transform.FindChild("SureBtn").GetComponent<UIButton>();
        _cancelBtn = transform.FindChild("CancelBtn").GetComponent<UIButton>();

        _sureBtn.onClick.Add(new EventDelegate(this, "SureOnClick"));
        _cancelBtn.onClick.Add(new EventDelegate(this, "CancelOnClick"));
    }

    private void Start()
    {
        switch (LimitReson)
        {
            case eDiammonOrGoldLimit.eDiammonLimit:
                _messageLabel.text = "Not enough diamonds. Go to recharge?";
                break;
            case eDiammonOrGoldLimit.eGoldLimit:
                _messageLabel.text = "Not enough gold coins. Go to recharge?";
                break;
            default:
                _messageLabel.text = "Not enough coins. Go to recharge?";
                break;
        }
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// An open shop turns to its recharge page; otherwise the shop opens on it.
    /// </summary>
    private void SureOnClick()
    {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
        eDiammonOrGoldLimit tempLimit = LimitReson;
        Close();
        if (ShopWidget.Instance != null)
        {
            ShopWidget.Instance.ShowRechargeShop(tempLimit);
        }
        else
        {
            BeforeInGameController.Instance.ShowBWidget("UI/BeforeInGame/ShopWidget", ShopTypeAboutUI.RechargeShop, tempLimit, true);
        }
    }

    private void CancelOnClick()
    {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
        Close();
    }

    private void Close()
    {
        if (Instance == this)
        {
            Instance = null;
        }
        Destroy(gameObject);
    }
}
