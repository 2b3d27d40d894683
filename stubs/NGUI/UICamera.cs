// Stand-in for NGUI's UICamera: the UI's camera, and the UI raycast, which hits the UI object the host points at.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static RaycastHit lastHit;

    /// <summary>The camera of the first UICamera in the scene, else the UI root's "Camera" object.</summary>
    public static Camera mainCamera
    {
        get
        {
            UICamera ui = FindObjectOfType<UICamera>();
            GameObject go = ui != null ? ui.gameObject : GameObject.Find("UI Root/Camera");
            return go != null ? go.GetComponent<Camera>() : null;
        }
    }

    /// <summary>True when the pointer is over a UI object with a collider; lastHit then describes it.</summary>
    public static bool Raycast(Vector3 inPos)
    {
        GameObject go = Host.PointerOverUI ? Host.Pointed : null;
        Collider col = go != null && go.activeInHierarchy ? go.GetComponent<Collider>() : null;
        if (col == null)
        {
            return false;
        }
        lastHit = default;
        lastHit.collider = col;
        lastHit.point = go.transform.position;
        return true;
    }
}
