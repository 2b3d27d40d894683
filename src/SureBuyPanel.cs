using UnityEngine;

/// <summary>
/// The confirm dialog of a purchase (prefab "UI/BeforeInGame/SureBuyPanel", opened with
/// BeforeInGameController.ShowBPanel). The caller hands it what is bought, its name, price and
/// currency; the sure button pays for it through PaySingleton by its kind and gives the result to
/// the caller's SureBuyDel, then the dialog closes. Money purchases answer later, through
/// CallBack. Cancel closes it without a result. Instance is set only while a dialog is open.
/// </summary>
public class SureBuyPanel : MonoBehaviour
{
    public static SureBuyPanel Instance;

    private UILabel _nameLabel;
    private UILabel _priceLabel;
    private UISprite _coinTypeSprite;
    private UIButton _sureBtn;
    private UIButton _cancelBtn;

    private WantToBuyEntity _wantToBuyEntity;
    private eCoinType _coinType = eCoinType.None;
    private double _price;
    private SureBuyDel _sureBuyDel;
    /// <summary>
    /// Set once the sure button was pressed: a second press does not pay twice.
    /// </summary>
    private bool _isPaying;

    private void Awake()
    {
        Instance = this;
        _nameLabel = transform.FindChild("NameLabel").GetComponent<UILabel>();
        _priceLabel = transform.FindChild("PriceLabel").GetComponent<UILabel>();
        _coinTypeSprite = transform.FindChild("PriceLabel/CoinTypeSprite").GetComponent<UISprite>();
        _sureBtn = transform.FindChild("SureBtn").GetComponent<UIButton>();
        _cancelBtn = transform.FindChild("CancelBtn").GetComponent<UIButton>();

        _sureBtn.onClick.Add(new EventDelegate(this, "SureOnClick"));
        _cancelBtn.onClick.Add(new EventDelegate(this, "CancelOnClick"));
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// _Value is what eSureBuyEntityType names: a CarEntity, GunEntity or GiftPackEntity, or for
    /// the exchanges an int[] { amount spent, amount gained }.
    /// </summary>
    public void SetWantToBuyEntity<T>(eSureBuyEntityType _Type, T _Value, string _Name, eCoinType _CoinType, double _Price, SureBuyDel _CallBack)
    {
        _wantToBuyEntity = new WantToBuyEntity(_Type, _Value);
        _coinType = _CoinType;
        _price = _Price;
        _sureBuyDel = _CallBack;

        _nameLabel.text = _Name;
        _priceLabel.text = _coinType == eCoinType.RMB ? "RMB " + _price : _price.ToString();
        _coinTypeSprite.enabled = _coinType != eCoinType.RMB && _coinType != eCoinType.None;
        switch (_coinType)
        {
            case eCoinType.Diammon:
                _coinTypeSprite.spriteName = "末日UI-货币A";
                break;
            case eCoinType.GoldCoin:
                _coinTypeSprite.spriteName = "末日UI-货币B";
                break;
            case eCoinType.CopperCoin:
                _coinTypeSprite.spriteName = "末日UI-货币C";
                break;
        }
    }

    /// <summary>
    /// The result of the purchase: hands it to the caller and closes. PaySingleton and SDKManager
    /// call it when a money purchase is paid or refused.
    /// </summary>
    public void CallBack(eLostCause _LostCause)
    {
        SureBuyDel tempDel = _sureBuyDel;
        _sureBuyDel = null;
        Close();
        if (tempDel != null)
        {
            tempDel(_LostCause);
        }
    }

    private void SureOnClick()
    {
        if (_isPaying || _wantToBuyEntity == null)
        {
            return;
        }
        _isPaying = true;
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);

        object tempValue = _wantToBuyEntity.SureBuyEntityValue;
        int[] tempNums = tempValue as int[];
        switch (_wantToBuyEntity.SureBuyEntityType)
        {
            case eSureBuyEntityType.eCar:
                CallBack(PaySingleton.Instance.UseCoinBuyCar((CarEntity)tempValue));
                break;
            case eSureBuyEntityType.eGun:
                CallBack(PaySingleton.Instance.UseCoinBuyGun((GunEntity)tempValue));
                break;
            case eSureBuyEntityType.eDiammonToGold:
                CallBack(PaySingleton.Instance.UseDiammonAddGold(tempNums[0], tempNums[1]));
                break;
            case eSureBuyEntityType.eDiammonToCopper:
                CallBack(PaySingleton.Instance.UseDiammonAddCopper(tempNums[0], tempNums[1]));
                break;
            // Money goes to billing, which answers through CallBack.
            case eSureBuyEntityType.eRMBToDiammon:
                PaySingleton.Instance.UseRMBToDiammon(tempNums[0], tempNums[1]);
                break;
            case eSureBuyEntityType.eGift:
                PaySingleton.Instance.UseRMBGetGifts((GiftPackEntity)tempValue);
                break;
            default:
                CallBack(eLostCause.DontKnowReson);
                break;
        }
    }

    private void CancelOnClick()
    {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
        _sureBuyDel = null;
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
