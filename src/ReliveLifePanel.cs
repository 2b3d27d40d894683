/*
 * Revive offer: the player can revive for gold, or end the level and record its result. Start
 * preloads the decline ad, wires the buttons and hides the gun shoot icon if one exists. Which of
 * the two backgrounds appears depends on whether the player can afford the price.
 */
using UnityEngine;

public class ReliveLifePanel : MonoBehaviour 
{
	private UILabel _labPrice;
	private UIButton _yesBtn;
	private UIButton _noBtn;
	private UIButton _quitBtn;
	private UIButton _designBtn;
	
	private UISprite _bg;
	private UISprite _bg1;
	
	// Use this for initialization
	void Start () {
		SDKManager.Instance.LoadAdmob( eAdMobType.NoBackToLife );
		Init();
		
		if ( GunShootIconCtr.Instance != null )
		{
			GunShootIconCtr.Instance.HideIcon();
		}
	}
	
	private void Init()
	{
		_bg = transform.FindChild("Bg").GetComponent<UISprite>();
		_bg1 = transform.FindChild("Bg1").GetComponent<UISprite>();
		
		_labPrice = _bg.transform.FindChild("LabPrice").GetComponent<UILabel>();
		PropEntity mEntity = GameSingleton.Instance.BackToLifePropEntity;
		_labPrice.text = "*" + mEntity.GoldCoinPrice.ToString();
		
		
		
		// Example: a price of 100 with 80 gold shows Bg1, whose only wired button is
		// DesignOnClick. With 100 or more gold, Bg with its yes, no and quit buttons is shown.
		if ( HeroEntity.Instance.GoldCoin >= mEntity.GoldCoinPrice )
		{
			_bg.gameObject.SetActive(true);
			_bg1.gameObject.SetActive(false);
		}
		else
		{
			_bg.gameObject.SetActive(false);
			_bg1.gameObject.SetActive(true);
		}
		
		_yesBtn = transform.FindChild("Bg/YesBtn").GetComponent<UIButton>();
		_noBtn = transform.FindChild("Bg/NoBtn").GetComponent<UIButton>();
		_quitBtn = transform.FindChild("Bg/QuitBtn").GetComponent<UIButton>();
		
		_designBtn = transform.FindChild("Bg1/YesBtn").GetComponent<UIButton>();
		
		_yesBtn.onClick.Add(new EventDelegate( this, "YesOnClick" ) );
		_noBtn.onClick.Add(new EventDelegate( this, "NoOnClick" ) );
		_quitBtn.onClick.Add(new EventDelegate( this, "QuitOnClick" ) );
		
		_designBtn.onClick.Add(new EventDelegate( this, "DesignOnClick" ) );
		
	}
	
	
	private void YesOnClick()
	{
		NGUITools.PlaySound( SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"] );
		
		eBackToLifePropEntity mEntity = GameSingleton.Instance.BackToLifePropEntity;
		
		// UseGoldCoin reports whether the coins were spent. On false nothing happens and the panel
		// stays open.
		bool isUse = PaySingleton.Instance.UseGoldCoin ( mEntity.GoldCoinPrice );
		
		if ( isUse == true )
		{
			GameManager.Instance.UseBackToLifeProp();
			Destroy(this.gameObject);
		}
		
		
	}
	
	private void NoOnClick()
	{
		
		// Unlike QuitOnClick, this shows the preloaded ad first. Both then set HeroDie, record the
		// level result with false and no death reason, and close the panel.
		SDKManager.Instance.ShowAdMob(eAdMobType.NoBackToLife);
		
		NGUITools.PlaySound( SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"] );
		
		GameManager.Instance.TheLevelGameStatus = eGameStatus.HeroDie;
		RealNoteGameData();
		Destroy(this.gameObject);
	}
	
	private void RealNoteGameData()
	{
		GameManager.Instance.StatementGameDataMethod(false,ePlayerDeadReasonType.None);
		
	}

	
	private void QuitOnClick()
	{
		NGUITools.PlaySound( SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"] );
		
		GameManager.Instance.TheLevelGameStatus = eGameStatus.HeroDie;
		RealNoteGameData();
		Destroy(this.gameObject);
	}
	
	private void DesignOnClick()
	{
		NGUITools.PlaySound( SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"] );
		
		// Records the result without setting the game status to HeroDie, unlike NoOnClick and
		// QuitOnClick.
		GameManager.Instance.StatementGameDataMethod(false,ePlayerDeadReasonType.None);
		Destroy(this.gameObject);
	}
}
