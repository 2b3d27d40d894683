/*
 * Pause menu: opening it pauses the game, and its buttons resume, restart, return to the main menu
 * or change sound, view-distance and control settings stored in SetUpGameSingleton. Awake
 * publishes the panel as the static Instance. Start then preloads the two pause ads, looks up
 * child widgets by path in Init and pauses last. Each handler plays the click sound before acting.
 */
using UnityEngine;

public class PauseGamePanel : MonoBehaviour 
{
	public static PauseGamePanel Instance;
	
	private GameObject _continueBtnGo;
	private UISprite _scenesIcon;
	
	private GameObject _continueCloseGoBtn;
	
	private UIButton _backToMenuBtn;
	private UIButton _againGameBtn;
	
	private GameObject _btnBtnCtr;
	private GameObject _btnGritityCtr;
	
	private GameObject _btnMusicCtr;
	private GameObject _btnEffectCtr;
	
	private GameObject _btnNearCtr;
	private GameObject _btnFarCtr;
	
	/// <summary>
	/// These tweens slide the music and effect toggles. The forward end of each tween is the
	/// sound-off position, since Init plays forward when a sound starts off.
	/// </summary>
	private TweenPosition _musicTween;
	private TweenPosition _effectTween;
	
	void Awake() {
		Instance = this;
	}
	
	// Use this for initialization
	void Start () {
		SDKManager.Instance.LoadAdmob( eAdMobType.PauseHome );
		SDKManager.Instance.LoadAdmob( eAdMobType.PauseReplay );
		Init();
		
		
		GameManager.Instance.PauseGame();
		
	}
	
	private void Init()
	{
		// Child paths must match the prefab hierarchy. A missing child makes FindChild return
		// null, and the .gameObject or GetComponent access then throws.
		_continueBtnGo = transform.FindChild("NewNeedWidget/ContinueGameBtn").gameObject;
		_continueCloseGoBtn = transform.FindChild("RightWidget/CloseBtn").gameObject;
		_backToMenuBtn = transform.FindChild("RightWidget/BackGameMenuBtn").GetComponent<UIButton>();
		_againGameBtn = transform.FindChild("LeftWidget/AgainGameBtn").GetComponent<UIButton>();
		
		_scenesIcon = transform.FindChild("LeftWidget/ScenesIcon").GetComponent<UISprite>();
		_scenesIcon.spriteName = GameManager.Instance.SelectedMatch.IconName;
		
		_btnBtnCtr = transform.FindChild("LeftWidget/Btn").gameObject;
		_btnGritityCtr = transform.FindChild("LeftWidget/Gra").gameObject;
		
		_btnNearCtr = transform.FindChild("LeftWidget/Near").gameObject;
		_btnFarCtr = transform.FindChild("LeftWidget/Far").gameObject;
		
		_btnMusicCtr = transform.FindChild("LeftWidget/MusicBtn").gameObject;
		_btnEffectCtr = transform.FindChild("LeftWidget/EffectBtn").gameObject;
		
		_musicTween = _btnMusicCtr.GetComponent<TweenPosition>();
		_effectTween = _btnEffectCtr.GetComponent<TweenPosition>();
		
		// These delegates name their target methods by string, so renaming BackOnClick or
		// AgainGame requires changing the string too.
		_backToMenuBtn.onClick.Add(new EventDelegate( this, "BackOnClick" ) );
		_againGameBtn.onClick.Add(new EventDelegate( this, "AgainGame" ) );
		
		// The continue button and the close button both resume the game through the same handler.
		UIEventListener.Get(_continueBtnGo).onClick = ContinueOnClick;
		UIEventListener.Get(_continueCloseGoBtn).onClick = ContinueOnClick;
		
		UIEventListener.Get(_btnBtnCtr).onClick = BtnCtr;
		UIEventListener.Get(_btnGritityCtr).onClick = GrivityCtr;
		
		UIEventListener.Get(_btnEffectCtr).onClick = EffectSoundCtr;
		UIEventListener.Get(_btnMusicCtr).onClick = MusicSoundCtr;
		
		UIEventListener.Get(_btnNearCtr).onClick = NearCtr;
		UIEventListener.Get(_btnFarCtr).onClick = FarCtr;
		
		
		// The panel opens with each toggle matching the stored setting. Playing a tween forward
		// moves a toggle to its off position.
		if ( !SetUpGameSingleton.Instance.IsOpenSoundMisic )
		{
			_musicTween.PlayForward();
		}
		
		if ( !SetUpGameSingleton.Instance.IsOpenSoundEffect )
		{
			_effectTween.PlayForward();
		}
		
	}
	
	private void ContinueOnClick(GameObject _Go)
	{
		NGUITools.PlaySound( SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"] );
		
		// Resumes before destroying, so the game is not left paused once the panel is gone.
		GameManager.Instance.ContinueGame();
		Destroy(this.gameObject);
	}

	
	private void BackOnClick()
	{
		NGUITools.PlaySound( SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"] );
		
		// The ad preloaded in Start is shown before leaving for the main menu.
		SDKManager.Instance.ShowAdMob(eAdMobType.PauseHome);
		GameManager.Instance.BackToMainMenu();
	}
	
	private void AgainGame()
	{
		NGUITools.PlaySound( SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"] );
		
		SDKManager.Instance.ShowAdMob(eAdMobType.PauseReplay);
		// Restarts with the same level, level type and match that are currently selected.
		GameManager.Instance.StartMatchLevel ( GameManager.Instance.SelectedMatchLevel , GameManager.Instance.SelectedMatchLevelType , GameManager.Instance.SelectedMatch ); 
	}

	
	private void QuitOnClick()
	{
		NGUITools.PlaySound( SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"] );
		
		Application.Quit();
	}
	
	private void MusicSoundCtr(GameObject _Go)
	{
		NGUITools.PlaySound( SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"] );
		
		// This must run before the flag flips, because it reads the old value. Music that was off
		// slides its toggle back (reverse), and music that was on slides it forward to off.
		CheckMusicItweenPosition();
		
		SetUpGameSingleton.Instance.IsOpenSoundMisic = !SetUpGameSingleton.Instance.IsOpenSoundMisic;
		GameSoundCtr.Instance.UpdateGameMusic();
	}
	
	private void EffectSoundCtr(GameObject _Go)
	{
		NGUITools.PlaySound( SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"] );
		
		CheckEffectItweenPosition();
		
		
		SetUpGameSingleton.Instance.IsOpenSoundEffect = !SetUpGameSingleton.Instance.IsOpenSoundEffect;
		// Applies the new flag to 3D sounds. When effects are now off, it also stops the main
		// camera's AudioSource if there is one.
		All3DSoundMangener.Instance.UpdateAll3DSound();
		
		if ( !SetUpGameSingleton.Instance.IsOpenSoundEffect )
		{
			AudioSource mAudio = Camera.main.GetComponent<AudioSource>();
		
			if ( mAudio != null )
			{
				mAudio.Stop();
			}
		}
	}
	
	
	private void NearCtr(GameObject _Go)
	{
		NGUITools.PlaySound( SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"] );
		
		// Stores the view, lets the camera apply it and refreshes the car UI if one exists. Near
		// is then highlighted white and Far dimmed gray.
		SetUpGameSingleton.Instance.IsNearView = true;
		CameraController.Instance.ChangeViewNearOrFar();

		if ( GameUIController.Instance.CarUI != null )
		{
			GameUIController.Instance.CarUI.UpdateCarModeUIBackTopPausePanel();
		}
		
		_btnFarCtr.GetComponent<UISprite>().color = Color.gray;
		_btnNearCtr.GetComponent<UISprite>().color = Color.white;
	}
	
	private void FarCtr(GameObject _Go)
	{
		NGUITools.PlaySound( SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"] );
		
		// Mirror of NearCtr with the flag false and the highlight colours swapped.
		SetUpGameSingleton.Instance.IsNearView = false;
		CameraController.Instance.ChangeViewNearOrFar();

		if ( GameUIController.Instance.CarUI != null )
		{
			GameUIController.Instance.CarUI.UpdateCarModeUIBackTopPausePanel();
		}
		
		_btnFarCtr.GetComponent<UISprite>().color = Color.white;
		_btnNearCtr.GetComponent<UISprite>().color = Color.gray;
	}
	
	private void BtnCtr(GameObject _Go)
	{
		NGUITools.PlaySound( SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"] );
		
		// Chooses button steering. If a car UI exists, it refreshes its pause-related layout and
		// its control mode before the highlight colours swap.
		SetUpGameSingleton.Instance.IsBtnController = true;
		
		if ( GameUIController.Instance.CarUI != null )
		{
			GameUIController.Instance.CarUI.UpdateCarModeUIBackTopPausePanel();
			
			GameUIController.Instance.CarUI.UpdateBtnOrGrivityCtr();
		}
		
		_btnGritityCtr.GetComponent<UISprite>().color = Color.gray;
		_btnBtnCtr.GetComponent<UISprite>().color = Color.white;
	}
	
	private void GrivityCtr(GameObject _Go)
	{
		NGUITools.PlaySound( SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"] );
		
		// Same as BtnCtr, but with gravity control selected.
		SetUpGameSingleton.Instance.IsBtnController = false;
		
		if ( GameUIController.Instance.CarUI != null )
		{
			GameUIController.Instance.CarUI.UpdateCarModeUIBackTopPausePanel();
			
			GameUIController.Instance.CarUI.UpdateBtnOrGrivityCtr();
		}
		
		_btnGritityCtr.GetComponent<UISprite>().color = Color.white;
		_btnBtnCtr.GetComponent<UISprite>().color = Color.gray;
	}
	
	private void CheckMusicItweenPosition() 
	{
		if ( !SetUpGameSingleton.Instance.IsOpenSoundMisic )
		{
			_musicTween.PlayReverse();
		}
		else
		{
			_musicTween.PlayForward();
		}
	}
	
	private void CheckEffectItweenPosition()
	{
		if ( !SetUpGameSingleton.Instance.IsOpenSoundEffect )
		{
			_effectTween.PlayReverse();
		}
		else
		{
			_effectTween.PlayForward();
		}
	}
}
