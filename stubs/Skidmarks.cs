// Stand-in for the Unity car tutorial's Skidmarks: records the latest skid marks' positions in a fixed-size ring; draws nothing.
using UnityEngine;

public class Skidmarks : MonoBehaviour
{
    private const int MaxMarks = 256;

    private readonly Vector3[] _positions = new Vector3[MaxMarks];
    private int _next;

    /// <summary>Stores a mark, overwriting the oldest when full, and returns its index for the next call.</summary>
    public int AddSkidMark(Vector3 pos, Vector3 normal, float intensity, int lastIndex)
    {
        int index = _next;
        _positions[index] = pos;
        _next = (_next + 1) % MaxMarks;
        return index;
    }
}
