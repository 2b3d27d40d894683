/*
 * Shows the hero's guns one at a time, starting at the gun in use, and lets the player step
 * through them with wrap-around, buy, upgrade or choose a gun. Awake caches the hero's gun list,
 * the start index and the child widgets. Start turns the garage camera to the gun and shows it.
 * Every action ends in UpdateWeaponMessage, which rebuilds the labels and button states from the
 * gun it is given and records it as CurrentGunEntity. Upgrades go straight to
 * PaySingleton.UseCoinBuyGun, first purchases through the SureBuyPanel with CallBackMethodSureBuy
 * as its callback, and guns got another way open the matching shop page; any failed payment opens
 * the recharge panel.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The weapon bank (prefab "UI/BeforeInGame/WeaponBankWidget", opened from the garage): browse the
/// guns, buy one (confirmed in the SureBuyPanel) or upgrade an owned one with coins, and pick the
/// gun gun mode uses (HeroEntity.CurrentGun). A gun that comes from a gift pack or the lottery is
/// got in that shop page instead. Short of money opens the recharge panel.
/// </summary>
public class WeaponBankWidget : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it points at the most recently awakened bank.
    /// </summary>
    public static WeaponBankWidget Instance;

    /// <summary>
    /// The gun on show.
    /// </summary>
    public GunEntity CurrentGunEntity;

    private List<GunEntity> _gunList;
    /// <summary>
    /// Position of the gun on show in _gunList; ChangeGun keeps it between 0 and Count - 1.
    /// </summary>
    private int _gunIndex;

    private UISprite _gunIconSprite;
    private UILabel _gunNameLabel;
    private UILabel _gunDesLabel;
    private UILabel _levelLabel;
    private UILabel _harmLabel;
    private UILabel _speedLabel;
    private UILabel _accuracyLabel;
    private UILabel _cartridgeLabel;
    private UISprite _coinTypeSprite;
    private UILabel _priceLabel;
    private UISprite _usingSprite;
    private UIButton _buyOrUpgradeBtn;
    private UIButton _useBtn;

    private void Awake()
    {
        Instance = this;
        _gunList = HeroEntity.Instance.MyGunList;
        // IndexOf gives -1 when the gun in use is not in the list, and Max turns that into 0, so
        // the first gun shows instead.
        _gunIndex = System.Math.Max(0, _gunList.IndexOf(HeroEntity.Instance.CurrentGun));
        Init();
    }

    private void Start()
    {
        // The garage camera stops orbiting the car while the guns are on show.
        if (CarModeRotate.Instance != null)
        {
            CarModeRotate.Instance.StartLookWeapon();
        }
        // Needs at least one gun in the list, since index 0 is read here.
        UpdateWeaponMessage(_gunList[_gunIndex]);
    }

    private void Init()
    {
        _gunIconSprite = transform.FindChild("GunIconSprite").GetComponent<UISprite>();
        _gunNameLabel = transform.FindChild("GunNameLabel").GetComponent<UILabel>();
        _gunDesLabel = transform.FindChild("GunDesLabel").GetComponent<UILabel>();
        _levelLabel = transform.FindChild("LevelLabel").GetComponent<UILabel>();
        _harmLabel = transform.FindChild("HarmLabel").GetComponent<UILabel>();
        _speedLabel = transform.FindChild("SpeedLabel").GetComponent<UILabel>();
        _accuracyLabel = transform.FindChild("AccuracyLabel").GetComponent<UILabel>();
        _cartridgeLabel = transform.FindChild("CartridgeLabel").GetComponent<UILabel>();
        _coinTypeSprite = transform.FindChild("CoinTypeSprite").GetComponent<UISprite>();
        _priceLabel = transform.FindChild("PriceLabel").GetComponent<UILabel>();
        _usingSprite = transform.FindChild("UsingSprite").GetComponent<UISprite>();
        _buyOrUpgradeBtn = transform.FindChild("BuyOrUpgradeBtn").GetComponent<UIButton>();
        _useBtn = transform.FindChild("UseBtn").GetComponent<UIButton>();

        transform.FindChild("PreBtn").GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "PreOnClick"));
        transform.FindChild("NextBtn").GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "NextOnClick"));
        transform.FindChild("BackBtn").GetComponent<UIButton>().onClick.Add(new EventDelegate(this, "BackOnClick"));
        _buyOrUpgradeBtn.onClick.Add(new EventDelegate(this, "BuyOrUpgradeOnClick"));
        _useBtn.onClick.Add(new EventDelegate(this, "UseOnClick"));
    }

    /// <summary>
    /// Shows that gun: its stats at its level (level 1's for a gun not owned), the price of its
    /// next level, and whether it can be used.
    /// </summary>
    public void UpdateWeaponMessage(GunEntity _GunEntity)
    {
        CurrentGunEntity = _GunEntity;
        // Clamps the level into 1..Count before the lookup: Level 0 with 5 configs reads key 1,
        // and Level 7 reads key 5. This relies on the config keys running from 1 to Count.
        GunConfig tempConfig = _GunEntity.dicGunConfig[System.Math.Min(System.Math.Max(_GunEntity.Level, 1), _GunEntity.dicGunConfig.Count)];

        _gunIconSprite.spriteName = _GunEntity.SpriteName;
        _gunNameLabel.text = _GunEntity.Name;
        _gunDesLabel.text = _GunEntity.Desc;
        _levelLabel.text = "Lv:" + _GunEntity.Level;
        _harmLabel.text = tempConfig.Harm.ToString();
        _speedLabel.text = tempConfig.Speed.ToString();
        _accuracyLabel.text = tempConfig.Accuracy.ToString();
        _cartridgeLabel.text = tempConfig.Cartridge.ToString();

        bool tempIsCurrent = _GunEntity == HeroEntity.Instance.CurrentGun;
        _usingSprite.gameObject.SetActive(tempIsCurrent);
        // The use button appears only for an owned gun that is not already in use.
        _useBtn.gameObject.SetActive(_GunEntity.IsPlayerGeted && !tempIsCurrent);

        // At the last config level there is no next level to price, so the buy/upgrade button, the
        // price and the coin icon all hide.
        bool tempIsMax = _GunEntity.Level >= _GunEntity.dicGunConfig.Count;
        // A gun that is not owned and is not bought with money (a gift or lottery gun) shows the
        // "get" sprite and no price.
        bool tempIsShopGun = !_GunEntity.IsPlayerGeted && _GunEntity.eGetType != eGetType.eBuy;
        _buyOrUpgradeBtn.gameObject.SetActive(!tempIsMax);
        _priceLabel.gameObject.SetActive(!tempIsMax && !tempIsShopGun);
        _coinTypeSprite.gameObject.SetActive(!tempIsMax && !tempIsShopGun);
        if (tempIsShopGun)
        {
            _buyOrUpgradeBtn.normalSprite = "末日UI-道具-05获得";
        }
        else
        {
            _buyOrUpgradeBtn.normalSprite = _GunEntity.IsPlayerGeted ? "末日UI-主页-06升级" : "末日UI-主页-05购买";
        }
        if (!tempIsMax)
        {
            eCoinType tempCoinType;
            // For example, if the next level costs 0 copper and 500 gold, the label shows 500 with
            // the gold icon.
            _priceLabel.text = GetNextLevelPrice(_GunEntity, out tempCoinType).ToString();
            _coinTypeSprite.spriteName = tempCoinType == eCoinType.CopperCoin ? "末日UI-货币C"
                : tempCoinType == eCoinType.GoldCoin ? "末日UI-货币B" : "末日UI-货币A";
        }
    }

    /// <summary>
    /// The price of the gun's next level in the money PaySingleton.UseCoinBuyGun takes it in:
    /// copper, else gold, else diamonds.
    /// </summary>
    private int GetNextLevelPrice(GunEntity _GunEntity, out eCoinType _CoinType)
    {
        // Reads key Level + 1, so callers must keep Level below the config count, as
        // UpdateWeaponMessage does with tempIsMax. When both the copper and gold prices are zero,
        // the diamond price is returned even if it is zero too.
        GunConfig tempConfig = _GunEntity.dicGunConfig[_GunEntity.Level + 1];
        if (tempConfig.CopperCoinPrice != 0)
        {
            _CoinType = eCoinType.CopperCoin;
            return tempConfig.CopperCoinPrice;
        }
        if (tempConfig.GoldCoinPrice != 0)
        {
            _CoinType = eCoinType.GoldCoin;
            return tempConfig.GoldCoinPrice;
        }
        _CoinType = eCoinType.Diammon;
        return tempConfig.DiamondPrice;
    }

    private void PreOnClick()
    {
        ChangeGun(-1);
    }

    private void NextOnClick()
    {
        ChangeGun(1);
    }

    private void ChangeGun(int _Step)
    {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
        // Adding Count before the modulo keeps the index non-negative: with 4 guns, index 0 and
        // step -1 give (0 - 1 + 4) % 4 = 3.
        _gunIndex = (_gunIndex + _Step + _gunList.Count) % _gunList.Count;
        UpdateWeaponMessage(_gunList[_gunIndex]);
    }

    private void BuyOrUpgradeOnClick()
    {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
        // The gun on show when the button is pressed, as last set by UpdateWeaponMessage.
        GunEntity tempGun = CurrentGunEntity;
        if (tempGun.IsPlayerGeted)
        {
            // An owned gun is upgraded here. The result is None on success, and the success
            // message reads the level after the call.
            eLostCause tempCause = PaySingleton.Instance.UseCoinBuyGun(tempGun);
            if (tempCause == eLostCause.None)
            {
                InfoSingleton.Instance.Add("Congratulations, " + tempGun.Name + " is now Lv:" + tempGun.Level);
            }
            else
            {
                ShowRechargePanel(tempCause);
            }
            // Refreshed either way, so the level, price and max state shown follow the gun as it
            // is now.
            UpdateWeaponMessage(tempGun);
        }
        else if (tempGun.eGetType == eGetType.eBuy)
        {
            eCoinType tempCoinType;
            int tempPrice = GetNextLevelPrice(tempGun, out tempCoinType);
            // The price and coin type computed here are handed to the confirmation panel, together
            // with CallBackMethodSureBuy, which receives the panel's result.
            UIPanel tempPanel = BeforeInGameController.Instance.ShowBPanel("UI/BeforeInGame/SureBuyPanel", eDiammonOrGoldLimit.None);
            tempPanel.GetComponent<SureBuyPanel>().SetWantToBuyEntity<GunEntity>(eSureBuyEntityType.eGun, tempGun, tempGun.Name, tempCoinType, tempPrice, CallBackMethodSureBuy);
        }
        else
        {
            // Gift-pack guns are got in the gift page, lottery guns in the lottery page.
            ShopTypeAboutUI tempShopType = tempGun.eGetType == eGetType.eGift ? ShopTypeAboutUI.GiftsShop : ShopTypeAboutUI.IndianaShop;
            // The shop opens on the page that hands out this gun, using the gun's ResName and the
            // Gun entity type.
            BeforeInGameController.Instance.ShowBWidget("UI/BeforeInGame/ShopWidget", tempShopType, tempGun.ResName, eEntityType.Gun);
        }
    }

    /// <summary>
    /// A bought gun becomes the gun in use.
    /// </summary>
    private void CallBackMethodSureBuy(eLostCause _LostCause)
    {
        if (_LostCause == eLostCause.None)
        {
            NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/get"]);
            // The bought gun becomes the gun in use and is saved at once.
            HeroEntity.Instance.CurrentGun = CurrentGunEntity;
            HeroEntity.Instance.SaveGunInfo();
            InfoSingleton.Instance.Add("Congratulations, you've got:" + CurrentGunEntity.Name + " *1");
        }
        else
        {
            ShowRechargePanel(_LostCause);
        }
        UpdateWeaponMessage(CurrentGunEntity);
    }

    private void ShowRechargePanel(eLostCause _LostCause)
    {
        // Diamond shortage maps to the diamond limit and gold shortage to the gold limit; any
        // other cause, copper included, opens the panel with None.
        eDiammonOrGoldLimit tempLimit = _LostCause == eLostCause.eDiammonLimit ? eDiammonOrGoldLimit.eDiammonLimit
            : _LostCause == eLostCause.eGoldCoinLimit ? eDiammonOrGoldLimit.eGoldLimit : eDiammonOrGoldLimit.None;
        BeforeInGameController.Instance.ShowBPanel("UI/BeforeInGame/IsInRechargePanel", tempLimit);
    }

    private void UseOnClick()
    {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
        // Reached only through the use button, which shows just for an owned gun that is not in
        // use.
        HeroEntity.Instance.CurrentGun = CurrentGunEntity;
        HeroEntity.Instance.SaveGunInfo();
        UpdateWeaponMessage(CurrentGunEntity);
    }

    private void BackOnClick()
    {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
        if (CarModeRotate.Instance != null)
        {
            // Undoes the StartLookWeapon call made in Start, so the garage camera goes back to the
            // car.
            CarModeRotate.Instance.EndLookWeapon();
        }
        BeforeInGameController.Instance.FromAWidgetToBWidget(GetComponent<UIWidget>(), "UI/BeforeInGame/CarParkWidget", true);
    }
}
