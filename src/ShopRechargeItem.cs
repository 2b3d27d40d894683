/*
 * Handles one recharge option button. On click it takes the amount gained and the amount spent for
 * its Order from the GameConstant tables that match RechargeType. It passes both, with its
 * selection sprite, to RechargeWidget.Instance.DesignBuyCoin.
 */
using UnityEngine;

public class ShopRechargeItem : MonoBehaviour{
	
	public eRechargeType RechargeType = eRechargeType.None;//充值类型，是花钻石买金币还是日元买钻石
	public int Order;
	private int _addNum;
	private int _miunsNum;
	private UIButton _sureBtn;
	private UISprite _sureSelectSprite;//购买选择后的Sprite状态
	
	private void Awake()
	{
		Init ();
		// The diamond-purchase item with Order 0 reports itself on Awake, so it is selected before
		// any click.
		if(RechargeType == eRechargeType.eUseRMBToDiammon && Order == 0)
		{
			UpdateInfo();
		}
	}
	
	private void Init()
	{
		_sureBtn = GetComponent<UIButton>();
		_sureSelectSprite = transform.FindChild ("Item/SureSelectSprite").GetComponent<UISprite>();
		
		UIEventListener.Get (_sureBtn.gameObject).onClick = SureOnClick;
		_sureSelectSprite.enabled = false;
	}
	
	private void SureOnClick(GameObject _Go)
	{
		UpdateInfo();
	}
	
	private void UpdateInfo()
	{
		switch(RechargeType)
		{
		case eRechargeType.eUseRMBToDiammon:
			// Order indexes the tables directly, so it must be within their length.
			_addNum = GameConstant.DiammonAddArray[Order];
			_miunsNum = GameConstant.RMBUseArray[Order];
			break;
		case eRechargeType.eUseDiammonToGold:
			_addNum = GameConstant.GoldAddArray[Order];
			_miunsNum = GameConstant.DiammonUseAddGoldArray[Order];
			break;
		}
		
		RechargeWidget.Instance.DesignBuyCoin (RechargeType, _miunsNum, _addNum, _sureSelectSprite);
	}
}
