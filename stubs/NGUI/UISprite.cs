// Stand-in for NGUI's UISprite: a widget naming its sprite and its fill amount.
using UnityEngine;

public class UISprite : UIWidget
{
    public string spriteName = "";

    private float _fillAmount = 1f;

    public float fillAmount
    {
        get { return _fillAmount; }
        set { _fillAmount = Mathf.Clamp01(value); }
    }

    internal override string HostScreenText()
    {
        return "sprite " + Host.PathOf(gameObject) + ": " + spriteName;
    }
}
