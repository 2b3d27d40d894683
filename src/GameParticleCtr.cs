/*
 * Handles in-game HUD feedback: a spawned minus-HP particle and a low-HP warning overlay. Start
 * creates an EffectPoint container under the UI root for spawned particles and schedules
 * HideHPVeryLow. Both warning methods first call UpdateEffectPointInfo to find the overlay inside
 * the current gun or car UI.
 */
using UnityEngine;

public class GameParticleCtr : MonoBehaviour {

	public static GameParticleCtr Instance;

	private int _width;
	private int _height;

	private Transform _effectPointParent;

	//for hp
	private Transform _hpVeryLowTra;
	private TweenAlpha _hpTweenAlpha;

	void Awake(){
		Instance = this;
	}
	void Start () {
		Init ();
	}
	void OnDestroy(){
	}
	//获取ui的
	public void UpdateEffectPointInfo(){
		UIWidget _uiWidget=null;
		// When both UIs exist the car UI wins, because it is assigned second.
		if (GameUIController.Instance.GunUI != null) {
			_uiWidget = GameUIController.Instance.GunUI.GetComponent<UIWidget> ();
		}
		if (GameUIController.Instance.CarUI != null) {
			_uiWidget = GameUIController.Instance.CarUI.GetComponent<UIWidget> ();
		}
		_hpVeryLowTra = _uiWidget.transform.FindChild ("EffectTra/HPVeryLow");
		_hpTweenAlpha = _hpVeryLowTra.FindChild ("HpiSprite").GetComponent<TweenAlpha> ();
	}

	private void Init(){
		_width = Screen.width;
		_height = Screen.height;

		_effectPointParent = new GameObject ("EffectPoint").transform;
        _effectPointParent.parent = GameManager.Instance.GameUIController.UIRootGo.transform;
		_effectPointParent.transform.localPosition = Vector3.zero;
		_effectPointParent.transform.localScale = Vector3.one;

		// Run through Invoke after a short delay instead of being called directly.
		Invoke ("HideHPVeryLow", 0.01f);
	}

	//血量的
	public void PlayMinusHp(){
		ParticleSingleton.Instance.ParticleInstantiatOnNGUITwo(eParticleType.eMinusHp,_effectPointParent);
	}
	public void PlayHpVeryLow(bool _IsLoop){
		UpdateEffectPointInfo ();
		_hpVeryLowTra.gameObject.SetActive (true);
		// Looping uses PingPong so the alpha fades back and forth; otherwise it fades once.
		// ResetToBeginning before PlayForward restarts the fade from the starting alpha on every
		// call.
		if (_IsLoop) {
			_hpTweenAlpha.style = UITweener.Style.PingPong;
		} else {
			_hpTweenAlpha.style = UITweener.Style.Once;
		}
		_hpTweenAlpha.ResetToBeginning ();
		_hpTweenAlpha.PlayForward ();
	}
	public void HideHPVeryLow(){
		UpdateEffectPointInfo ();
		if (_hpVeryLowTra.gameObject.activeSelf) {
			_hpVeryLowTra.gameObject.SetActive (false);
		}
	}
		
}
