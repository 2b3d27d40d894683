// Stand-in for NGUI's UIPanel and UIRoot: the draw-order holder of a UI tree and the root of the UI.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public int depth;
}

public class UIRoot : MonoBehaviour
{
}
