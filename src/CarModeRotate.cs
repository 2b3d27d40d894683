/*
 * Lets the player orbit the camera around this object, the displayed car, by dragging with the
 * mouse on desktop or by touch on Android. Start turns the object to 180 degrees, takes the main
 * camera from BeforeInGameController and restores its saved pose. Update does nothing while no
 * CarParkWidget exists, while a weapon is being viewed, or while a purchase or recharge panel is
 * open. On each drag frame, reviseView first applies the rotation stored on the previous frame,
 * and then new amounts are read from the axis input.
 */
using UnityEngine;
/// <summary>
/// 1.开始屏幕是按下的位置
/// 2.在整个屏幕的1/9~8/9部分按下有效
/// 3.相机的旋转 + - 角度 7~45
/// 4.相机围绕汽车 y 轴旋转
/// </summary>
public class CarModeRotate : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened instance wins.
    /// </summary>
    public static CarModeRotate Instance;//拥有的对象必须是相机和物体才是对象

    private Transform _carCamera;//车模式的相机
    private float rotationX;
    private float rotationY;

    //滑动屏幕的范围
    private float posYMin;
    private float posYMax;

    bool _isAndroid = false;
    private float clickPosY;//按下屏幕的Y坐标
    private float minAngle = 7;//相机的最小角度
    private float maxAngle = 45;//相机的最大角度

    /// <summary>
    /// Drag multipliers: horizontal axis input times 3 orbits the camera around the vertical axis,
    /// and vertical input times 5 tilts it.
    /// </summary>
    private float scaleRotationX = 3;
    private float scaleRotationY = 5;
    TouchPhase[] touchArray = new TouchPhase[2];
    float oldDis = -1;//双指移动timeScale

    //判断是否是看车辆状态
    public bool IsLookCar = true;

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        IsLookCar = true;
        transform.rotation = Quaternion.Euler(0, 180, 0);//汽车屏幕 旋转

        _carCamera = BeforeInGameController.Instance.MainCamera.transform;
        InitCameraPosAndRoatition();

        // Drags count only in the middle band of the screen; on a screen 1080 pixels high that
        // band runs from 120 to 960.
        posYMin = Screen.height * 1 / 9f;
        posYMax = Screen.height * 8 / 9f;

        if (Application.platform == RuntimePlatform.Android)
        {
            _isAndroid = true;
        }
        else
        {
            _isAndroid = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (CarParkWidget.Instance == null || !IsLookCar || SureBuyPanel.Instance != null || IsInRechargePanel.Instance != null)
        {
            return;
        }

        if (!_isAndroid)
        {
            WindrowOperation();
        }
        else
        {
            AndroidOperation();
        }
    }

    public void InitCameraPosAndRoatition()
    {
        if (_carCamera == null)
        {
            return;
        }
        _carCamera.rotation = BeforeInGameController.Instance.OldMainCameraRotation;
        _carCamera.position = BeforeInGameController.Instance.OldMainCameraPos;
    }

    public void StartLookWeapon()
    {
        IsLookCar = false;
    }

    public void EndLookWeapon()
    {
        IsLookCar = true;
        // Leaving weapon view snaps the camera back to its saved pose.
        InitCameraPosAndRoatition();
    }

    private void AndroidOperation()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                // reviseView runs before the new amounts are read, so each frame applies the
                // previous frame's input.
                clickPosY = Input.mousePosition.y;
                reviseView();
                if (clickPosY >= posYMin && clickPosY <= posYMax)
                {
                    rotationX = -Input.GetAxis("Mouse X") * scaleRotationX;
                    rotationY = Input.GetAxis("Mouse Y") * scaleRotationY;
                }
                else
                {
                    // Outside the band the stored rotation is spent, so the view stops.
                    rotationX = 0;
                    rotationY = 0;
                }
            }
        }
    }

    /// <summary>
    /// 鼠标操作
    /// </summary>
    private void WindrowOperation()
    {
        if (Input.GetMouseButton(0))
        {
            clickPosY = Input.mousePosition.y;
            reviseView();
            if (clickPosY >= posYMin && clickPosY <= posYMax)
            {
                rotationX = -Input.GetAxis("Mouse X") * scaleRotationX;
                rotationY = Input.GetAxis("Mouse Y") * scaleRotationY;
            }
            else
            {
                rotationX = 0;
                rotationY = 0;
            }
        }
    }

    /// <summary>
    /// 用于校正视角
    /// </summary>
    void reviseView()
    {
        // Yaw is applied on every call, around the world vertical axis through this object.
        _carCamera.transform.RotateAround(transform.position, Vector3.up, -rotationX);

        // Tilt is applied only for a strong vertical drag (above 2) or when the horizontal drag is
        // almost zero.
        if (Mathf.Abs(rotationY) > 2 || Mathf.Abs(rotationX) < 0.1f)
        {
            float turnAngle = rotationY / 2;
            // The current elevation in degrees: the asin of the camera's height divided by its
            // distance from this object.
            float curAngle = Mathf.Asin(_carCamera.transform.position.y / Vector3.Distance(_carCamera.transform.position, transform.position)) * 180 / Mathf.PI;
            // The tilt is clamped so that curAngle - turnAngle stays between 7 and 45 degrees; for
            // example, curAngle 10 and rotationY 8 give turnAngle 4 and a target of 6, so
            // turnAngle becomes 3 and the target 7.
            if (curAngle - turnAngle < minAngle)
            {
                turnAngle = curAngle - minAngle;
            }
            else if (curAngle - turnAngle > maxAngle)
            {
                turnAngle = curAngle - maxAngle;
            }
            // The tilt pivots about the camera's right axis, through a point 1.5 units above this
            // object.
            _carCamera.transform.RotateAround(transform.position + new Vector3(0, 1.5f, 0), _carCamera.transform.right, -turnAngle);
        }
    }

}
