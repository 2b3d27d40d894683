/*
 * Drives the crosshair icons while the player presses. Press starts tracking; in arrow mode it
 * also points the camera at the mouse and shows the Far icon. Each frame, Update maps the mouse
 * position into a local offset. In normal mode, after the press has lasted past 0.7 seconds,
 * Update shows the Normal icon and raises it by a fixed lift. Release hides the icons and, unless
 * it only hides them, clears state and restores the camera. GetUpMoveDistance gives the same lift
 * in screen units, and ShowRealShootPos places a pooled marker.
 */
using UnityEngine;

public class GunShootIconCtr : MonoBehaviour {

    public static GunShootIconCtr Instance;


    private Transform _normalIcon;      //准星图标
    private Transform _farIcon;         //箭头向上提示图标

    private bool _isPress;
    private bool _isArrow;              //是否有箭头图标
    private float _timer;               //计时器
    private bool _isUp;
    private bool _isShow;
    private bool _isOnlyHideIcon = false;


    private float x;
    private float y;

    /// <summary>
    /// Reused buffer. GetPosition returns a copy of this struct, and its z stays 0 because nothing
    /// assigns it.
    /// </summary>
    private Vector3 _realPos;

    private float _xMaxOffset = 0.205f;      //x轴位置的宽度
    private float _yMaxOffset = 0.116f;      //y轴位置的宽度
    private float _time = 0.7f;
    private float _moveScale = 0.2f;




    private void Awake() {
        Instance = this;
    }

    // Use this for initialization
    void Start () {
        // Children named Normal and Far must exist; otherwise FindChild returns null and SetActive
        // below throws.
        _normalIcon = transform.FindChild("Normal");
        _farIcon = transform.FindChild("Far");
        _normalIcon.gameObject.SetActive(false);
        _farIcon.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
        if (_isPress) {
            _timer += RealTime.deltaTime;
            // The timer restarts at 0 each time it passes 0.7 seconds, so the flags are set again
            // on every cycle while pressed.
            if (_time < _timer) {
                _isUp = true;
                _isShow = true;
                _timer = 0.0f;
            }

            if (_isShow && !_isArrow) {
                _normalIcon.gameObject.SetActive(true);
                // After Release(true), the icon is switched on and off in the same frame, so it
                // stays hidden while tracking goes on.
                if (_isOnlyHideIcon) {
                    _normalIcon.gameObject.SetActive(false);
                }
            }

            if (_isArrow) {
                // Lift example: 0.2 times 0.116 gives 0.0232 local units above the mapped mouse
                // position.
                _farIcon.localPosition = GetPosition(Input.mousePosition) +  Vector3.up * _moveScale * _yMaxOffset;
                if (_isOnlyHideIcon) {
                    _farIcon.gameObject.SetActive(false);
                }
            }
            else if (_isUp) {
                //抬起鼠标移动一定位置
                _normalIcon.localPosition = GetPosition(Input.mousePosition) + Vector3.up * _moveScale * _yMaxOffset;
            }
            else {
                _normalIcon.localPosition = GetPosition(Input.mousePosition);
            }            
        }

    }

    private void OnDestroy() {
        _isPress = false;
        _isUp = false;
        _isShow = false;
        if (_normalIcon != null) {
            _normalIcon.gameObject.SetActive(false);
        }
        if (_farIcon != null) {
            _farIcon.gameObject.SetActive(false);
        }
    }

    public void HideIcon() {
        // Unlike Release, this leaves _isUp and the camera rotation as they are.
        _isPress = false;
        _isShow = false;
        if (_normalIcon != null) {
            _normalIcon.gameObject.SetActive(false);
        }
        if (_farIcon != null) {
            _farIcon.gameObject.SetActive(false);
        }
    }

    //获得镜头的最高|| 最低点
    public float GetUpMoveDistance() {
        float _yOffset = 0.0f;
        if (_isUp || _isArrow) {
            // Screen-space counterpart of the 0.2 lift: with a Height of 720 this returns 144.
            _yOffset = UIAdaptiveCtr.Instance.Height * _moveScale;
        }
        else {
            _yOffset = 0.0f;
        }
        return _yOffset;
    }

    public void ShowRealShootPos(Vector3 _Pos) {
        // Arrow mode places no marker.
        if (_isArrow) {
            return;
        }

        GameObject _realShootPos = PoolCtr.Instance.GetShootRealPosInit();
        _realShootPos.transform.parent = this.transform;
        // GetPosition sets only x and y, so the marker's z comes from the 0.1 forward offset.
        _realShootPos.transform.localPosition = GetPosition(_Pos) + Vector3.forward * 0.1f;
        _realShootPos.transform.localEulerAngles = Vector3.zero;
    } 

    /// <summary>
    /// Resets _isOnlyHideIcon so a new press shows icons again. _timer is not reset, so time left
    /// over from an earlier press counts toward the 0.7 seconds.
    /// </summary>
    public void Press(bool _IsArrow) {
        _isArrow = _IsArrow;
        _isPress = true;
        _isOnlyHideIcon = false;
        if (_isArrow) {
            //do camera move action

            CameraController.Instance.CameraLookPos(Input.mousePosition);


            _farIcon.gameObject.SetActive(_isArrow);
        }
    }


    public void Release(bool _OnlyHideIcon = false) {
        // With true, the press stays active: Update keeps tracking but hides the icons every
        // frame, and the camera is left unchanged.
        _isOnlyHideIcon = _OnlyHideIcon;
        if (!_isOnlyHideIcon) {
            _isPress = false;
            _isUp = false;
            _isShow = false;
            CameraController.Instance.RecoverCameraRotation();
        }

        if (_normalIcon != null) {
            _normalIcon.gameObject.SetActive(false);
        }
        if (_farIcon != null) {
            _farIcon.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// 根据当前鼠标的位置，来得到准星的位置
    /// </summary>
    /// <param name="_MousePosition">_Mouse position.</param>
    private Vector3 GetPosition(Vector3 _MousePosition) {
        x = _MousePosition.x / UIAdaptiveCtr.Instance.Width;
        y = _MousePosition.y / UIAdaptiveCtr.Instance.Height;

        // Maps the mouse position to a range centred on 0. For example, x at three quarters of
        // Width gives (0.75 - 0.5) * 0.205 = 0.05125, and the edges give -0.1025 and 0.1025.
        _realPos.x = (x - 0.5f) * _xMaxOffset;
        _realPos.y = (y - 0.5f) * _yMaxOffset;

        return _realPos;
    }
}
