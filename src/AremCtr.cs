/*
 * Collects the WayPointManager components on this object and its active children, and hands them
 * out by one-based index. The array is filled in Awake, or lazily on first access if a caller
 * arrives before Awake has run.
 */
using UnityEngine;

/// <summary>
/// 挂载在AREA下的脚本
/// </summary>
public class AremCtr : MonoBehaviour
{
    //不同的Area对于不同的玩法
    public eMatchPlayMode PlayMode;

    private WayPointManager[] _viewArray; //有多少个不同的场景

    public WayPointManager[] ViewArray
    {
        get
        {
            if (_viewArray == null)
            {
                Init();
            }

            return _viewArray;
        }
    }

    private void Awake()
    {
        Init();
    }

    private void Init()
    {
        _viewArray = GetComponentsInChildren<WayPointManager>();
    }

    public WayPointManager GetViewByIndex(int _Index)
    {
        if (_viewArray == null)
        {
            Init();
        }
        // Index is one-based: 1 returns the first view, and 0 or any value above Length throws.
        return _viewArray[_Index - 1];
    }

    public int GetCurrentAremViewNum()
    {
        if (_viewArray == null)
        {
            Init();
        }
        return _viewArray.Length;
    } 
}
