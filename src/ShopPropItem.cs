/*
 * Represents one prop slot in the shop that the player can buy. Init finds the child widgets by
 * fixed path names and binds the select, minus and add buttons to NGUI click delegates. The item
 * keeps a requested count, a gold unit price and a total. After a count change, the count label is
 * updated and the select handler runs again, so PropWidget.Instance.SelectShopProp gets this item
 * after every click. UpdateInfo fills the icon, name and price from a PropEntity. Start assigns
 * the count-reset method to ClearShopNum, so that delegate is null until Start has run.
 */
using UnityEngine;

public class ShopPropItem : MonoBehaviour {
	
	private int _showNum;				//领取道具数量
	private int _priceNum;				//自己物品所需的钱的价格（单价）
	private int _allPrice;				//所有道具花费金额
	public PropEntity MyPropEntity;		//道具的实体类
	public UISprite _shopPropSprite;	//道具图片
	private UIButton _selectBtn;		//选择道具用的按钮
	private UIButton _minusNumBtn;		//减少道具数量的按钮
	private UIButton _addNumBtn;		//增加道具数量的按钮
	private UILabel _showNumLabel;		//显示道具数量的lebal
	private UISprite _coinTypeSprite;	//钱币的ICON
	private UILabel _coinNumLabel;		//拥有道具所需的钱的多少
	private UILabel _nameLabel;			//道具名字
	private EventDelegate _selectDel;	
	private EventDelegate _minusNumDel;
	private EventDelegate _addNumDel;	//关于Click的委托
	public UISprite SureSelectSprite;	//点击选择后显示被选中的sprite
			
	/// <summary>
	/// Other code can only read ShowNum and AllPrice. Only the click handlers, ClearShouNum and
	/// UpdateInfo change them.
	/// </summary>
	public int ShowNum
	{
		get{return _showNum;}
	}
	
	public int AllPrice
	{
		get{return _allPrice;}
	}
	private void Awake()
	{
		Init ();
	}
	
	void Start () 
	{
		ClearShopNum = ClearShouNum;
	}
	
	private void Init()
	{
		// These paths must match the prefab hierarchy. If a child is missing, Find returns null
		// and the GetComponent call throws.
		_shopPropSprite = transform.Find ("PropIcon").GetComponent<UISprite> ();
		_minusNumBtn = transform.Find ("MinusBtn").GetComponent<UIButton> ();
		_addNumBtn = transform.Find ("AddBtn").GetComponent<UIButton> ();
		_showNumLabel = transform.Find ("PropNum").GetComponent<UILabel> ();
		_coinTypeSprite = transform.Find ("PriceBg/CoinTypeSprite").GetComponent<UISprite> ();
		_coinNumLabel = transform.Find ("PriceBg/PriceNumLabel").GetComponent<UILabel> ();
		_nameLabel = transform.Find ("PropName").GetComponent<UILabel> ();
		_selectBtn = GetComponent<UIButton> ();
		SureSelectSprite = transform.FindChild ("SureSelectSprite").GetComponent<UISprite> ();
		
		// NGUI binds these handlers by method name, so renaming OnSelectClick, OnMinusClick or
		// OnAddClick also requires changing these strings.
		_selectDel = new EventDelegate (this,"OnSelectClick");
		_minusNumDel = new EventDelegate (this,"OnMinusClick");
		_addNumDel = new EventDelegate (this,"OnAddClick");
		
		
		_selectBtn.onClick.Add (_selectDel);
		_minusNumBtn.onClick.Add (_minusNumDel);
		_addNumBtn.onClick.Add (_addNumDel);
		
		_priceNum = 0;
		_showNum = 0;
		_allPrice = 0;
		_showNumLabel.text = "0";
		SureSelectSprite.gameObject.SetActive (false);
	}
	
	public ClearShopPropItemShowNumDel ClearShopNum;
	private void OnSelectClick()
	{
		PropWidget.Instance.SelectShopProp (this);
		NGUITools.PlaySound (SoundSingleton.Instance.AudioClipDic ["AllSounds/BeforeInGameSounds/Click"]);
		
	}
	
	private void OnMinusClick()
	{
		
		NGUITools.PlaySound (SoundSingleton.Instance.AudioClipDic ["AllSounds/BeforeInGameSounds/Click"]);
		
		// The count stops at 0. At 0 a minus click still refreshes the label and selects the item
		// again.
		if(_showNum>0)
		{
			_showNum--;
		}
		_showNumLabel.text = _showNum.ToString ();
		OnSelectClick ();
	}
	
	private void OnAddClick()
	{
		// The count has no upper limit here.
		_showNum++;
		_showNumLabel.text = _showNum.ToString ();
		OnSelectClick ();
		NGUITools.PlaySound (SoundSingleton.Instance.AudioClipDic ["AllSounds/BeforeInGameSounds/Click"]);
	}
	
	private void ClearShouNum()
	{
		_showNum = 0;
		_showNumLabel.text = _showNum.ToString ();
	}
	
	public void UpdateInfo(PropEntity _PropEntity)
	{
		_shopPropSprite.spriteName = _PropEntity.IconName;
		_shopPropSprite.MakePixelPerfect ();
		_nameLabel.text = _PropEntity.Name;
		_priceNum = _PropEntity.GoldCoinPrice;
		// _allPrice is set only here, from _showNum at the time of the call. For example, a unit
		// price of 50 with a count of 3 gives 150.
		_allPrice = _priceNum * _showNum;
		
		_coinNumLabel.text = _priceNum.ToString ();
	}

}
