using UnityEngine;

/// <summary>
/// An HP bar of the HUDs (e.g. "TopWidget/HpSilderWidget"): the slider on its object eases to
/// current / max, and its label, if it has one, shows the numbers at once.
/// </summary>
public class CustomHp : MonoBehaviour
{
    /// <summary>
    /// Share of the remaining distance the bar covers per second.
    /// </summary>
    private const float LerpSpeed = 5f;

    private UISlider _slider;
    private UILabel _label;
    private float _targetValue = 1f;

    private void Awake()
    {
        _slider = GetComponent<UISlider>();
        _label = GetComponentInChildren<UILabel>();
    }

    private void Update()
    {
        // Real time, so the bar still reaches its value while the game is paused by a death.
        _slider.value = Mathf.Lerp(_slider.value, _targetValue, LerpSpeed * RealTime.deltaTime);
    }

    public void UpdateValueLerp(float _Current, float _Max)
    {
        _targetValue = _Max > 0f ? Mathf.Clamp01(_Current / _Max) : 0f;
        if (_label != null)
        {
            _label.text = (int)_Current + "/" + (int)_Max;
        }
    }
}
