/*
 * Drives a recharge panel: DesignBuyCoin stores the chosen exchange and highlights its sprite, and
 * the buy button opens a confirmation panel with those amounts. CallBackMethod is handed to that
 * panel and reports the outcome. The scroll bar is moved to one end after a short delay, 0 for
 * diamonds and 1 for gold.
 */
using UnityEngine;

//充值面板的功能脚本
public class RechargeWidget : MonoBehaviour
{
	public static RechargeWidget Instance;
	
	private UIButton _buyBtn;
	private UIScrollBar _scrollBar;
	/// <summary>
	/// Stays None until DesignBuyCoin runs; a click before that leaves the type None and the entity
	/// name empty.
	/// </summary>
	private eRechargeType _wantBuyType = eRechargeType.None;
	private int _useNum;
	private int _addNum;
	/// <summary>
	/// Only one option sprite is lit at a time; this one is switched off when another is chosen.
	/// </summary>
	private UISprite _preSprite;

	private void Awake()
	{
		Instance = this;
		Init();
	}

	private void Start()
	{
		// Invoke finds the method by its name string, so renaming SetScrollBarValue stops this
		// call.
		Invoke("SetScrollBarValue",0.2f);
	}

	private void Init()
	{
		_buyBtn = transform.FindChild("BuyBtn").GetComponent<UIButton>();
		_scrollBar = transform.FindChild("Scroll Bar").GetComponent<UIScrollBar> ();
		UIEventListener.Get(_buyBtn.gameObject).onClick = BuyOnClick;
	}

	private void SetScrollBarValue()
	{
		_scrollBar.value = 0;
	}

	//点击获取事件
	private void BuyOnClick(GameObject _Go)
	{

		NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);

		UIPanel _SureBuyPanel = BeforeInGameController.Instance.ShowBPanel("UI/BeforeInGame/SureBuyPanel"
		                                                                   ,eDiammonOrGoldLimit.None);
		//购买面板
		SureBuyPanel _SureBuyPanelScript = _SureBuyPanel.GetComponent<SureBuyPanel>();

		// For example, spending 10 diamonds to get 1000 gold sends {10, 1000} and the name
		// "1000Coin".
		int[] UserNum = new int[]{ _useNum, _addNum };


		
		eSureBuyEntityType _BuyType = eSureBuyEntityType.None;


		string _EntityName = string.Empty ;

		eCoinType _eCoinType = eCoinType.None;

		switch (_wantBuyType) 
		{

		case eRechargeType.eUseDiammonToGold:
			_BuyType = eSureBuyEntityType.eDiammonToGold;
			_EntityName = _addNum + "Coin";
			_eCoinType = eCoinType.Diammon;
		break;

		case eRechargeType.eUseRMBToDiammon:
			_BuyType = eSureBuyEntityType.eRMBToDiammon;
			_EntityName = _addNum + "diamonds";
			_eCoinType = eCoinType.RMB;
			break;
		}
		
		_SureBuyPanelScript.SetWantToBuyEntity<int[]>(_BuyType, UserNum, _EntityName, _eCoinType ,_useNum, CallBackMethod);
	}

	private void CallBackMethod(eLostCause _eLostCause)
	{
		// Every cause other than None shows the same message, in both exchange types.
		if(_eLostCause != eLostCause.None)
		{
			InfoSingleton.Instance.Add("Fail:Lack of gold Coins");
		}
		else
		{
			TopWidget.Instance.UpdateInfo();

			string _Ent = string.Empty;

			switch (_wantBuyType) 
			{
				case eRechargeType.eUseRMBToDiammon:
				_Ent = "Diamonds";
				break;

			case eRechargeType.eUseDiammonToGold:
				_Ent = "Coin";
				
				break;
			}
			
			InfoSingleton.Instance.Add("Congratulations, you've got:" + _Ent + "*" + _addNum);
		}
	}

	public void DesignBuyCoin(eRechargeType _eRechargeType,int _UseNum ,int _AddNum , UISprite _SureSprite)
	{
		_wantBuyType = _eRechargeType;
		_useNum = _UseNum;
		_addNum = _AddNum;

		// Null on the first choice.
		if(_preSprite != null)
		{
			_preSprite.enabled = false;
		}

		_SureSprite.enabled = true;
		_preSprite = _SureSprite;

		NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
	}

	public void WantToAddDiammon()
	{
		Invoke("SetScrollBarValue",0.25f);
	}

	public void WantToAddGold()
	{
		// Also called by name, like SetScrollBarValue.
		Invoke("SetGoldMethod",0.25f);
	}

	private void SetGoldMethod()
	{
		this._scrollBar.value = 1;
	}
}
