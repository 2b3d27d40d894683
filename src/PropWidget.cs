/*
 * Sells consumable props in pages of six. Start builds one ShopPropPageItem per page from
 * HeroEntity's prop list. Each selection records the prop and its chosen count and recomputes the
 * gold total. The buy button pays for everything selected through PaySingleton, reports the props
 * gained, runs each selected item's clear callback and then empties the selection.
 */
using System.Collections.Generic;
using UnityEngine;

public class PropWidget : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened PropWidget.
    /// </summary>
    public static PropWidget Instance;
    private UIButton _buyBtn;
    private EventDelegate _buyDel;
    private UIScrollBar _scrollBar;
    private UIGrid _grid;
    private UICenterOnChild _centerOnChild;

    private int _priceNum; //全部道具的花销价
    private UILabel _allPriceLabel;
    private UISprite _preSprite;

    /// <summary>
    /// Gets one entry per SelectShopProp call, so selecting the same item twice adds its callback
    /// twice.
    /// </summary>
    private List<ClearShopPropItemShowNumDel> _callBackMethodList = new List<ClearShopPropItemShowNumDel>();
    /// <summary>
    /// Selected props keyed by name, with their chosen counts stored in PropEntityNumDic under the
    /// same keys; both are cleared after every buy attempt.
    /// </summary>
    public Dictionary<ePropName, PropEntity> PropEntityDic = new Dictionary<ePropName, PropEntity>();
    public Dictionary<ePropName, int> PropEntityNumDic = new Dictionary<ePropName, int>();

    private void Awake()
    {
        Instance = this;
        _buyBtn = transform.Find("BuyBtn").GetComponent<UIButton>();
        _allPriceLabel = transform.FindChild("NumLabel").GetComponent<UILabel>();
        _scrollBar = transform.FindChild("Scroll Bar").GetComponent<UIScrollBar>();
        _grid = transform.Find("Scroll View/Grid").GetComponent<UIGrid>();
        _centerOnChild = _grid.gameObject.GetComponent<UICenterOnChild>();

        _buyDel = new EventDelegate(this, "OnBuyClick");
        _buyBtn.onClick.Add(_buyDel);
    }

    private void Start()
    {
        Init();
        HidePriceIconAndNum();
        // The scroll bar is reset 0.1 seconds later rather than at once, after Init has added the
        // pages.
        Invoke("SetBarValueZero", 0.1f);
    }

    private void SetBarValueZero()
    {
        _scrollBar.value = 0;
    }

    public void SelectShopProp(ShopPropItem _ShopPropItem)
    {
        // Only one selection marker shows at a time: the previous item's marker is hidden before
        // this one's is shown.
        if (_preSprite != null)
        {
            _preSprite.gameObject.SetActive(false);
        }
        _ShopPropItem.SureSelectSprite.gameObject.SetActive(true);
        _preSprite = _ShopPropItem.SureSelectSprite;

        ePropName tempPropName = _ShopPropItem.MyPropEntity.ePropName;
        // The first entity seen for a prop name is kept; later selections only replace its count.
        if (!PropEntityDic.ContainsKey(tempPropName))
        {
            PropEntityDic.Add(tempPropName, _ShopPropItem.MyPropEntity);
        }

        if (!PropEntityNumDic.ContainsKey(tempPropName))
        {
            PropEntityNumDic.Add(tempPropName, _ShopPropItem.ShowNum);
        }
        else
        {
            PropEntityNumDic[tempPropName] = _ShopPropItem.ShowNum;
        }

        _callBackMethodList.Add(_ShopPropItem.ClearShopNum);
        ShowPriceIconAndNum();

        // The total is rebuilt from all selections; e.g. a prop at 100 gold ×2 plus one at 50 ×3
        // gives 350.
        int totalPrice = 0;
        foreach (KeyValuePair<ePropName, PropEntity> kv in PropEntityDic)
        {
            totalPrice += kv.Value.GoldCoinPrice * PropEntityNumDic[kv.Key];
        }
        _priceNum = totalPrice;
        UpdateNumInfo();
    }

    private void OnBuyClick()
    {
        // With nothing selected there is nothing to pay for, and no callbacks run.
        if ( PropEntityDic.Count < 1)
        {
            return;
        }
        eLostCause lc = PaySingleton.Instance.UseCoinBuyProp(PropEntityDic,PropEntityNumDic);
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
        // Every failure cause is reported as a lack of gold coins.
        if (lc != eLostCause.None)
        {
            InfoSingleton.Instance.Add("Fail:Lack of gold Coins");
        }
        else
        {
            NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/get"]);
            List<string> infoList = new List<string>();
            foreach (KeyValuePair<ePropName,int> kv in PropEntityNumDic)
            {
                // Props with a count of 0 are left out of the messages.
                if (0 < kv.Value)
                {
                    infoList.Add("Congratulations, you've got:" + PropEntityDic[kv.Key].Name + "*" + PropEntityNumDic[kv.Key]);
                }
            }

            if (0 < infoList.Count)
            {
                InfoSingleton.Instance.Add(infoList.ToArray());
            }
        }

        // The callbacks and the reset run after both success and failure, so a failed buy also
        // clears the selection.
        foreach (ClearShopPropItemShowNumDel item in _callBackMethodList)
        {
            if (item != null)
            {
                item();
            }
        }
        _priceNum = 0;
        HidePriceIconAndNum();
        PropEntityDic.Clear();
        PropEntityNumDic.Clear();
    }

    private void ShowPriceIconAndNum()
    {
        _allPriceLabel.gameObject.SetActive(true);
    }

    private void HidePriceIconAndNum()
    {
        _allPriceLabel.gameObject.SetActive(false);
    }

    private void UpdateNumInfo()
    {
        _allPriceLabel.text = _priceNum.ToString();
    }

    private void Init()
    {
        //每页显示6个
        int eachPageCount = 6;
        // The page count rounds up: 14 props give 14 / 6 = 2 full pages plus a partial page of 2,
        // so 3 pages; 12 props give exactly 2 full pages; 0 props give none.
        int allCount = HeroEntity.Instance.MyPropList.Count;
        int pageCount = allCount / eachPageCount;
        int endPageCount = allCount % eachPageCount;
        if (endPageCount > 0)
        {
            pageCount += 1;
        }

        PropEntity[] tempPropEntityArray = HeroEntity.Instance.MyPropList.ToArray();
        for (int i = 0; i < pageCount; i++)
        {
            ShopPropPageItem pageItem = NGUITools.AddChild(_grid.gameObject, Resources.Load("UI/BeforeInGame/Shop/ShopPropPageItem") as GameObject).GetComponent<ShopPropPageItem>();
            // Each page gets a fresh six-slot array; unused slots on a partial last page stay
            // null, and SetShopPropItem receives the filled count and the page size.
            PropEntity[] tempArray = new PropEntity[eachPageCount];
            if (endPageCount != 0)
            {
                //非最后一页，满IconSprite
                if (i != pageCount - 1)
                {
                    tempArray[0] = tempPropEntityArray[i * eachPageCount];
                    tempArray[1] = tempPropEntityArray[i * eachPageCount + 1];
                    tempArray[2] = tempPropEntityArray[i * eachPageCount + 2];
                    tempArray[3] = tempPropEntityArray[i * eachPageCount + 3];
                    tempArray[4] = tempPropEntityArray[i * eachPageCount + 4];
                    tempArray[5] = tempPropEntityArray[i * eachPageCount + 5];
                    pageItem.SetShopPropItem(tempArray, eachPageCount, eachPageCount);
                }
                //如果为最后一页，且不齐
                if (i == pageCount - 1)
                {
                    for (int j = 0; j < endPageCount; j++)
                    {
                        tempArray[j] = tempPropEntityArray[i * eachPageCount + j];
                    }
                    pageItem.SetShopPropItem(tempArray, endPageCount, eachPageCount);
                }
            }
            else
            {
                tempArray[0] = tempPropEntityArray[i * eachPageCount];
                tempArray[1] = tempPropEntityArray[i * eachPageCount + 1];
                tempArray[2] = tempPropEntityArray[i * eachPageCount + 2];
                tempArray[3] = tempPropEntityArray[i * eachPageCount + 3];
                tempArray[4] = tempPropEntityArray[i * eachPageCount + 4];
                tempArray[5] = tempPropEntityArray[i * eachPageCount + 5];
                pageItem.SetShopPropItem(tempArray, eachPageCount, eachPageCount);
            }
            _grid.AddChild(pageItem.transform);
        }
    }

    /// <summary>
    /// Recenters the grid on its nearest child.
    /// </summary>
    public void SetPosition()
    {
        _centerOnChild.Recenter();
    }
}
