using UnityEngine;

/// <summary>
/// One gift pack of the gift shop (prefab "UI/BeforeInGame/Shop/GiftItem"): its name, price,
/// icon and background, and the bought mark. A bought pack is remembered in PlayerPrefs
/// "Key_GiftWidget_BuyedGiftResName_" + ResName = 1, which GiftsWidget reads.
/// </summary>
public class GiftItem : MonoBehaviour
{
    private const string BuyedKey = "Key_GiftWidget_BuyedGiftResName_";

    public GiftPackEntity GiftPackEntity;

    private UILabel _nameLabel;
    private UILabel _priceLabel;
    private UISprite _iconSprite;
    private GameObject _buyedGo;
    private GameObject _bgParentGo;
    private GameObject _bgGo;

    private void Awake()
    {
        _nameLabel = transform.FindChild("GiftNameLabel").GetComponent<UILabel>();
        _priceLabel = transform.FindChild("PriceLabel").GetComponent<UILabel>();
        _iconSprite = transform.FindChild("IconSprite").GetComponent<UISprite>();
        _buyedGo = transform.FindChild("BuyedSprite").gameObject;
        _bgParentGo = transform.FindChild("BgPoint").gameObject;
    }

    /// <summary>
    /// Shows that pack in this slot, with its background and its own bought mark.
    /// </summary>
    public void SetGiftPackEntity(GiftPackEntity _GiftPackEntity, GiftBg _GiftBg)
    {
        GiftPackEntity = _GiftPackEntity;
        _nameLabel.text = _GiftPackEntity.GiftName;
        _priceLabel.text = "RMB " + _GiftPackEntity.RMBPrice;
        _iconSprite.spriteName = _GiftPackEntity.IconName;

        if (_bgGo != null)
        {
            Destroy(_bgGo);
        }
        _bgGo = NGUITools.AddChild(_bgParentGo, _GiftBg.gameObject);

        _buyedGo.SetActive(PlayerPrefs.GetInt(BuyedKey + _GiftPackEntity.ResName, 0) == 1);
    }

    /// <summary>
    /// Marks the pack bought, on screen and in PlayerPrefs.
    /// </summary>
    public void BuyTheGift()
    {
        PlayerPrefs.SetInt(BuyedKey + GiftPackEntity.ResName, 1);
        _buyedGo.SetActive(true);
    }
}
