/*
 * Drives the game camera in two modes. In car mode the camera first flies along a two-point path
 * for three seconds. RealStartGame then hands control to FixedUpdate, which trails the car from
 * behind on each physics step and eases the field of view through iTween callbacks. In gun mode
 * the camera snaps to the spawn controller's camera point and turns toward screen positions when
 * asked. CarInit or GunInit must run first, because they set the mode flag, the field of view and
 * the icon references.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraController : MonoBehaviour {
	public static CameraController Instance;
	/// <summary>
	/// Finds the Player-tagged object on first use and caches it, but only once GameManager has a
	/// car mode controller; until then it returns null. A destroyed target compares equal to null
	/// in Unity, so the search runs again.
	/// </summary>
	public Transform Target {
		get {
			if (_target == null && GameManager.Instance.CarModeCtrl != null) {
				_target = GameObject.FindGameObjectWithTag("Player").transform;
			}
			return _target;
		}
	}
	private Transform _target;
	[HideInInspector]
	public bool IsChangeCameraPos;
	/// <summary>
	/// Near view removes the CarModel and Skidmask layers from the culling mask, so they are not
	/// drawn, and far view adds them back. Every set changes the mask, even when the value is
	/// unchanged.
	/// </summary>
	public bool IsNearView {
		get {
			return _isNearView;
		}
		set {
			_isNearView = value;
			if (_isNearView) {
				DorraNexToolSingleton.Instance.RemoveCameraCullingMask("CarModel", null);
				DorraNexToolSingleton.Instance.RemoveCameraCullingMask("Skidmask", null);
			}else {
				DorraNexToolSingleton.Instance.AddCameraCullingMask("CarModel", null);
				DorraNexToolSingleton.Instance.AddCameraCullingMask("Skidmask", null);
			}
		}
	}
	//强制开关显式车模型
	
	private bool _isNearView;
	private float nearHigh;
	private float nearDistance;
	private float farHight;
	private float farDistance;
	private float FullHigh;
	private float FullDistance;
	
	private CarController _carCtr;
	private float _yVelocity;
	
	public bool IsFollowCar;
	//特写视角和摄像机动态效果值
	
	private float _moveTime = 3f;
	
	private Transform Point1;
	private Transform Point2;
	private int _normalFieldOfView = 60;
	private int _hightFiedOfView = 90;
	//枪视角镜头上下左右的旋转速度
	private float _xRotateSpeedGunMode = 1f;
	private float _yRotateSpeedGunMode = 1f;
	//镜头枪态下面向上仰角的限制
	private float _yLenth = 15f;
	private float _xLenth = 50f;
	
	private Vector2 test = Vector2.zero;

	private GameObject _normalIcon;
	private GameObject _farIcon;
	
	private AudioSource _source;
	/// <summary>
	/// Records which way the last field of view tween ran. The look methods run every physics step,
	/// so this flag lets them start a tween only when the direction changes.
	/// </summary>
	private bool _isLetFar;
	
	private Camera _camera;
	private bool _isCar = true;
	private float _smoothSpeed = 1f;
	private float _moveSpeed = 1f;
	private float _timer = 1f;

	private Transform _parent;
	private Dictionary<string,Transform> _dicGunPoint = new Dictionary<string, Transform>();

	private Vector3 _oldEulerAngles = Vector3.zero;
	private Vector3 _oldPosition = Vector3.zero;

	private void Awake() {
		Instance = this;
		_camera = GetComponent<Camera>();
	}

	private void Start() {
		UpdateCameraRotatePower();
	}



	/// <summary>
	/// While the time scale is below 0.01, each frame destroys one iTween component on the camera,
	/// if there is one, which ends its tween.
	/// </summary>
	private void Update() {
		if (Time.timeScale < 0.01f) {
			iTween tmpTween = GetComponent<iTween>();
			if (tmpTween != null) {
				Destroy(tmpTween);
			}
		}
	}
	/// <summary>
	/// Follows only in car mode, after the intro path is done. The position always uses the far
	/// height and distance (5 and 7 after CarModeInit). In near view the field of view is set back
	/// to 60 on every step.
	/// </summary>
	private void FixedUpdate() {
		if (_isCar && IsFollowCar) {
			SetGameCameraPos(farHight,farDistance);
			if (!IsNearView) {
				if (IsChangeCameraPos) {
					LetCameraLookFar();
				}else {
					LetCameraLookNormal();
				}
			}else {
				_camera.fieldOfView = _normalFieldOfView;
			}
		}
	}
	
	public void CarInit() {
		if (GunShootIconCtr.Instance != null) {
			GunShootIconCtr.Instance.HideIcon();
		}
		_camera.fieldOfView = _normalFieldOfView;

		InitIcon();
		CarModeInit();

	}
	public void GunInit() {

		_camera.fieldOfView = _normalFieldOfView;

		InitIcon();
		GunModeInit();
	}
	
	private void InitIcon() {
		_normalIcon = transform.FindChild("Normal/Icon").gameObject;
		_farIcon = transform.FindChild("Far/Icon").gameObject;
	}
	
	#region  Car Mode Relation Method
	/// <summary>
	/// The camera is snapped to Mp_One before the path starts, so the move begins there. Both
	/// tweens last _moveTime (3 s) and ignore the time scale. Only the position tween calls
	/// RealStartGame when it ends.
	/// </summary>
	private void CarModeInit() {
		_isCar = true;
		AudioClip tmpClip = SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/ChangeMode/ChangeMode"];
		_source = NGUITools.PlaySound(tmpClip);
		IsNearView = SetUpGameSingleton.Instance.IsNearView;
		nearHigh = 3f;
		nearDistance = 5f;
		
		farHight = 5f;
		farDistance = 7f;
		
		FullHigh = 10f;
		FullDistance = 11f;
		
		Point1 = GameManager.Instance.CarModeCtrl.CarCurrentData.Mp_One;
		Point2 = GameManager.Instance.CarModeCtrl.CarCurrentData.Mp_Two;
		
		transform.position = Point1.position;
		transform.eulerAngles = Point1.eulerAngles;
		
		Vector3[] tmpVect3 = new Vector3[]{Point1.position,Point2.position};
		iTween.MoveTo(gameObject,iTween.Hash("type","position","easetype",iTween.EaseType.easeOutSine,"path",tmpVect3,"time",_moveTime,"ignoretimescale",true,"oncomplete","RealStartGame", "oncompletetarget", gameObject));
		
		iTween.RotateTo(gameObject,iTween.Hash("rotation",Point2.eulerAngles,"easetype",iTween.EaseType.easeOutSine,"ignoretimescale",true,"time",_moveTime));
	}
	
	/// <summary>
	/// iTween calls this when the intro path ends. It turns on the following that FixedUpdate
	/// checks and stops the mode-change sound before the car controller starts.
	/// </summary>
	public void RealStartGame() {
		IsChangeCameraPos = false;
		IsFollowCar = true;
		if (_source != null) {
			_source.Stop();
		}
		GameManager.Instance.CarModeCtrl.RealStartGame();
	}
	
	/// <summary>
	/// Keeps the camera _Distance behind the target, horizontally, along a smoothed yaw and at a
	/// smoothed height. Example: target yaw 90, camera yaw 0, deltaTime 0.02 inside FixedUpdate and
	/// speed 1 give a yaw of 1.8. With target y 0, height 5 and camera y 10, the new height is 10 +
	/// (5 - 10) * 0.02 = 9.9. The camera looks 2.5 above the target.
	/// </summary>
	public void SetGameCameraPos(float _Height,float _Distance) {
		if (!Target) {
			return;
		}
		float tmpTargetAngle = Target.eulerAngles.y;
		float tmpTargetHeight = Target.position.y + _Height;
		float tmpCurrentAngle = transform.eulerAngles.y;
		float tmpCurrentHeight = transform.position.y;
		
		tmpCurrentAngle = Mathf.LerpAngle(tmpCurrentAngle,tmpTargetAngle,_smoothSpeed * Time.deltaTime);
		tmpCurrentHeight = Mathf.Lerp(tmpCurrentHeight,tmpTargetHeight,_moveSpeed * Time.deltaTime);
		
		Quaternion tmpCurrentRotation = Quaternion.Euler(0f,tmpCurrentAngle,0f);
		
		transform.position = Target.position;
		transform.position -= tmpCurrentRotation * Vector3.forward * _Distance;
		
		transform.position = new Vector3(transform.position.x,tmpCurrentHeight,transform.position.z);
		transform.LookAt(Target.position + Vector3.up * _Height * 0.5f);
	}
	
	public void ChangeViewNearOrFar() {
		IsNearView = SetUpGameSingleton.Instance.IsNearView;
	}

	/// <summary>
	/// Eases from 60 to 90 degrees over one second. iTween calls CameraFieldOfViewChange by name on
	/// each update.
	/// </summary>
	public void LetCameraLookFar() {
		if (!_isLetFar) {
			_isLetFar = true;
			iTween.ValueTo(gameObject,iTween.Hash("from", _normalFieldOfView, "to", _hightFiedOfView, "time", _timer, "easetype", iTween.EaseType.easeOutSine ,"onupdate", "CameraFieldOfViewChange"));
		}
	}

	public void LetCameraLookNormal() {
		if (_isLetFar) {
			_isLetFar = false;
			iTween.ValueTo(gameObject,iTween.Hash("from", _hightFiedOfView, "to", _normalFieldOfView, "time", _timer, "easetype", iTween.EaseType.easeOutSine ,"onupdate", "CameraFieldOfViewChange"));
		}
	}

	public void CameraFieldOfViewChange(float _Value) {
		_camera.fieldOfView = _Value;
	}

	public void ResetCameraFieldofViw() {
		iTween tmpTween = gameObject.GetComponent<iTween>();
		if (tmpTween != null) {
			Destroy(tmpTween);
		}
		_camera.fieldOfView = _normalFieldOfView;
	}

	#endregion

	#region  Gun Model Relation Method
	/// <summary>
	/// Snaps to the camera point, then clears _isCar so FixedUpdate stops following.
	/// </summary>
	private void GunModeInit() {
		GunModeUpdateCtrType();
		_isCar = false;

		UpdateCameraInfo();
	}

	public void UpdateCameraInfo() {
		UpdateCameraPosition();
		_oldEulerAngles = NPCSpawnCtr.Instance.PointDic[ePointType.eCameraPoint].eulerAngles;
		_oldPosition = NPCSpawnCtr.Instance.PointDic[ePointType.eCameraPoint].position;
	}

	/// <summary>
	/// The indexer throws KeyNotFoundException when no camera point is registered. The null check
	/// only covers a stored null or a destroyed transform.
	/// </summary>
	public void UpdateCameraPosition() {
		Transform tmpTrans = NPCSpawnCtr.Instance.PointDic[ePointType.eCameraPoint];
		if (tmpTrans != null) {
			transform.position = tmpTrans.position;
			transform.rotation = tmpTrans.rotation;
		}
	}

	/// <summary>
	/// Unprojects at depth 0.01 and sets the point's height to the camera's own, so LookAt turns
	/// the camera in yaw with no pitch.
	/// </summary>
	public void CameraLookPos(Vector3 _Pos) {
		
		Vector3 v = _camera.ScreenToWorldPoint(new Vector3(_Pos.x,_Pos.y,0.01f));
		v.y = transform.position.y;
		transform.LookAt(v);
	}

	public void RecoverCameraRotation() {
		UpdateCameraPosition();
	}

	public void GunModeUpdateCtrType() {
		RecoverCameraRotation();
	}

	private void UpdateCameraRotatePower() {
		_xRotateSpeedGunMode = SetUpGameSingleton.Instance.TouchHorizontalPower;
		_yRotateSpeedGunMode = SetUpGameSingleton.Instance.TouchVerticalPower;
	}
	
	/// <summary>
	/// Applies a single 360 step: 270 becomes -90 and -200 becomes 160. The result lands in
	/// -180..180 only when the input is within -540..540.
	/// </summary>
	private void LetAngleFrom180To180(ref float _Angle) {
		
		if(_Angle < -180) {
			_Angle = _Angle + 360;
		}
		if (180 < _Angle) {
			_Angle = _Angle -360;
		}
	}
	#endregion

	#region 子弹发射视角位置

	/// <summary>
	/// Maps each child by object name. When names repeat, the first child is kept.
	/// </summary>
	private void InitGunPoint() {
		_parent = transform.FindChild("GunChangeBulletPoint");
		int tmpCount = _parent.childCount;
		Transform tmpTrans = null;
		for (int i = 0 ; i < tmpCount ; i++) {
			tmpTrans = _parent.GetChild(i);
			if (!_dicGunPoint.ContainsKey(tmpTrans.gameObject.name)) {
				_dicGunPoint.Add(tmpTrans.gameObject.name,tmpTrans);
			}
		}

	}

	/// <summary>
	/// An unknown name rescans the children on every call. If the name is still missing, the catch
	/// falls back to the second child (index 1), which throws when there are fewer than two.
	/// </summary>
	public Transform GetPointByGunResName(string _GunResName) {

		if (!_dicGunPoint.ContainsKey(_GunResName)) {
			InitGunPoint();
		}
		Transform tmpTrans = null;

		try {
			tmpTrans = _dicGunPoint[_GunResName];
		}catch {
			tmpTrans = _parent.GetChild(1);
		}
		return tmpTrans;
	}

	#endregion
}
