// Stand-in for NGUI's UITweener: moves a factor between 0 and 1 over its duration each frame and applies it.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public Style style = Style.Once;
    public float duration = 1f;
    public float delay;
    public bool ignoreTimeScale = true;
    /// <summary>
    /// onFinished is the only finish notice here; NGUI's UITweener also calls an eventReceiver's
    /// callWhenFinished method.
    /// </summary>
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private float _factor;
    private float _direction = 1f;
    private float _waited;

    public float tweenFactor
    {
        get { return _factor; }
        set { _factor = Mathf.Clamp01(value); }
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    public void Play(bool forward)
    {
        _direction = forward ? 1f : -1f;
        enabled = true;
    }

    /// <summary>Puts the tween back at the start of the way it plays, delay included.</summary>
    public void ResetToBeginning()
    {
        _waited = 0f;
        _factor = _direction < 0f ? 1f : 0f;
        OnUpdate(_factor);
    }

    private void Update()
    {
        float delta = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
        if (_waited < delay)
        {
            _waited += delta;
            if (_waited < delay)
            {
                return;
            }
            delta = _waited - delay;
        }
        _factor += (duration > 0f ? delta / duration : 1f) * _direction;
        if (style == Style.Loop && _factor > 1f)
        {
            _factor -= Mathf.Floor(_factor);
        }
        else if (style == Style.PingPong && (_factor > 1f || _factor < 0f))
        {
            _factor = _factor > 1f ? 2f - _factor : -_factor;
            _direction = -_direction;
        }
        bool finished = style == Style.Once && (_factor >= 1f || _factor <= 0f);
        _factor = Mathf.Clamp01(_factor);
        // The factor is applied raw here; NGUI's UITweener first reshapes it by its easing method
        // and animationCurve.
        OnUpdate(_factor);
        if (finished)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    /// <summary>Applies the value at the given factor (0 = from, 1 = to).</summary>
    protected abstract void OnUpdate(float factor);
}
