/*
 * Holds one shared instance that stores a cursor-visible flag and applies it via
 * Screen.showCursor; the instance tries to hide the cursor when it is created.
 */
using UnityEngine;

public class CursorSingleton{
    private bool _showCursor;
    private CursorSingleton()
    {
        Init();
    }
    public static readonly CursorSingleton Instance = new CursorSingleton();

    private void Init()
    {
        HideCursorMetod();
    }

    //是否显示鼠标
    public bool ShowCursor
    {
        get
        {
            return _showCursor;
        }
        set
        {
            _showCursor = value;
            if (_showCursor)
            {
                ShowCursorMethod();
            }else
            {
                HideCursorMetod();
            }
        }
    }

    private void ShowCursorMethod()
    {
        Screen.showCursor = true;
    }

    public void HideCursorMetod()
    {
        // Hiding applies only on eWin; on other platforms ShowCursor can read false while
        // Screen.showCursor is left unchanged.
        if (PlatfromCtr.Instance.PlatfromType == ePlatfromType.eWin)
        {
            Screen.showCursor = false;
        }
    }
}
