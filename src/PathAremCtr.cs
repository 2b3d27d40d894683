/*
 * Hands out camera Bezier path animators taken from this object's children and prepares them to
 * drive the game camera. The child array loads lazily on first use and is then cached, so
 * hierarchy order decides which child has which index. GetPath maps a pair of 1-based view numbers
 * to one of the first four children. GetStartGunModePath takes the last child, and
 * GetLiveModeEndPath finds a tagged object anywhere in the scene.
 */
using UnityEngine;

public class PathAremCtr : MonoBehaviour {

    public eMatchPlayMode PlayMode;
    private CameraPathBezierAnimator[] _animatorArray;
    public CameraPathBezierAnimator[] AnimatorArray
    {
        get
        {
            if(_animatorArray == null)
            {
                Init();
            }
            return _animatorArray;
        }
    }

    void Init()
    {
        _animatorArray = gameObject.GetComponentsInChildren<CameraPathBezierAnimator>();
    }

    public CameraPathBezierAnimator GetPath(int _currentView,int _targetView)
    {
        CameraPathBezierAnimator _animator = null;

        // Shifts to 0-based indexing; for example, views 4 and 5 become 3 and 4 and pick the third
        // child. Only the steps 1→2, 2→3, 4→5 and 5→6 have a path.
        _currentView--;
        _targetView--;

        if (_currentView == 0 && _targetView == 1)
        {
            _animator = AnimatorArray[0];
        }
        else if (_currentView == 1 && _targetView == 2)
        {
            _animator = AnimatorArray[1];
        }
        else if (_currentView == 3 && _targetView == 4)
        {
            _animator = AnimatorArray[2];
        }
        else if (_currentView == 4 && _targetView == 5)
        {
            _animator = AnimatorArray[3];
        }
        else
        {
            // Any other pair logs an error and returns null.
            Debug.LogError("没有对应的路径动画");
            return _animator;
        }

        // Keeps a target already set in the scene and otherwise falls back to the game camera.
        if(_animator.animationTarget == null)
        {
            _animator.animationTarget = GameManager.Instance.GameCamera.transform;
        }

        // Forces a single camera run on every call, whatever the path was set to before.
        _animator.isCamera = true;
        _animator.mode = CameraPathBezierAnimator.modes.once;
        return _animator;
    }

    public CameraPathBezierAnimator GetLiveModeEndPath()
    {
        // A missing tag and a missing component both log an error and return null.
        GameObject _endPath = GameObject.FindGameObjectWithTag("EndGunModePath");
        CameraPathBezierAnimator _animator = _endPath != null ? _endPath.GetComponent<CameraPathBezierAnimator>() : null;

        if(_animator == null)
        {
            Debug.LogError("没有设置射击玩法结束路径的标签");
            return _animator;
        }

        if (_animator.animationTarget == null)
        {
            _animator.animationTarget = GameManager.Instance.GameCamera.transform;
        }

        return _animator;
    }

    public CameraPathBezierAnimator GetStartGunModePath()
    {
        CameraPathBezierAnimator _animator = null;

        if(_animatorArray == null)
        {
            Init();
        }
        // Takes the last child as the start path and, unlike GetPath, leaves its camera flag and
        // mode untouched.
        _animator = _animatorArray[_animatorArray.Length - 1];

        if (_animator.animationTarget == null)
        {
            _animator.animationTarget = GameManager.Instance.GameCamera.transform;
        }

        return _animator;
    }
}
