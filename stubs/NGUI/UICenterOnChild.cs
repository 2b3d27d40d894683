// Stand-in for NGUI's UICenterOnChild: remembers which child of its grid is in the centre and reports it.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public OnCenterCallback onCenter;

    private GameObject _centered;

    /// <summary>The centred child; until one is chosen, the scroll view rests on the first.</summary>
    public GameObject centeredObject
    {
        get
        {
            if (!IsActiveChild(_centered))
            {
                _centered = FirstActiveChild();
            }
            return _centered;
        }
    }

    public void CenterOn(Transform target)
    {
        if (target != null && target.parent == transform)
        {
            _centered = target.gameObject;
            onCenter?.Invoke(_centered);
        }
    }

    /// <summary>Settles on the centred child again (the first one when none is set).</summary>
    public void Recenter()
    {
        GameObject go = centeredObject;
        if (go != null)
        {
            onCenter?.Invoke(go);
        }
    }

    private bool IsActiveChild(GameObject go)
    {
        return go != null && go.activeSelf && go.transform.parent == transform;
    }

    private GameObject FirstActiveChild()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject go = transform.GetChild(i).gameObject;
            if (go.activeSelf)
            {
                return go;
            }
        }
        return null;
    }
}
