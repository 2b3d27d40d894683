// Stand-in for NGUI's UIEventListener: hands an object's clicks and presses to delegates.
using UnityEngine;

/// <summary>
/// Only click and press; NGUI's listener also forwards hover and drag.
/// </summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }

    private void OnClick()
    {
        onClick?.Invoke(gameObject);
    }

    private void OnPress(bool isPressed)
    {
        onPress?.Invoke(gameObject, isPressed);
    }
}
