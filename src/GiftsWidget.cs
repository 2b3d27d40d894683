/*
 * Shows the game's gift packs as a centered, scrollable row and sells the pack in the center.
 * Awake loads the background assets and builds one GiftItem per pack from GameSingleton, marking
 * packs that PlayerPrefs records as bought. Each scroll-bar change re-reads the centered child,
 * enlarges it and makes it the pack to buy. The buy button opens a confirmation panel whose
 * callback marks the item bought, reports its contents and refreshes the button. _myGiftPackEntity
 * and _currentGiftItemList stay index-aligned, and the car and gun lookups rely on that when they
 * swap a pack into the first slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class GiftsWidget : MonoBehaviour
{
    private UIButton _buyBtn;
    private UIGrid _grid;//这个是拿出来的Grid所在地
    private EventDelegate _buyDel;
    private EventDelegate _scrollBarValueChange;
    private GiftPackEntity _wantToBuyGiftPack;//当前你想购买的礼包
    /// <summary>
    /// Index i holds the view for the pack at index i of _myGiftPackEntity; both lists are filled
    /// in the same loop and swapped together.
    /// </summary>
    private List<GiftItem> _currentGiftItemList = new List<GiftItem>();//放前面实例化的物体用
    private List<GiftPackEntity> _myGiftPackEntity = new List<GiftPackEntity>();//放从Entity上拿到的数据条目用
    /// <summary>
    /// Keys come from each GiftBg's CurrentGuftType name, while packs look up their background by
    /// ResName, so each ResName needs a matching key or the indexer throws KeyNotFoundException.
    /// </summary>
    private Dictionary<string, GiftBg> _dicGiftBg = new Dictionary<string, GiftBg>();//放所有的Gift Bg
    private UIScrollBar _scrollBar;
    private UICenterOnChild _centerOnClid;
    /// <summary>
    /// The widget enlarged last time, with its size before enlarging held in width and height, so
    /// it can be put back when another child is centered.
    /// </summary>
    private UIWidget _preWidget;
    /// <summary>
    /// Bought flag per pack ResName, read from the PlayerPrefs key
    /// "Key_GiftWidget_BuyedGiftResName_" plus ResName; a stored 1 means bought, and anything else,
    /// including a missing key, means not bought.
    /// </summary>
    private Dictionary<string, bool> isBuyedDic = new Dictionary<string, bool>();

    private int width;
    private int height;

    private void Awake()
    {
        _buyBtn = transform.Find("BuyBtn").GetComponent<UIButton>();
        _grid = transform.Find("Scroll View/Grid").GetComponent<UIGrid>();
        _centerOnClid = _grid.GetComponent<UICenterOnChild>();
        _scrollBar = transform.FindChild("Scroll Bar").GetComponent<UIScrollBar>();

        _buyDel = new EventDelegate(this, "OnBuyOnClick");
        _scrollBarValueChange = new EventDelegate(this, "UpdateCurrentCenterGiftItem");

        _buyBtn.onClick.Add(_buyDel);
        _scrollBar.onChange.Add(_scrollBarValueChange);

        // Dictionary.Add throws on a repeated key, so two backgrounds of the same gift type would
        // stop Awake here.
        GiftBg[] AllGiftBg = Resources.LoadAll<GiftBg>("UI/BeforeInGame/Shop/AllGiftIBg");
        for (int i = 0, length = AllGiftBg.Length; i < length; i++)
        {
            _dicGiftBg.Add(AllGiftBg[i].CurrentGuftType.ToString(), AllGiftBg[i]);
        }

        // Runs after the lookups and _dicGiftBg are filled, since building the items needs the
        // grid, the scroll bar and the backgrounds.
        LoadAllGiftPackInGameSingleton();
    }

    /// <summary>
    /// Asks any existing car-park and weapon-bank widgets to redraw from their current car and gun
    /// entities when this widget is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        if (CarParkWidget.Instance != null)
        {
            CarParkWidget.Instance.UpdateUIByDifferentCarEntity();
        }
        if (WeaponBankWidget.Instance != null)
        {
            WeaponBankWidget.Instance.UpdateWeaponMessage(WeaponBankWidget.Instance.CurrentGunEntity);
        }
    }

    private void OnBuyOnClick()
    {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
        // _wantToBuyGiftPack must already be set by UpdateCurrentCenterGiftItem; the panel gets
        // the pack, its name and its RMB price, and calls CallBackMethod with the outcome.
        UIPanel panel = BeforeInGameController.Instance.ShowBPanel("UI/BeforeInGame/SureBuyPanel", eDiammonOrGoldLimit.None);
        SureBuyPanel sureBuyPanel = panel.GetComponent<SureBuyPanel>();
        sureBuyPanel.SetWantToBuyEntity<GiftPackEntity>(eSureBuyEntityType.eGift, _wantToBuyGiftPack, _wantToBuyGiftPack.GiftName, eCoinType.RMB, _wantToBuyGiftPack.RMBPrice, CallBackMethod);
    }

    private void CallBackMethod(eLostCause _LostCause)
    {
        // Any cause other than None is a failed purchase, so nothing is marked or announced.
        if (_LostCause != eLostCause.None) { return; }
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/get"]);
        // Reads the centered child again rather than _wantToBuyGiftPack; both refer to the same
        // pack while the centered child is unchanged since the panel opened.
        GiftItem currentGiftItem = GetCurrentGiftItem();
        currentGiftItem.BuyTheGift();

        List<string> buyInfoList = new List<string>();

        //获取道具信息
        int giftPropListLength = currentGiftItem.GiftPackEntity.GiftPropList.Count;
        // Adds one message per prop entry, with the count taken from the pack field that matches
        // its ePropName; for example, a pack with two props, 500 coins and a car yields four lines
        // in all.
        if (0 < giftPropListLength)
        {
            int giftPropNum = 0;
            for (int i = 0; i < giftPropListLength; i++)
            {
                PropEntity giftPropEntity = currentGiftItem.GiftPackEntity.GiftPropList[i];
                switch (giftPropEntity.ePropName)
                {
                    case ePropName.eAbilityIntensive:
                        giftPropNum = currentGiftItem.GiftPackEntity.eAbilityIntensivePropNum;
                        break;
                    case ePropName.eAddBackShootBullet:
                        giftPropNum = currentGiftItem.GiftPackEntity.eAddBackBulletPropNum;
                        break;
                    case ePropName.eAddHp:
                        giftPropNum = currentGiftItem.GiftPackEntity.eAddHpPropNum;
                        break;
                    case ePropName.eAddMoney:
                        giftPropNum = currentGiftItem.GiftPackEntity.eAddMoneyPropNum;
                        break;
                    case ePropName.eAddScores:
                        giftPropNum = currentGiftItem.GiftPackEntity.eAddScoresPropNum;
                        break;
                    case ePropName.eAddSpeed:
                        giftPropNum = currentGiftItem.GiftPackEntity.eAddSpeedPropNum;
                        break;
                    case ePropName.eMachineGun:
                        giftPropNum = currentGiftItem.GiftPackEntity.eMachineGunPropNum;
                        break;
                    case ePropName.eMissile:
                        giftPropNum = currentGiftItem.GiftPackEntity.eMissilePropNum;
                        break;
                    case ePropName.eTimerBoom:
                        giftPropNum = currentGiftItem.GiftPackEntity.eTimerBoomPropNum;
                        break;
                }
                buyInfoList.Add("Congratulations, you've got: " + giftPropEntity.Name + "*" + giftPropNum);
            }
        }

        //获取金币
        int goldCoinCount = currentGiftItem.GiftPackEntity.GoldCoinCount;
        // A coin count of zero adds no line.
        if (goldCoinCount != 0)
        {
            buyInfoList.Add("Congratulations, you've got:Coin*" + goldCoinCount);
        }
        //获取车辆信息
        string carInfo = string.Empty;
        if (currentGiftItem.GiftPackEntity.GiftCar != null)
        {
            carInfo = currentGiftItem.GiftPackEntity.GiftCar.Name;
        }
        // Car and gun lines are added only when the pack holds one, each with a count of 1.
        if (carInfo != string.Empty) { buyInfoList.Add("Congratulations, you've got:" + carInfo + "*1"); }
        //获取枪支信息
        string gunInfo = string.Empty;
        if (currentGiftItem.GiftPackEntity.GiftGun != null)
        {
            gunInfo = currentGiftItem.GiftPackEntity.GiftGun.Name;
        }
        if (gunInfo != string.Empty) { buyInfoList.Add("Congratulations, you've got:" + gunInfo + "*1"); }

        // All lines go to InfoSingleton in one call, then the button is refreshed so a bought car
        // or gun pack hides it.
        InfoSingleton.Instance.Add(buyInfoList.ToArray());
        UpdateGiftBtn();
    }

    private void LoadAllGiftPackInGameSingleton()
    {
        bool flag = false;
        //读取到GiftEntity中所有的值，并加入到List中
        foreach (KeyValuePair<string, GiftPackEntity> kv in GameSingleton.Instance.dicGiftEntity)
        {
            // Contains skips a pack object that is already listed, but two different packs sharing
            // a ResName would make isBuyedDic.Add throw.
            if (!_myGiftPackEntity.Contains(kv.Value))
            {
                _myGiftPackEntity.Add(kv.Value);
                flag = PlayerPrefs.GetInt("Key_GiftWidget_BuyedGiftResName_" + kv.Value.ResName, 0) == 1 ? true : false;
                isBuyedDic.Add(kv.Value.ResName, flag);
            }
        }

        //生成物体挂到Grid上
        foreach (GiftPackEntity entity in _myGiftPackEntity)
        {
            // The prefab is loaded once per pack; NGUITools.AddChild creates the copy under the
            // grid object.
            GameObject itemPrefab = Resources.Load("UI/BeforeInGame/Shop/GiftItem") as GameObject;
            //实例化出来
            GameObject gameObj = NGUITools.AddChild(_grid.gameObject, itemPrefab);
            gameObj.transform.parent = _grid.transform;

            GiftItem giftItem = gameObj.GetComponent<GiftItem>();
            //设置值
            giftItem.SetGiftPackEntity(entity, _dicGiftBg[entity.ResName]);
            //加到Grid上
            _grid.AddChild(gameObj.transform);
            // Packs already recorded as bought are shown as bought straight away.
            if (isBuyedDic[entity.ResName])
            {
                giftItem.BuyTheGift();
            }
            //把实例化的东西的GiftItem添加到List中
            _currentGiftItemList.Add(giftItem);
        }
        // Puts the scroll bar back at its start after all items are added.
        _scrollBar.value = 0;
    }

    /// <summary>
    /// 更新当前中心的GiftItem
    /// </summary>
    public void UpdateCurrentCenterGiftItem()
    {
        GameObject effectiveItem = _centerOnClid.centeredObject;
        GiftItem giftItem = effectiveItem.GetComponent<GiftItem>();

        // Restores the old widget's size before reading the new one's, so re-centering the same
        // child does not compound the scale; e.g. a 200×100 item grows to 240×120 and returns to
        // 200×100 when the focus moves.
        if (_preWidget != null)
        {
            _preWidget.width = width;
            _preWidget.height = height;
        }

        // This is the only place that sets _wantToBuyGiftPack, which OnBuyOnClick and
        // UpdateGiftBtn read.
        _wantToBuyGiftPack = giftItem.GiftPackEntity;

        UIWidget tempWidget = effectiveItem.GetComponent<UIWidget>();
        width = tempWidget.width;
        height = tempWidget.height;
        // The cast to int truncates, so a width of 105 becomes 126.
        tempWidget.width = (int)(width * 1.2f);
        tempWidget.height = (int)(height * 1.2f);
        _preWidget = tempWidget;
        UpdateGiftBtn();
    }

    public GiftItem GetCurrentGiftItem()
    {
        return _centerOnClid.centeredObject.GetComponent<GiftItem>();
    }

    /// <summary>
    /// Moves the first pack holding the given gun or car into slot 0, then re-reads the centered
    /// child; for other entity types it only re-reads the centered child.
    /// </summary>
    public void ShowTheGiftPackEntity(string _ResName, eEntityType _EntityType)
    {
        switch (_EntityType)
        {
            case eEntityType.Gun:
                GetTheGunGift(_ResName);
                break;
            case eEntityType.Car:
                GetTheCarGift(_ResName);
                break;
        }
        UpdateCurrentCenterGiftItem();
    }

    /// <summary>
    /// Swaps the first matching car pack into slot 0 and the old slot-0 pack into the matching
    /// slot, so the requested pack is shown first. _myGiftPackEntity is swapped the same way, so
    /// it keeps matching the item views.
    /// </summary>
    private void GetTheCarGift(string _ResName)
    {
        GiftPackEntity firstGiftPackEntity = null;
        for (int i = 0; i < _myGiftPackEntity.Count; i++)
        {
            if (_myGiftPackEntity[i].GiftCar != null && _myGiftPackEntity[i].GiftCar.ResName == _ResName)
            {
                // When the match is at index 0, the swap leaves everything in place.
                firstGiftPackEntity = _myGiftPackEntity[0];
                _currentGiftItemList[0].SetGiftPackEntity(_myGiftPackEntity[i], _dicGiftBg[_myGiftPackEntity[i].ResName]);
                _currentGiftItemList[i].SetGiftPackEntity(firstGiftPackEntity, _dicGiftBg[firstGiftPackEntity.ResName]);
                _myGiftPackEntity[0] = _myGiftPackEntity[i];
                _myGiftPackEntity[i] = firstGiftPackEntity;
                break;
            }
        }
    }

    /// <summary>
    /// Same swap as GetTheCarGift, but it matches on the pack's gun ResName instead of its car.
    /// </summary>
    private void GetTheGunGift(string _ResName)
    {
        GiftPackEntity firstGiftPackEntity = null;
        for (int i = 0; i < _myGiftPackEntity.Count; i++)
        {
            if (_myGiftPackEntity[i].GiftGun != null && _myGiftPackEntity[i].GiftGun.ResName == _ResName)
            {
                firstGiftPackEntity = _myGiftPackEntity[0];
                _currentGiftItemList[0].SetGiftPackEntity(_myGiftPackEntity[i], _dicGiftBg[_myGiftPackEntity[i].ResName]);
                _currentGiftItemList[i].SetGiftPackEntity(firstGiftPackEntity, _dicGiftBg[firstGiftPackEntity.ResName]);
                _myGiftPackEntity[0] = _myGiftPackEntity[i];
                _myGiftPackEntity[i] = firstGiftPackEntity;
                break;
            }
        }
    }

    /// <summary>
    /// Hides the buy button only for a bought pack that contains a gun or a car; a bought pack with
    /// neither stays buyable.
    /// </summary>
    private void UpdateGiftBtn()
    {
        UpdateBuyed();
        if (isBuyedDic[_wantToBuyGiftPack.ResName])
        {
            if (_wantToBuyGiftPack.GiftGun != null || _wantToBuyGiftPack.GiftCar != null)
            {
                _buyBtn.gameObject.SetActive(false);
            }
            else
            {
                _buyBtn.gameObject.SetActive(true);
            }
        }
        else
        {
            _buyBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Reloads every pack's flag from PlayerPrefs, adding entries for packs not seen at load time,
    /// so the button decision uses the stored value rather than the one read in Awake.
    /// </summary>
    private void UpdateBuyed()
    {
        bool flag = false;
        //读取到GiftEntity中所有的值，并加入到List中
        foreach (KeyValuePair<string, GiftPackEntity> kv in GameSingleton.Instance.dicGiftEntity)
        {
            flag = PlayerPrefs.GetInt("Key_GiftWidget_BuyedGiftResName_" + kv.Value.ResName, 0) == 1 ? true : false;
            if (isBuyedDic.ContainsKey(kv.Value.ResName))
            {
                isBuyedDic[kv.Value.ResName] = flag;
            }
            else
            {
                isBuyedDic.Add(kv.Value.ResName, flag);
            }
        }
    }
}
