/*
 * Shows a lottery prize message. The confirm button and the close button both clear the stored
 * prize and destroy the popup.
 */
using UnityEngine;

public class ShowGetSomeGoPanel : MonoBehaviour 
{
	private UILabel _messageLabel;
	private GameObject _sureBtnGo;
	private GameObject _closeBtnGo;
	private LotteryGoods _theLotteryGood;
	// Use this for initialization
	void Awake () 
	{
		// Init runs in Awake, so SetLotteryGood can be called right after instantiation.
		Init ();
	}
	
	private void Init()
	{
		_messageLabel = transform.FindChild ("ShowMessageLabel").GetComponent<UILabel> ();
		_sureBtnGo = transform.FindChild ("SureBtn").gameObject;
		_closeBtnGo = transform.FindChild ("CloseBtn").gameObject;
		UIEventListener.Get (_sureBtnGo).onClick = SureBtnOnClick;
		UIEventListener.Get (_closeBtnGo).onClick = CloseBtnOnClick;
	}
	
	private void SureBtnOnClick(GameObject _Go)
	{
		_theLotteryGood = null;
		Destroy (this.gameObject);
	}
	
	private void CloseBtnOnClick(GameObject _Go)
	{
		_theLotteryGood = null;
		Destroy (this.gameObject);
	}
	
	public void SetLotteryGood(LotteryGoods _TheLotteryGoos)
	{
		_theLotteryGood = _TheLotteryGoos;
		// For a prize with Count 3, the text is the greeting followed by "3个" and the prize name.
		// The argument must not be null.
		_messageLabel.text = "恭喜您，获得 " + _theLotteryGood.Count +"个" + _theLotteryGood.LotteryGoodName;
	}
}
