// Stand-in for NGUI's UILabel: a widget holding its text and font size.
using UnityEngine;

public class UILabel : UIWidget
{
    public string text = "";
    public int fontSize = 20;

    internal override string HostScreenText()
    {
        return "label " + Host.PathOf(gameObject) + ": " + text;
    }
}
