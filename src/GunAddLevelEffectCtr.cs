/*
 * Shows a short particle effect for a gun resource name. Each of eleven serialized transforms
 * holds the effect for one name and is matched in ShowEffect. Start hides all of them. ShowEffect
 * turns the chosen one on and runs a 2-second iTween value tween on it, whose completion calls
 * ItweenFinshed on this object to hide it again. The static Instance is set in Awake, so each
 * component that wakes replaces the previous reference.
 */
using UnityEngine;
using System.Collections.Generic;

public class GunAddLevelEffectCtr : MonoBehaviour {

    public static GunAddLevelEffectCtr Instance;

    [SerializeField]
    private Transform _traJMC_A_01;


    [SerializeField]
    private Transform _traJMC_A_02;


    [SerializeField]
    private Transform _traJMC_A_03;


    [SerializeField]
    private Transform _traJMC_A_04;

    [SerializeField]
    private Transform _traJMC_A_05;


    [SerializeField]
    private Transform _traJMC_A_06;

    [SerializeField]
    private Transform _traJMC_A_07;

    [SerializeField]
    private Transform _traJMC_A_08;


    [SerializeField]
    private Transform _traJMC_A_09;

    [SerializeField]
    private Transform _traJMC_A_10;


    [SerializeField]
    private Transform _traJMC_A_11;



    /// <summary>
    /// Duration in seconds of each effect's tween, used as its display time.
    /// </summary>
    private float _time = 2;

    private static Dictionary<string, int> dw;

    private void Awake() {
        Instance = this;
    }

	// Use this for initialization
	void Start () {
        Init();
	}

    private void Init() {
        // Hides every effect at start through the same method the tween completion uses.
        ItweenFinshed(_traJMC_A_01);
        ItweenFinshed(_traJMC_A_02);
        ItweenFinshed(_traJMC_A_03);
        ItweenFinshed(_traJMC_A_04);
        ItweenFinshed(_traJMC_A_05);
        ItweenFinshed(_traJMC_A_06);
        ItweenFinshed(_traJMC_A_07);
        ItweenFinshed(_traJMC_A_08);
        ItweenFinshed(_traJMC_A_09);
        ItweenFinshed(_traJMC_A_10);
        ItweenFinshed(_traJMC_A_11);        
    }

    /// <summary>
    /// Only the eleven names listed below are accepted; any other name leaves _tra null, and
    /// ShowTheParticle needs a non-null transform.
    /// </summary>
    public void ShowEffect(string _GunRes) {
        Transform _tra = null;
        switch (_GunRes) {
            case "JMC_A_01":
                _tra = _traJMC_A_01;
                break;
            case "JMC_A_02":
                _tra = _traJMC_A_02;
                break;
            case "JMC_A_03":
                _tra = _traJMC_A_03;
                break;
            case "JMC_A_04":
                _tra = _traJMC_A_04;
                break;
            case "JMC_A_05":
                _tra = _traJMC_A_05;
                break;
            case "JMC_A_06":
                _tra = _traJMC_A_06;
                break;
            case "JMC_A_07":
                _tra = _traJMC_A_07;
                break;
            case "JMC_A_08":
                _tra = _traJMC_A_08;
                break;
            case "JMC_A_09":
                _tra = _traJMC_A_09;
                break;
            case "JMC_A_10":
                _tra = _traJMC_A_10;
                break;
            case "JMC_A_11":
                _tra = _traJMC_A_11;
                break;
        }
        ShowTheParticle(_tra, _time);
    }

    private void ShowTheParticle(Transform _Tra , float _Timer) {
        if (!_Tra.gameObject.activeSelf) {
            _Tra.gameObject.SetActive(true);
        }


        // Removing a running iTween first means that showing the same effect again before it ends
        // restarts the 2-second window. The old tween's completion then cannot hide the new
        // showing early.
        iTween _Tween = _Tra.GetComponent<iTween>();
        if (_Tween != null) {
            Destroy(_Tween);
        }

        // The tween only measures time: Lerp receives the values from 0 to 100 and does nothing
        // with them. oncompleteparams passes the same transform to ItweenFinshed when time runs
        // out.
        iTween.ValueTo(_Tra.gameObject, iTween.Hash("from", 0, "to", 100, "onupdate", "Lerp", "time", _Timer, "oncomplete", "ItweenFinshed", "oncompletetarget", gameObject, "oncompleteparams", _Tra));
    }

    private void Lerp(int _Value) {

    }

    /// <summary>
    /// iTween calls this by name on this object when a tween completes, with the effect transform
    /// as its argument.
    /// </summary>
    public void ItweenFinshed(Transform _Tra) {
        _Tra.gameObject.SetActive(false);
    }
}
