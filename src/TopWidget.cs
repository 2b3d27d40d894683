using UnityEngine;

/// <summary>
/// The menu's top bar on "UI Root/TopWidget": the player's copper, gold and diamonds, the portrait
/// (tapping it opens the player file) and the shop button. It slides in and out with the garage.
/// </summary>
public class TopWidget : MonoBehaviour
{
    public static TopWidget Instance;

    private UILabel _copperCoinLabel;
    private UILabel _goldCoinLabel;
    private UILabel _diamondLabel;
    private UISprite _headIconSprite;
    private UIButton _headBtn;
    private UIButton _shopBtn;
    private TweenPosition _tween;

    private void Awake()
    {
        Instance = this;
        Init();
    }

    private void Start()
    {
        UpdateInfo();
        UpdateHeroHeadIcon();
    }

    private void Init()
    {
        _copperCoinLabel = transform.FindChild("CopperCoinLabel").GetComponent<UILabel>();
        _goldCoinLabel = transform.FindChild("GoldCoinLabel").GetComponent<UILabel>();
        _diamondLabel = transform.FindChild("DiamondLabel").GetComponent<UILabel>();
        _headBtn = transform.FindChild("HeadBtn").GetComponent<UIButton>();
        _headIconSprite = _headBtn.GetComponent<UISprite>();
        _shopBtn = transform.FindChild("ShopBtn").GetComponent<UIButton>();
        _tween = GetComponent<TweenPosition>();

        _headBtn.onClick.Add(new EventDelegate(this, "HeadOnClickMethod"));
        _shopBtn.onClick.Add(new EventDelegate(ShopOnClickMethod));
    }

    /// <summary>
    /// Shows the money as HeroEntity holds it now (PaySingleton calls this after every change).
    /// </summary>
    public void UpdateInfo()
    {
        _copperCoinLabel.text = HeroEntity.Instance.CopperCoin.ToString();
        _goldCoinLabel.text = HeroEntity.Instance.GoldCoin.ToString();
        _diamondLabel.text = HeroEntity.Instance.Diamond.ToString();
    }

    /// <summary>
    /// An empty HeadPic keeps the portrait the bar already shows.
    /// </summary>
    public void UpdateHeroHeadIcon()
    {
        if (HeroEntity.Instance.HeadPic != string.Empty)
        {
            _headIconSprite.spriteName = HeroEntity.Instance.HeadPic;
        }
    }

    /// <summary>
    /// Opens the shop on its prop page over the screen below, as the garage's shop buttons do;
    /// nothing while a shop is open.
    /// </summary>
    public void ShopOnClickMethod()
    {
        if (ShopWidget.Instance != null)
        {
            return;
        }
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Popup"]);
        BeforeInGameController.Instance.ShowBWidget("UI/BeforeInGame/ShopWidget", ShopTypeAboutUI.PropShop, eDiammonOrGoldLimit.None, true);
    }

    private void HeadOnClickMethod()
    {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Popup"]);
        BeforeInGameController.Instance.ShowBWidget("UI/BeforeInGame/PlayerFileWidget", true);
    }

    public void TweenPlayForward()
    {
        _tween.ResetToBeginning();
        _tween.PlayForward();
    }

    public void TweenPlayReverse()
    {
        _tween.PlayReverse();
    }
}
