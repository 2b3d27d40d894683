// Stand-in for NGUI's UIWidget: the state of a drawn UI element (colour, alpha, depth, size, anchor).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
    public int width = 100;
    public int height = 100;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    /// <summary>Stretches the widget over the target with those offsets; layout is not rebuilt, so nothing changes.</summary>
    public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
    {
    }

    /// <summary>Sizes the widget to its art; there is no art here, so the size stays.</summary>
    public virtual void MakePixelPerfect()
    {
    }
}
