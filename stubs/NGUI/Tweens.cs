// Stand-ins for NGUI's TweenPosition, TweenScale and TweenAlpha: what a UITweener's factor is applied to.
using UnityEngine;

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = from + (to - from) * factor;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor)
    {
        transform.localScale = from + (to - from) * factor;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor)
    {
        // Only a UIWidget takes the alpha here; NGUI's TweenAlpha can also fade a UIPanel.
        UIWidget widget = gameObject.GetComponentQuiet(typeof(UIWidget)) as UIWidget;
        if (widget != null)
        {
            widget.alpha = from + (to - from) * factor;
        }
    }
}
