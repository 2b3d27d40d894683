/*
 * Runs the loading screen. It loads NextScenes asynchronously with activation held back, shows one
 * random background and fills the slider on an iTween timer. Update allows the scene switch only
 * after the load reaches 0.9, the mouse button has been pressed and the bar is full.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DynLoadScenesCtr : MonoBehaviour {
    private UISlider _progressSlider;

    private AsyncOperation _async;
    private uint _nowProcess;
    private bool _playerIsInput;

    private UIWidget _loadingWidget;

    private UILabel _messageLabel;
	private List<Transform> _bgWidgetList = new List<Transform>();

    /// <summary>
    /// The bar fills on this timer, not from real load progress; the scene can switch only once it
    /// is full.
    /// </summary>
    private float _timer = 3f;
	
    private void Awake() {
        Init();
    }

    private void Start() {

        

        _messageLabel.enabled = false;

        StartCoroutine(RealLoadingScenes());

        // The value tween below runs on scaled time, so the bar would not move while the game is
        // paused.
        if (Time.timeScale < 0.1f) {
	    	Time.timeScale = 1f;
        }
        iTween.ValueTo(gameObject,iTween.Hash("from",0,"to",1,"time",_timer,"onupdate","SetProgress"));

    }

    private void Init() {
        _loadingWidget = transform.FindChild("LoadingScenesWidget").GetComponent<UIWidget>();
        _progressSlider = transform.FindChild("LoadingScenesWidget/Slider").GetComponent<UISlider>();

        _messageLabel = transform.FindChild("LoadingScenesWidget"+"/Label").GetComponent<UILabel>();

        _playerIsInput = false;

		UIWidget tmpBgWidget = transform.FindChild("LoadingScenesWidget/BgWidget").gameObject.GetComponent<UIWidget>();
		int tmpCount = tmpBgWidget.transform.childCount;
		for (int i = 0 ; i < tmpCount ; i++) {
			_bgWidgetList.Add(tmpBgWidget.transform.GetChild(i));
		}
		// Integer Random.Range excludes its upper bound, so it picks a valid child index. With no
		// children, the loop below does nothing.
		int tmpRandomIndex = UnityEngine.Random.Range(0,_bgWidgetList.Count);
		for (int i = 0,max = _bgWidgetList.Count ; i < max ; i++) {
			if (i.Equals(tmpRandomIndex)) {
				_bgWidgetList[i].gameObject.SetActive(true);
			}else {
				_bgWidgetList[i].gameObject.SetActive(false);
			}
		}
    }

    private void Update() {
        if (_async == null) {
            return;
        }

        // While activation is held back, Unity reports progress no higher than 0.9, so that value
        // counts as done. For example, 0.45 gives 45.
        if (_async.progress < 0.9f) {
			toProcess = (uint)(_async.progress * 100);
        } else {
            toProcess = 100;
        }

        // The press is latched, so a tap made before the load or the bar finishes still counts
        // later.
        if (Input.GetMouseButton(0)) {
            _playerIsInput = true;
        }

        // The bar's last eased step can stop just short of 1, so it counts as full within 0.01,
        // as in SetProgress.
        if (toProcess == 100 && _playerIsInput && Mathf.Abs(_progressSlider.value - 1) < 0.01f) {
            _async.allowSceneActivation = true;

        }

    }

    private uint toProcess;
    private float value;

    public void SetProgress(float _Value) {
        _progressSlider.value = _Value;

        if (Mathf.Abs(_Value - 1) < 0.01f) {
            _messageLabel.enabled = true;
            _progressSlider.gameObject.SetActive(false);
        }
    }

    IEnumerator RealLoadingScenes() {
        _async = Application.LoadLevelAsync(DynLoadingScenesSingleton.Instance.NextScenes);
        // The coroutine stays suspended on the operation until Update allows activation.
        _async.allowSceneActivation = false;
        yield return _async;
    }

}
