// Stand-in for NGUI's UIInput: a text value that the host types into, firing onSubmit.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public string value = "";
    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    internal override bool HostType(string text)
    {
        value = text;
        EventDelegate.Execute(onSubmit);
        return true;
    }
}
