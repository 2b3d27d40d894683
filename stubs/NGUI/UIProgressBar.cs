// Stand-in for NGUI's UIProgressBar family (UISlider, UIScrollBar): a 0..1 value that fires onChange when set.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private float _value = 1f;

    /// <summary>Clamped to 0..1; every assignment runs onChange.</summary>
    public float value
    {
        get { return _value; }
        set
        {
            _value = Mathf.Clamp01(value);
            EventDelegate.Execute(onChange);
        }
    }
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UIProgressBar
{
}
