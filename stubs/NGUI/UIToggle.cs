// Stand-in for NGUI's UIToggle: an on/off value that a click flips; switching one on turns off the others of its group.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    public int group;

    private bool _value;

    public bool value
    {
        get { return _value; }
        set
        {
            _value = value;
            if (value && group != 0)
            {
                foreach (UIToggle other in FindObjectsOfType<UIToggle>())
                {
                    if (other != this && other.group == group)
                    {
                        other._value = false;
                    }
                }
            }
        }
    }

    private void OnClick()
    {
        if (enabled && !(_value && group != 0))
        {
            value = !_value;
        }
    }
}
