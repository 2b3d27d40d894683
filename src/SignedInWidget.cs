/*
 * Shows the daily sign-in screen: a seven-day reward row built from SignedSingleton data. The
 * player claims today's reward with the first item's button. Start loads the sign-in ad, binds the
 * children, draws the row, sets NextWeek as the week-change callback, initialises the sign-in
 * data, then enables or greys out the claim button. A claim shows the ad, plays a sound, passes
 * the peeked entity to CurrentSignedOnClick, redraws the row and reports the reward through
 * InfoSingleton. The singleton's data is saved when the widget is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class SignedInWidget : MonoBehaviour
{
	private SingedInItem _signedInItem1;
	private SingedInItem _signedInItem2;
	private SingedInItem _signedInItem3;
	private SingedInItem _signedInItem4;
	private SingedInItem _signedInItem5;
	private SingedInItem _signedInItem6;
	private SingedInItem _signedInItem7;
	private UILabel _desInfoLabel;
	private UIButton _singed1Btn;
	private UIButton _singedBackBtn;
	private EventDelegate _singed1Del;
	private EventDelegate _singedBackDel;
	private List<SignedEntity> _signedEntityList = new List<SignedEntity>();
	
	// Use this for initialization
	void Start ()
	{
		SDKManager.Instance.LoadAdmob(eAdMobType.SignIn);
		Init ();
		UpdateSignedUI ();
		// Assignment replaces any callback set before.
		SignedSingleton.Instance.ChangeWeekDel = NextWeek;
		SignedSingleton.Instance.InitSignedInDataInfo ();
		UpdateBtnIsCanClick ();
	}
	
	void OnDestroy()
	{
		SignedSingleton.Instance.SaveSingletonInfo ();
	}
	
	private void UpdateBtnIsCanClick()
	{
		// The button is both disabled and tinted grey. GetSignedInOnClick checks the flag again
		// before claiming.
		if (SignedSingleton.Instance.NowIsCanSignedIn) 
		{
			this._singed1Btn.enabled = true;
			this._singed1Btn.GetComponent<UISprite>().color=Color.white;
		}
		else
		{
			this._singed1Btn.enabled = false;
			this._singed1Btn.GetComponent<UISprite>().color=Color.grey;
		}
	}
	
	private void GetSignedInOnClick()
	{
		if (SignedSingleton.Instance.NowIsCanSignedIn) 
		{
			SDKManager.Instance.ShowAdMob(eAdMobType.SignIn);
			NGUITools.PlaySound (SoundSingleton.Instance.AudioClipDic ["AllSounds/BeforeInGameSounds/get"]);
			// The entity is captured before CurrentSignedOnClick runs, so the message below names
			// the reward that was just claimed.
			SignedEntity _TodaySignedEntity = SignedSingleton.Instance.GetMySignedPeek ();
			SignedSingleton.Instance.CurrentSignedOnClick (_TodaySignedEntity);
			UpdateSignedUI ();
			UpdateBtnIsCanClick ();
			
			InfoSingleton.Instance.Add ("Congratulations, you've got:"+_TodaySignedEntity.Name + " *" + _TodaySignedEntity.Count);
			
		}
	}
	
	private void UpdateSignedUI()
	{
		// Each element is cast to SignedEntity, and at least seven entries are needed for the
		// fixed indexes below. Entry 0 fills the first item, which also holds the claim button and
		// the description label.
		object[] _signedObjectArray = SignedSingleton.Instance.GetMySignedQuequ();
		this._signedEntityList.Clear ();
		for(int i =0 ;i <_signedObjectArray.Length;i++)
		{
			SignedEntity _SignedEntity = (SignedEntity)_signedObjectArray[i];
			this._signedEntityList.Add (_SignedEntity);
		}
			
		_signedInItem1.UpdateInfoMessage (this._signedEntityList [0],0);
		_signedInItem2.UpdateInfoMessage (this._signedEntityList [1],1);
		_signedInItem3.UpdateInfoMessage (this._signedEntityList [2],2);
		_signedInItem4.UpdateInfoMessage (this._signedEntityList [3],3);
		_signedInItem5.UpdateInfoMessage (this._signedEntityList [4],4);
		_signedInItem6.UpdateInfoMessage (this._signedEntityList [5],5);
		_signedInItem7.UpdateInfoMessage (this._signedEntityList [6],6);
		this._desInfoLabel.text = this._signedEntityList [0].Des;
	}
	
	private void OnBackClick()
	{
		if(CarParkWidget.Instance!=null)
		{
			TutorialSingleton.Instance.StartMainMenuTheCourse(8);
		}
		BeforeInGameController.Instance.HideB (this.GetComponent<UIWidget>());
		InfoSingleton.Instance.Quit();
	}
	
	private void Init()
	{
		_signedInItem1 = transform.FindChild ("SignedInSpriteBg/SingedInItem1").GetComponent<SingedInItem>();
		_signedInItem2 = transform.FindChild ("SignedInSpriteBg/SingedInItem2").GetComponent<SingedInItem>();
		_signedInItem3 = transform.FindChild ("SignedInSpriteBg/SingedInItem3").GetComponent<SingedInItem>();
		_signedInItem4 = transform.FindChild ("SignedInSpriteBg/SingedInItem4").GetComponent<SingedInItem>();
		_signedInItem5 = transform.FindChild ("SignedInSpriteBg/SingedInItem5").GetComponent<SingedInItem>();
		_signedInItem6 = transform.FindChild ("SignedInSpriteBg/SingedInItem6").GetComponent<SingedInItem>();
		_signedInItem7 = transform.FindChild ("SignedInSpriteBg/SingedInItem7").GetComponent<SingedInItem>();
		// The claim button and the description label both sit on item 1, the slot showing entry 0.
		_singed1Btn = _signedInItem1.GetComponent<UIButton>();
		_desInfoLabel = _signedInItem1.transform.FindChild("DesLabel").GetComponent<UILabel>();
		_singedBackBtn = transform.FindChild ("SignedInSpriteBg/BackBtn").GetComponent<UIButton>();
		_singed1Del = new EventDelegate (this, "GetSignedInOnClick");
		_singedBackDel = new EventDelegate (this, "OnBackClick");
		_singed1Btn.onClick.Add (_singed1Del);
		_singedBackBtn.onClick.Add (_singedBackDel);
	}
	
	private void NextWeek()
	{
		
	}
	
}
