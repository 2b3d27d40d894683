// Stand-in for NGUI's UIGrid: lays its active children out in a row, one cell apart, in child order.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;

    public void AddChild(Transform trans)
    {
        if (trans == null)
        {
            return;
        }
        trans.parent = transform;
        Reposition();
    }

    public void Reposition()
    {
        int index = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.gameObject.activeSelf)
            {
                child.localPosition = new Vector3(cellWidth * index++, 0f, child.localPosition.z);
            }
        }
    }
}
