// Stand-in for NGUI's UIButton: runs onClick on a click while enabled, and swaps its sprite and colour by state.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;
    public Color hover = Color.white;
    public Color pressed = Color.white;
    public Color disabledColor = Color.gray;

    private string _normalSprite;
    private Color _defaultColor = Color.white;
    private bool _isPressed;
    private string _spriteBeforePress;

    /// <summary>The sprite shown while not pressed; setting it shows it at once.</summary>
    public string normalSprite
    {
        get { return _normalSprite; }
        set
        {
            _normalSprite = value;
            if (!_isPressed)
            {
                SetSprite(value);
            }
        }
    }

    public Color defaultColor
    {
        get { return _defaultColor; }
        set
        {
            _defaultColor = value;
            UIWidget widget = gameObject.GetComponentQuiet(typeof(UIWidget)) as UIWidget;
            if (widget != null && !_isPressed)
            {
                widget.color = value;
            }
        }
    }

    private void OnPress(bool isPressed)
    {
        if (!enabled || _isPressed == isPressed)
        {
            return;
        }
        _isPressed = isPressed;
        UISprite sprite = gameObject.GetComponentQuiet(typeof(UISprite)) as UISprite;
        if (isPressed)
        {
            _spriteBeforePress = sprite != null ? sprite.spriteName : null;
            SetSprite(pressedSprite);
        }
        else
        {
            SetSprite(string.IsNullOrEmpty(_normalSprite) ? _spriteBeforePress : _normalSprite);
        }
    }

    private void OnClick()
    {
        if (enabled)
        {
            EventDelegate.Execute(onClick);
        }
    }

    /// <summary>Shows that sprite on the button's own UISprite (a blank object gets one, as its prefab would have).</summary>
    private void SetSprite(string name)
    {
        UISprite sprite = string.IsNullOrEmpty(name) ? null : GetComponent<UISprite>();
        if (sprite != null)
        {
            sprite.spriteName = name;
        }
    }

    internal override string HostScreenText()
    {
        return "button " + Host.PathOf(gameObject);
    }
}
