/*
 * Controls the shop screen. Init binds four tab buttons and a back button, then opens the tab
 * chosen by MyShopType. Each tab loads its prefab from Resources through InstantiateWidget. That
 * method creates the prefab under the right-hand area once, caches it by prefab name, reactivates
 * it on later visits and hides the tab shown before. The tab's select icon is then the only one
 * enabled. Awake publishes Instance. StartIndiana and EndIndiana turn all five buttons off and on
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShopWidget : MonoBehaviour {

	/// <summary>
	/// Each Awake overwrites this, so it points to the most recently awakened shop.
	/// </summary>
	public static ShopWidget Instance;
	private UISprite _rechargeSelectIcon;
	private UISprite _propSelectIcon;
	private UISprite _giftsSelectIcon;
	private UISprite _indianaSelectIcon;
	private UIButton _rechargeBtn;
	private UIButton _propBtn;
	private UIButton _giftsBtn;
	private UIButton _indianaBtn;
	private UIButton _shopBackBtn;
	private EventDelegate _rechargeDel;
	private EventDelegate _propDel;
	private EventDelegate _giftsDel;
	private EventDelegate _indianaDel;
	private EventDelegate _shopBackDel;
	public ShopTypeAboutUI MyShopType;//商店类型
	private UIWidget _rightWidget;
	private UIWidget _lastWidget;
	private GiftsWidget _giftWidget;
	private IndianaWidget _indianaWidget;
	/// <summary>
	/// The keys are prefab names, so each tab prefab is created at most once per shop.
	/// </summary>
	private Dictionary<string,UIWidget> _haveWidgetDic = new Dictionary<string, UIWidget>();
	public RechargeWidget RechargeWidget;
	/// <summary>
	/// ShowGiftsShop checks CarResName first, so it wins when both names are set.
	/// </summary>
	public string CarResName = string.Empty;
	public string GunResName = string.Empty;
	/// <summary>
	/// Passed to ShowRechargeShop when the shop opens on the recharge tab.
	/// </summary>
	public eDiammonOrGoldLimit LimitReson = eDiammonOrGoldLimit.None;	//商店入口，显示的用法
	
	void Awake()
	{
		Instance = this;
	}
	
	// Use this for initialization
	void Start () 
	{
		// Init runs in Start rather than Awake, so code that sets MyShopType or the resource names
		// right after instantiation takes effect.
		Init ();
	}
	
	void OnDestroy()
	{
	}
	
	private void Init()
	{
		_rechargeSelectIcon = transform.FindChild("Bg/LeftWidget/RechargeSelectIcon").GetComponent<UISprite>();
		_propSelectIcon = transform.FindChild ("Bg/LeftWidget/PropSelectIcon").GetComponent<UISprite>();
		_giftsSelectIcon = transform.FindChild ("Bg/LeftWidget/GiftsSelectIcon").GetComponent<UISprite>();
		_indianaSelectIcon = transform.FindChild ("Bg/LeftWidget/IndianaSelectIcon").GetComponent<UISprite>();
		_rechargeBtn = transform.Find ("Bg/LeftWidget/RechargeBtn").GetComponent<UIButton> ();
		_propBtn = transform.Find ("Bg/LeftWidget/PropBtn").GetComponent<UIButton>();
		_giftsBtn = transform.Find ("Bg/LeftWidget/GiftsBtn").GetComponent<UIButton>();
		_indianaBtn = transform.Find ("Bg/LeftWidget/IndianaBtn").GetComponent<UIButton>();
		_shopBackBtn = transform.Find ("Bg/ShopBackButton").GetComponent<UIButton>();
		_rightWidget = transform.Find ("Bg/RightWidget").GetComponent<UIWidget>();
		// These are bound by method name, and the strings must match the method names exactly.
		_rechargeDel = new EventDelegate (this, "ShowRechargeShop");
		_propDel = new EventDelegate (this, "ShowPropShop");
		_giftsDel = new EventDelegate (this, "ShowGiftsShop");
		_indianaDel = new EventDelegate (this, "ShowInDianaShop");
		_shopBackDel = new EventDelegate (this, "ShopBackOnClickMethod");
		_rechargeBtn.onClick.Add (_rechargeDel);
		_propBtn.onClick.Add(_propDel);
		_giftsBtn.onClick.Add(_giftsDel);
		_indianaBtn.onClick.Add(_indianaDel);
		_shopBackBtn.onClick.Add (_shopBackDel);
		InstantiateMethod ();
	}
	
	private void InstantiateMethod()
	{
		// Any value other than these three opens the Indiana tab.
		if(MyShopType == ShopTypeAboutUI.PropShop)
		{
			ShowPropShop();
		}else if(MyShopType == ShopTypeAboutUI.GiftsShop)
		{
			ShowGiftsShop();
		}else if(MyShopType == ShopTypeAboutUI.RechargeShop)
		{
			ShowRechargeShop(LimitReson);
		}else
		{
			ShowInDianaShop();
		}
	}
	
	private void ShopBackOnClickMethod()
	{
		NGUITools.PlaySound (SoundSingleton.Instance.AudioClipDic ["AllSounds/BeforeInGameSounds/Click"]);
		// The shop is hidden first. Then prop counts are refreshed in PropSelectWidget if one
		// exists, and InfoSingleton is told to quit.
		BeforeInGameController.Instance.HideB (this.GetComponent<UIWidget>());
		if(PropSelectWidget.Instance != null)
		{
			PropSelectWidget.Instance.UpdatePropNum ();
		}
		InfoSingleton.Instance.Quit ();
	}
	
	private void ShowInDianaShop()
	{
		NGUITools.PlaySound (SoundSingleton.Instance.AudioClipDic ["AllSounds/BeforeInGameSounds/Click"]);
		_indianaWidget = InstantiateWidget ("UI/BeforeInGame/Shop/IndianaWidget").GetComponent<IndianaWidget>();
		// Gives the Indiana widget a reference back to this shop.
		_indianaWidget.ShopWidget = this;
		this._rechargeSelectIcon.enabled = false;
		_propSelectIcon.enabled = false;
		_giftsSelectIcon.enabled = false;
		this._indianaSelectIcon.enabled = true;
	}
	
	private void ShowGiftsShop()
	{
		NGUITools.PlaySound (SoundSingleton.Instance.AudioClipDic ["AllSounds/BeforeInGameSounds/Click"]);
		_giftWidget = InstantiateWidget ("UI/BeforeInGame/Shop/GiftsWidget").GetComponent<GiftsWidget>();
		if(CarResName != string.Empty)
		{
			_giftWidget.ShowTheGiftPackEntity(CarResName,eEntityType.Car);
		}else if(GunResName != string.Empty)
		{
			_giftWidget.ShowTheGiftPackEntity(GunResName,eEntityType.Gun);
		}
		this._rechargeSelectIcon.enabled = false;
		_propSelectIcon.enabled = false;
		_giftsSelectIcon.enabled = true;
		this._indianaSelectIcon.enabled = false;
	}
	
	private void ShowPropShop()
	{
		NGUITools.PlaySound (SoundSingleton.Instance.AudioClipDic ["AllSounds/BeforeInGameSounds/Click"]);
		
		PropWidget _PropWidget = InstantiateWidget ("UI/BeforeInGame/Shop/PropWidget").GetComponent<PropWidget>();
		// The coroutine is started by name with the widget as its argument, and SetPosition runs
		// 0.1 seconds later.
		StartCoroutine ("WaitTimeToSetPosition",_PropWidget);
		this._rechargeSelectIcon.enabled = false;
		_propSelectIcon.enabled = true;
		_giftsSelectIcon.enabled = false;
		this._indianaSelectIcon.enabled = false;
	}
	
	/// <summary>
	/// Shows the recharge tab; the limit argument is not used.
	/// </summary>
	public void ShowRechargeShop(eDiammonOrGoldLimit _LimitReson = eDiammonOrGoldLimit.None)
	{
		// The created widget is kept in the public RechargeWidget field.
		RechargeWidget = InstantiateWidget ("UI/BeforeInGame/Shop/RechargeWidget").GetComponent<RechargeWidget>();
		this._rechargeSelectIcon.enabled = true;
		_propSelectIcon.enabled = false;
		_giftsSelectIcon.enabled = false;
		this._indianaSelectIcon.enabled = false;
	}
	
	private UIWidget InstantiateWidget(string viewPath)
	{
		GameObject prefab;
		// The path must exist under Resources. Otherwise prefab is null and the next line throws.
		prefab = Resources.Load (viewPath) as GameObject;
		
		
		var newWidget = prefab.GetComponent<UIWidget> ();
		
		UIWidget widget;
		// On the first visit to a tab its prefab is created and cached. On later visits the cached
		// copy is only reactivated.
		if(_haveWidgetDic.TryGetValue(prefab.name,out widget))
		{
			widget.gameObject.SetActive (true);
		}else
		{	
			widget = NGUITools.AddChild (_rightWidget.gameObject, newWidget.gameObject).GetComponent<UIWidget>();
			// Zero offsets on all sides stretch the new widget to fill _rightWidget.
			widget.SetAnchor (_rightWidget.gameObject, 0, 0, 0, 0);
			_haveWidgetDic.Add (prefab.name,widget);
		}
		
		
		// Widgets are compared by GameObject name, so reopening the tab already shown leaves it
		// active.
		if (_lastWidget != null && _lastWidget.gameObject.name != widget.gameObject.name) 
		{
			_lastWidget.gameObject.SetActive (false);
		}
		
		PushViewInUIDic (prefab);
		
		_lastWidget = widget;
		return widget;
	}
	
	public void PushViewInUIDic(GameObject go)
	{
		GameObject _UIPanelGameObject = null;
		// The prefab is added only when its name is absent, so repeated tab visits add nothing
		// more.
		if(!GameSingleton.Instance.dicUiPrefeb.TryGetValue(go.name, out _UIPanelGameObject))
		{			
			GameSingleton.Instance.dicUiPrefeb.Add (go.name,go);
		}
	}
	
	IEnumerator WaitTimeToSetPosition(PropWidget propWidget)
	{
		yield return new WaitForSeconds(0.1f);
		
		propWidget.SetPosition ();
	}
	
	public void StartIndiana()
	{
		ShowOrHideBtnCollider (false);
	}
	
	public void EndIndiana()
	{
		ShowOrHideBtnCollider (true);
	}
	
	private void ShowOrHideBtnCollider(bool _Value)
	{
		// This toggles the UIButton components themselves, which blocks tab changes and leaving
		// while the Indiana tab is busy.
		_rechargeBtn.enabled = _Value;
		_propBtn.enabled = _Value;
		_giftsBtn.enabled = _Value;
		_indianaBtn.enabled = _Value;
		_shopBackBtn.enabled = _Value;
	}
	
}
