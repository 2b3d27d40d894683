/*
 * Drives the player's car and applies the gameplay effects that act on it. At start it builds a
 * Rigidbody and four wheel colliders from the car model's wheel meshes. Each frame Update handles
 * skid marks and smoke, steering from UI input, reading the speed in km/h, the speed cap or the
 * boost phase, wheel visuals, the finish or lap check, and a play-time timer. Props call in from
 * outside: boost and god raise the cap and tighten steering, the machine gun runs bullet
 * coroutines until switched off, and the missile slows game time until the missile calls back. Hit
 * and collect methods update counters and score, and the finish check reads them to decide between
 * PassGame and HeroDie.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Bundles the prop for the machine gun coroutines, which are started by name and so can receive
/// only one argument.
/// </summary>
class Args
{
    public PropEntity PropEntity;
    public GameObject Go;
}

public class CarController : MonoBehaviour
{
    /// <summary>
    /// Filled in by SetWheelCollider during Start. The front pair gets steering and motor torque,
    /// and the rear pair is only sampled for skid marks.
    /// </summary>
    WheelCollider FL;
    WheelCollider FR;
    WheelCollider BL;
    WheelCollider BR;

    /// <summary>
    /// Found by path under the car's resource child. After SetWheelCollider each model sits under a
    /// hidden copy of itself, so the model's parent acts as the steering pivot and the model itself
    /// only spins.
    /// </summary>
    public Transform FLModel;
    public Transform FRModel;
    public Transform BLModel;
    public Transform BRModel;
    /// <summary>
    /// Optional middle wheels have no collider and are only spun visually, when MLModel is found.
    /// </summary>
    public Transform MLModel;
    public Transform MRModel;

    /// <summary>
    /// Speed in km/h, set each frame from the velocity in m/s times 3.6. For example, 30 m/s gives
    /// 108, which is above the drift threshold of 100.
    /// </summary>
    public float CurrentSpeed;

	private bool IsDrift = false;
	private Skidmarks BL_skid;
	private Skidmarks BR_skid;
	/// <summary>
	/// Index of the last skid segment returned by AddSkidMark, passed back so the next segment
	/// joins it; -1 starts a new strip.
	/// </summary>
	private int BL_lastSkid = -1;
	private int BR_lastSkid = -1;

    /// <summary>
    /// 关卡中经历的撞击次数
    /// </summary>
    private int _theLevelHitAllNum = 0;

    public int TheLevelHitAllNum
    {
        get { return _theLevelHitAllNum; }

        set
        {
            _theLevelHitAllNum = value;
            // Each assignment, including the ++ in the hit methods, adds exactly one to the
            // obstacle double-kill counter, whatever value is written.
            DoubleKillSingleton.Instance.AddDoubleNum(eDoubleKillType.eHitObstacle, 1);
        }
    }

    /// <summary>
    /// 撞击障碍物次数
    /// </summary>
    public int HitObstacleNum;

    /// <summary>
    /// 撞击NPC次数
    /// </summary>
    public int HitNPCNum;

    public int HitNPCDeadAddScores;
    //撞移动障碍物的得分
    public int HitObstacleAddScores;

    /// <summary>
    /// 撞击收集的物品的个数
    /// </summary>
    public int CollectGoodsNum;

    //收集物品的总分数
    public int CollectGoodScores;

    //撞击道具的总得分
    public int HitAddSpeedAddScores;

    /// <summary>
    /// 速度道具的使用时间
    /// </summary>
    private float _addSpeedTime = 0f;

    /// <summary>
    /// Remaining boost time in seconds. AddSpeed overwrites it, and AfterHitAddSpeedProp counts it
    /// down only while the speed is within 10 km/h of the boosted cap.
    /// </summary>
    private float _addSpeedTimer = 0f;

    /// <summary>
    /// 无敌状态是否开启
    /// </summary>
    private bool _isGod = false;

    /// <summary>
    /// 是否有加速道具
    /// </summary>
    private bool _isHaveAddSpeedProp = false;

    /// <summary>
    /// 加速后的实际速度
    /// </summary>
    private float _realMaxSpeed = 0f;

    private int _motorValue;

    /// <summary>
    /// Loop condition of both bullet coroutines; clearing it ends each loop at its next check.
    /// </summary>
    private bool _isUseMachineGunProp = false;

    private GameObject centOfMassGo;

    private Vector3 _needSpeed = Vector3.zero;

    /// <summary>
    /// Shots per second per gun, giving a wait of 1/10 = 0.1 s between bullets.
    /// </summary>
    private int _machineGunShootSpeed = 10;

    /// <summary>
    /// Seconds spent while the game status is Gaming, added in NotesCarRunDistance.
    /// </summary>
    private float _noteDistanceTimer = 0f;
    private float _carRunDistance = 0f;

    private CarAnimCtr _carAnimCtr;

    private CarAudioCtr _audioCtr;      //车音效的总控制

    public CarAudioCtr AudioCtr { get { return _audioCtr; } }

    private CarParticleCtr _particleCtr;

	/// <summary>
	/// Filled by CheckNPCAndObstacleIsInPlayerView and then read by ClearNPCandObstacleInPlayerView
	/// in the same coroutine step.
	/// </summary>
	private List<GameObject> _carFrontNPCGoList = new List<GameObject>();
	private List<GameObject> _carFrontObstacleList = new List<GameObject>();

    /// <summary>
    /// 道具射击检测范围
    /// </summary>
    private float _clearDistance = 50f;

    /// <summary>
    /// 道具生效前检测区域内敌对物体的时间
    /// </summary>
    private float _beforeTime = 0.5f;

    public SolveCarQuestion SolveCarQuestion; //处理车卡住脱离的地方

    private float _spangledTimer = 0f;

    /// <summary>
    /// 是否可以检测车是是不是卡住了
    /// </summary>
    private bool _isSpangled = false;

    /// <summary>
    /// 车在关卡中被卡住的检测时间
    /// </summary>
    private float _spangledTime = 3f;

    /// <summary>
    /// Steering angle removed on each boost pickup, with 5 degrees as the floor. For example, 30
    /// becomes 26. AddSpeedPropEffectGone restores the configured angle.
    /// </summary>
    private float _miunsPower = 4f; //每次减去的值

    private float _minControlAngle = 5f;    //最小能转向的角度

    /// <summary>
    /// 当前车的反转角度
    /// </summary>
    private float _currentControlAngle = 0;

    private float _sin = 0;
    private float _cos = 0;

    private float _particleDriftTimer = 0f;//车尾喷烟的时间

    /// <summary>
    /// Seconds of drifting between two smoke bursts.
    /// </summary>
    private float _particleTime = 2f;//每一段烟的时间

    /// <summary>
    /// Latest UI steering input; BendController multiplies it by _currentControlAngle to get the
    /// steer angle.
    /// </summary>
    private float h;

    /// <summary>
    /// 关卡游戏过关标志，司机只能通过两种方式过关，第一种是开到终点，第二种是把NPC和障碍物全部干掉
    /// </summary>
    private bool _isPassGame = true;

    /// <summary>
    /// Delay in WaitTimeToSendMessage between reaching the finish and reporting pass or death.
    /// </summary>
    private float _carMoveTime = 1f;

    private Vector3 nextPoint;

    private float _particleAddSpeedTimer = 0f;//每一段烟的时间

    /// <summary>
    /// True while god boost comes from a used prop rather than a pickup; HitAddSpeedAndGod then
    /// skips the pickup effect.
    /// </summary>
    private bool _isProp = false;

    /// <summary>
    /// Latch that lets the finish or lap logic run once per arrival instead of on every frame the
    /// car is in range.
    /// </summary>
    private bool _isAddCount = false;

    /// <summary>
    /// Missile prefabs, loaded from Resources on first use and then cached.
    /// </summary>
    private GameObject _missile01;
    private GameObject _missile02;

    private CarEntity _carEntity;

    private GameObject _currentPrefab;

    /// <summary>
    /// InitCarComponent must run first: it adds the Rigidbody and creates the wheel colliders that
    /// Drift, BendController and the speed methods use every frame.
    /// </summary>
    void Start()
    {
        InitCarComponent();

        _audioCtr = GetComponent<CarAudioCtr>();

        _particleCtr = GetComponent<CarParticleCtr>();

        _carAnimCtr = GetComponent<CarAnimCtr>();

		// One Skidmarks instance serves both rear wheels; each side keeps its own last index, so
		// their strips stay separate.
		Skidmarks skids = Instantiate(GameManager.Instance.GMRes.SkidMarks) as Skidmarks;
		BL_skid = skids;
		BR_skid = skids;

        _noteDistanceTimer = 0f;

        _carRunDistance = 0f;

        _audioCtr.PlayEffectBgClip();

        SolveCarQuestion = this.GetComponent<SolveCarQuestion>();

        SolveCarQuestion.StartCheckCarIsJammed();

        _currentControlAngle = GameManager.Instance.CurrentCarConfig.ControlAngle;

        StartCoroutine(Setconstraints());
    }

    /// <summary>
    /// Rotation stays free for one second, as ResetInfo also leaves it, and then X and Z rotation
    /// are frozen so the body cannot roll or pitch.
    /// </summary>
    IEnumerator Setconstraints()
    {
        yield return new WaitForSeconds(1);
        rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
    }

    /// <summary>
    /// The order matters. UpdateCurrentSpeed runs before the speed cap so the cap compares the
    /// speed of this frame. Drift reads the front steer angle set by the previous frame's
    /// BendController, and WheelRotate copies the angle just set.
    /// </summary>
    void Update()
    {
        Drift(); //车漂移控制
        
        BendController(); //车转弯控制
        
        UpdateCurrentSpeed();	//更新当前车速度

        if (_isHaveAddSpeedProp)
        {
            AfterHitAddSpeedProp();
        }
        else
        {
            MaxSpeedController(HeroEntity.Instance.CurrentCar.MaxSpeed);	//控制车最大速度
        }

        WheelRotate();

        CheckCarIsGameOver();

        NotesCarRunDistance();
    }

    void OnDestroy()
    {
        StopCoroutine(WaitTimeToSendMessage(false));
        DestroyObject(this.gameObject);
    }

    //碰撞结束后清除速度
    void OnCollisionExit(Collision other)
    {
        // Leaving a wall divides horizontal speed by 1.1, for example 22 m/s to 20 m/s. Every
        // collision exit also zeroes vertical velocity.
        if (other.gameObject.tag == "Wall")
        {
            rigidbody.velocity = new Vector3((rigidbody.velocity.x / 1.1f), 0,
                (rigidbody.velocity.z / 1.1f));
        }
        else
        {
            rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0, rigidbody.velocity.z);
        }
    }

    /// <summary>
    /// Moves the car to the given pose, unfreezes rotation, and freezes X/Z again one second later
    /// through Setconstraints.
    /// </summary>
    public void ResetInfo(Transform _Tra)
    {
        transform.position = _Tra.position;
        transform.rotation = _Tra.rotation;
        rigidbody.constraints = RigidbodyConstraints.None;
        StartCoroutine(Setconstraints());
    }

    private void NotesCarRunDistance()
    {

        // The timer advances only when CarModeCtrl exists and its current status is the Gaming
        // status item.
        if (GameManager.Instance.CarModeCtrl != null)
        {
            GameStatusController _gmStatusController = GameManager.Instance.CarModeCtrl.GmStatusController;
            if (_gmStatusController.CurrentStatus == _gmStatusController.GmStatusItem[(int)eGameStatus.Gaming])
            {
                _noteDistanceTimer += Time.deltaTime;
            }
        }
    }

    void InitCarComponent()
    {
        // The Rigidbody is added to CarGMObjet with the mass of the current car; the rest of the
        // class reads it through the rigidbody property.
        Rigidbody body = GameManager.Instance.CarModeCtrl.CarGMObjet.AddComponent<Rigidbody>();
        body.mass = HeroEntity.Instance.CurrentCar.Mass;

        // Wheel paths follow the pattern ResName/ResName_Wheel_XX under this transform.
        FLModel = transform.Find(HeroEntity.Instance.CurrentCar.ResName + "/" + HeroEntity.Instance.CurrentCar.ResName + "_Wheel_FL");
        FRModel = transform.Find(HeroEntity.Instance.CurrentCar.ResName + "/" + HeroEntity.Instance.CurrentCar.ResName + "_Wheel_FR");
        BLModel = transform.Find(HeroEntity.Instance.CurrentCar.ResName + "/" + HeroEntity.Instance.CurrentCar.ResName + "_Wheel_BL");
        BRModel = transform.Find(HeroEntity.Instance.CurrentCar.ResName + "/" + HeroEntity.Instance.CurrentCar.ResName + "_Wheel_BR");

        MLModel = transform.FindChild(HeroEntity.Instance.CurrentCar.ResName + "/" + HeroEntity.Instance.CurrentCar.ResName + "_Wheel_ML");
        MRModel = transform.FindChild(HeroEntity.Instance.CurrentCar.ResName + "/" + HeroEntity.Instance.CurrentCar.ResName + "_Wheel_MR");

        // Passed by ref so the created collider is stored straight into the matching field.
        SetWheelCollider(FLModel, ref FL);
        SetWheelCollider(FRModel, ref FR);
        SetWheelCollider(BLModel, ref BL);
        SetWheelCollider(BRModel, ref BR);

        UpdateCenterOfMass();
    }

    /// <summary>
    /// Copies the wheel model as an invisible pivot at the same position and puts the model under
    /// it, so steering can turn the pivot while spin turns the model. The collider gets its own
    /// object under the car root, so turning the pivot never moves the collider.
    /// </summary>
    void SetWheelCollider(Transform WheelModel, ref WheelCollider wc)
    {
        //创建车轮父级物体
        GameObject parent_go = Instantiate(WheelModel.gameObject,
                                WheelModel.transform.position, Quaternion.identity) as GameObject;
        parent_go.transform.parent = WheelModel.transform.parent;
        parent_go.transform.localEulerAngles = Vector3.zero;
        parent_go.name = WheelModel.gameObject.name;

        //设置车轮为父级物体的子物体
        WheelModel.transform.parent = parent_go.transform;
        parent_go.gameObject.renderer.enabled = false;

        // A child named JMM_A_A on the copied pivot is hidden when present, so the invisible pivot
        // shows nothing of it.
        Transform diskBrakeT = parent_go.transform.FindChild("JMM_A_A");

        if (diskBrakeT != null)
        {
            diskBrakeT.gameObject.SetActive(false);
        }

        //创建车轮碰撞器
        GameObject wheelCollider_go = new GameObject(WheelModel.gameObject.name + "_Collider");
        wheelCollider_go.transform.position = parent_go.transform.position;
        wheelCollider_go.transform.parent = this.gameObject.transform;
        wheelCollider_go.transform.localEulerAngles = Vector3.zero;
        WheelCollider wheelCollider = wheelCollider_go.AddComponent<WheelCollider>();

        wc = wheelCollider;
        //设置车轮碰撞器大小，位置，材质等
        wheelCollider.radius = WheelModel.renderer.bounds.size.y / 2;
        wheelCollider.mass = 1f;
        wheelCollider.suspensionDistance = 0.05f;
        wheelCollider.center = Vector3.zero;
        JointSpring spring = new JointSpring();
        // Very stiff, heavily damped spring with only 0.05 of suspension travel, so the body
        // barely moves on the wheels.
        spring.spring = 2000000f;
        spring.damper = 20000f;
        spring.targetPosition = 0f;
        wheelCollider.suspensionSpring = spring;
        WheelFrictionCurve _forword = new WheelFrictionCurve();
        _forword.extremumSlip = 1;
        _forword.extremumValue = 2;
        _forword.asymptoteSlip = 2;
        _forword.asymptoteValue = 2;
        _forword.stiffness = 1;
        WheelFrictionCurve _side = new WheelFrictionCurve();
        _side.extremumSlip = 1;
        // Sideways grip (20000 peak) is set far above forward grip (2 peak), so the wheels
        // strongly resist sliding sideways.
        _side.extremumValue = 20000;
        _side.asymptoteSlip = 2;
        _side.asymptoteValue = 10000;
        _side.stiffness = 1;
        wheelCollider.forwardFriction = _forword;
        wheelCollider.sidewaysFriction = _side;
    }

    /// <summary>
    /// 漂移控制
    /// </summary>
    void Drift()
    {
        // Drifting means a front steer angle of at least 3 degrees either way at 100 km/h or more.
        if (Mathf.Abs(FL.steerAngle) >= 3 && CurrentSpeed >= 100)
        {
            IsDrift = true;
            WheelHit hit;
            if(BL.GetGroundHit(out hit))
			{
				if(BL_skid != null)
				{
					BL_lastSkid = BL_skid.AddSkidMark(hit.point, hit.normal, 1, BL_lastSkid);
				}
				else
				{
					BL_lastSkid = -1;
				}
			}

            if (BR.GetGroundHit(out hit))
			{
				if(BR_skid != null)
				{
					BR_lastSkid = BR_skid.AddSkidMark(hit.point, hit.normal, 1, BR_lastSkid);
				}
				else
				{
					BR_lastSkid = -1;
				}
			}

            _audioCtr.PlayCutSpeedClip();

            _particleDriftTimer += Time.deltaTime;
            // Smoke plays once every 2 s of drifting. The timer is not reset when a drift ends, so
            // it carries over to the next drift.
            if (_particleTime <= _particleDriftTimer)
            {
                _particleDriftTimer = 0;
                _particleCtr.PlayCarDrift();
            }
        }
        else
        {
            IsDrift = false;
            // The next drift lays a new strip instead of joining this one.
            BL_lastSkid = -1;
            BR_lastSkid = -1;
        }
    }

    void BendController()
    {
        // For example, a control angle of 30 and input of -0.5 steer both front wheels to -15
        // degrees.
        h = GameManager.Instance.GameUIController.CarUI.ControllerPower;

        // A disabled collider keeps whatever steer angle it had.
        if (FL.enabled) { FL.steerAngle = _currentControlAngle * h; }
        if (FR.enabled) { FR.steerAngle = _currentControlAngle * h; }
    }

    void UpdateCurrentSpeed()
    {
        CurrentSpeed = rigidbody.velocity.magnitude * 3.6f;
    }

    /// <summary>
    /// Torque is applied only below the given cap, and cut to zero at or above it, which holds the
    /// speed near the cap. The torqueScale parameter multiplies the torque: 1 for normal driving and 3
    /// while boosting.
    /// </summary>
    void MaxSpeedController(float maxSpeed, int torqueScale = 1)
    {
        // This is on-off control, so speed hovers around the cap. For example, with a cap of 120,
        // 119 km/h gets full torque and 121 km/h gets none. Only the front wheels are driven.
        if (CurrentSpeed < maxSpeed)
        {
            if (FL.enabled) FL.motorTorque = HeroEntity.Instance.CurrentCar.MotorTorque * torqueScale;
            if (FR.enabled) FR.motorTorque = HeroEntity.Instance.CurrentCar.MotorTorque * torqueScale;

            _audioCtr.PlayAddSpeedoClip();
        }
        else
        {
            if (FL.enabled) FL.motorTorque = 0;
            if (FR.enabled) FR.motorTorque = 0;
        }
    }

    void WheelRotate()
    {
        // Spin per frame is speed × frame time × 100 degrees about local X; 20 m/s over 0.02 s
        // gives 40 degrees.
        FLModel.Rotate(-Vector3.right * rigidbody.velocity.magnitude * Time.deltaTime * 100);
        FRModel.Rotate(-Vector3.right * rigidbody.velocity.magnitude * Time.deltaTime * 100);
        BLModel.Rotate(-Vector3.right * rigidbody.velocity.magnitude * Time.deltaTime * 100);
        BRModel.Rotate(-Vector3.right * rigidbody.velocity.magnitude * Time.deltaTime * 100);

        if (MLModel != null)
        {
            MLModel.Rotate(-Vector3.right * rigidbody.velocity.magnitude * Time.deltaTime * 100);
            MRModel.Rotate(-Vector3.right * rigidbody.velocity.magnitude * Time.deltaTime * 100);
        }

        // Both front wheel parents take the left wheel's steer angle, so the pair always turns
        // together; the wheels' own spin stays on the wheel models.
        Vector3 angle = FLModel.transform.parent.localEulerAngles;

        if (FL.enabled) angle.y = FL.steerAngle;

        FLModel.transform.parent.localEulerAngles = angle;
        FRModel.transform.parent.localEulerAngles = angle;
    }

    /// <summary>
    /// 当前速度减一个随机值
    /// </summary>
    /// <param name="value"></param>
    void MinusCurrentSpeed(float value)
    {
        // Keeps the direction and lowers the speed by value in m/s, so 15 with value 1 gives 14.
        // When the speed is not above value, the velocity is set to unit length in the same
        // direction. Kinematic bodies are left alone.
        if (rigidbody.velocity.magnitude > value)
        {
            if (!rigidbody.isKinematic)
            {
                rigidbody.velocity = (rigidbody.velocity.magnitude - value) * rigidbody.velocity.normalized;
            }
        }
        else
        {
            if (!rigidbody.isKinematic)
            {
                rigidbody.velocity = rigidbody.velocity.normalized;
            }
        }
    }

    /// <summary>
    /// 触碰到了速度道具
    /// </summary>
    /// <param name="speed">需要加的速度值</param>
    /// <param name="time">加速时的时间</param>
    public void AddSpeed(float speed, float time)
    {
        // The cap becomes the car's base max speed plus speed. The timer is overwritten, not
        // extended, so a second pickup restarts the boost.
        _isHaveAddSpeedProp = true;

        _realMaxSpeed = HeroEntity.Instance.CurrentCar.MaxSpeed + speed;

        // 速度道具的使用时间
        _addSpeedTimer = time;

        // Re-applies the existing centre-of-mass marker; the marker is only created on the first
        // call.
        UpdateCenterOfMass();

        CameraController.Instance.IsChangeCameraPos = true;

        _particleCtr.ShowAddSpeedEffect(time);

        _particleCtr.PlayCarAirPoking(time);

        _audioCtr.PlaySuperClip();

        _audioCtr.PlayEatAddSpeedPropClip();

        // Runs on every pickup, so repeated boosts narrow steering step by step down to the
        // 5-degree floor.
        MinusCarControlAngle();
    }

    /// <summary>
    /// 普通加速道具
    /// </summary>
    /// <param name="speed"></param>
    /// <param name="time"></param>
    public void HitAddSpeed(float speed, float time)
    {
        AddSpeed(speed, time);

        _particleCtr.PlayAddSpeedEatProp();
    }

    /// <summary>
    /// 加速道具+无敌
    /// </summary>
    /// <param name="speed"></param>
    /// <param name="time"></param>
    public void HitAddSpeedAndGod(float speed, float time)
    {
        // A prop-driven god boost (_isProp) skips the pickup particle effect.
        if (!_isProp)
        {
            _particleCtr.PlayGodEatProp();
        }

        AddSpeed(speed, time);

        _audioCtr.PlayGodClip();

        _isGod = true;

        _particleCtr.PlayGod();
    }

    public void UseAddSpeedAndGoldProp(PropEntity _PropEntity)
    {
        _isProp = true;

        HitAddSpeedAndGod(_PropEntity.Harm, _PropEntity.ContinueTime);

        // Started by name so it can be passed one argument. The clear fires 0.5 s before the prop
        // ends, for example after 4.5 s of a 5 s prop.
        StartCoroutine("WaitTimeToClearNPCAndObstacle", _PropEntity.ContinueTime - _beforeTime);
    }

    /// <summary>
    /// Reached from AfterHitAddSpeedProp once the boost has fully ended: it restores the camera,
    /// ends god mode and resets steering to the configured angle.
    /// </summary>
    public void AddSpeedPropEffectGone()
    {
        CameraController.Instance.IsChangeCameraPos = false;

        _isGod = false;

        _currentControlAngle = GameManager.Instance.CurrentCarConfig.ControlAngle;
    }

    public void AddSpeedAndGoldPropEffectGone()
    {
        _isProp = false;

        AddSpeedPropEffectGone();

        _isGod = false;
    }

    private void MinusCarControlAngle()
    {
        // For example, 8 becomes 4, which is below 5, so the angle is set to 5.
        _currentControlAngle -= _miunsPower;

        if (_currentControlAngle < _minControlAngle)
        {
            _currentControlAngle = _minControlAngle;
        }
        else if (_currentControlAngle < 0)
        {
            _currentControlAngle += _miunsPower;
        }
    }

    /// <summary>
    /// 拿到速度道具后的速度变化
    /// </summary>
    public void AfterHitAddSpeedProp()
    {
        // Works in three phases. While the timer runs, the car is capped at the boosted speed with
        // triple torque. After that, reverse triple torque slows it while it is above the base
        // max. Once it is at or below the base max, the boost state is cleared. For example, with
        // base 100 and boost 50, the timer only drains between 140 and 160 km/h.
        if (_addSpeedTimer > 0)
        {
            MaxSpeedController(_realMaxSpeed, 3);
        }
        else
        {
            //当前速度大于车的实际速度时，限制车的速度
            if (CurrentSpeed > HeroEntity.Instance.CurrentCar.MaxSpeed)
            {
                if (FL.enabled) FL.motorTorque = -HeroEntity.Instance.CurrentCar.MotorTorque * 3;
                if (FR.enabled) FR.motorTorque = -HeroEntity.Instance.CurrentCar.MotorTorque * 3;
            }
            else
            {
                // The reverse motor torque from the slowing phase is not cleared here; on the next
                // frame Update takes the MaxSpeedController path, which overwrites it.
                if (FL.enabled) FL.brakeTorque = 0;
                if (FR.enabled) FR.brakeTorque = 0;
                //已拿到速度道具且时间已到
                _isHaveAddSpeedProp = false;
                _realMaxSpeed = 0;
                _addSpeedTimer = 0;

                AddSpeedPropEffectGone();
            }
        }

        if (Mathf.Abs(CurrentSpeed - _realMaxSpeed) < 10)
        {
            if (_addSpeedTimer > 0)
            {
                _addSpeedTimer -= Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// 获取到车正前方的物体
    /// </summary>
    private void CheckNPCAndObstacleIsInPlayerView()
    {
        // Scans every box and NPC for anything within 50 units in any direction. NPCs are picked
        // by tag NPCBody, and obstacles need the tag Obstacle plus a GameBox_Obstacle whose type
        // is Obstacle.
        foreach (GameObject _Object in GameManager.Instance.CarModeCtrl.AllGameBoxAndNPC)
        {
            if (_Object.gameObject != null)
            {
                float _Dis = Vector3.Distance(transform.position, _Object.transform.position);

                if (_Dis < _clearDistance)
                {
                    if (_Object.tag == "NPCBody")
                    {
                        _carFrontNPCGoList.Add(_Object.gameObject);
                    }
                    else if (_Object.tag == "Obstacle")
                    {
						GameBox_Obstacle _Obstacle = _Object.GetComponent<GameBox_Obstacle>();
						if(_Obstacle != null)
						{
							if(_Obstacle.MyGameBoxEntity.GameBoxType == eGameBoxType.Obstacle)
							{
								_carFrontObstacleList.Add(_Object.gameObject);
							}
						}
                    }
                }
            }
        }
    }

    /// <summary>
    /// 使用归位道具后将车周围的怪物和障碍物清除掉
    /// </summary>
    private void ClearNPCandObstacleInPlayerView()
    {
        // Destroyed entries are skipped, and each survivor gets MissileBoom from its own
        // controller.
        foreach (GameObject _Go in _carFrontNPCGoList)
        {
			if(_Go != null)
			{
				NPCController _NPCCtr = _Go.GetComponent<NPCController>();
				if(_NPCCtr != null)
				{
					_NPCCtr.MissileBoom();
				}
			}
        }

        foreach (GameObject _Go in _carFrontObstacleList)
        {
			if(_Go != null)
			{
				GameBox_Obstacle _obstacleCtr = _Go.GetComponent<GameBox_Obstacle>();
				if(_obstacleCtr != null)
				{
					_obstacleCtr.MissileBoom();
				}
			}
        }
    }

    /// <summary>
    /// 到短时间后清除周围npc和障碍物
    /// </summary>
    /// <returns></returns>
    private IEnumerator WaitTimeToClearNPCAndObstacle(float _timer)
    {
        yield return new WaitForSeconds(_timer);

        CheckNPCAndObstacleIsInPlayerView();

        ClearNPCandObstacleInPlayerView();
    }

    /// <summary>
    /// 获得当前玩家是否开启无敌模式的状态
    /// </summary>
    /// <returns></returns>
    public bool GetIsGod()
    {
        return _isGod;
    }

    /// <summary>
    /// Reports turning whenever the UI steering input is not exactly zero.
    /// </summary>
    public bool GetIsBend()
    {

        bool _isBend = false;

        if (GameManager.Instance.GameUIController.CarUI.ControllerPower != 0)
        {
            _isBend = true;
        }

        return _isBend;
    }

    /// <summary>
    /// The dynamic branch compares only the Z distance to MP_GameOverPos against 5 and skips
    /// OnlyCar matches. The other branch uses the full distance to MP_GameOver against 20 and
    /// counts laps. There the latch resets when the car leaves the 20-unit zone, so each pass
    /// through the zone counts once.
    /// </summary>
    public void CheckCarIsGameOver()
    {
        ePlayerDeadReasonType _ePlayerDeadReasonType = ePlayerDeadReasonType.None;
        if (GameManager.Instance.CarModeCtrl.CarCurrentData.SceneLoadType == SceneLoadType.eDynamic
            && GameManager.Instance.CarModeCtrl != null)
        {
            float _dis = Mathf.Abs(transform.position.z - GameManager.Instance.CarModeCtrl.CarCurrentData.MP_GameOverPos.z);

            // The finish check runs every frame while within 5 units; _isAddCount lets only the
            // first of those frames start the coroutine.
            if (_dis < 5f && GameManager.Instance.SelectedMatch.PlayType != eMatchLevelPlayType.OnlyCar && !_isAddCount)
            {
                _isAddCount = true;
                if (GameManager.Instance.CarModeCtrl.CarCurrentData.PlayMode == eMatchPlayMode.Collect)
                {
                    // For example, with CollectGoNum 10, collecting 9 fails and collecting 10
                    // passes.
                    if (GameManager.Instance.SelectedMatch.CollectGoNum <= CollectGoodsNum)
                    {
                        _isPassGame = true;
                    }
                    else
                    {
                        _isPassGame = false;
                        _ePlayerDeadReasonType = ePlayerDeadReasonType.eCollectModeNumLess;
                    }
                }
                else if (GameManager.Instance.CarModeCtrl.CarCurrentData.PlayMode == eMatchPlayMode.Hit)
                {
                    // In Hit mode, passing requires at least HitNPCCount total hits, with NPCs
                    // and obstacles both counting. The reason reported on failure is the same one
                    // used for Collect mode.
                    if (GameManager.Instance.SelectedMatch.HitNPCCount <= TheLevelHitAllNum)
                    {
                        _isPassGame = true;
                    }
                    else
                    {
                        _isPassGame = false;
                        _ePlayerDeadReasonType = ePlayerDeadReasonType.eCollectModeNumLess;
                    }
                }
                else if (GameManager.Instance.CarModeCtrl.CarCurrentData.PlayMode == eMatchPlayMode.Speed)
                {
                    _isPassGame = true;
                }

                // _isPassGame is a field that starts true, so a play mode not listed here reuses
                // its previous value.
                StartCoroutine(WaitTimeToSendMessage(_isPassGame, _ePlayerDeadReasonType));
            }
        }
        else
        {
            float _dis = Vector3.Distance(GameManager.Instance.CarModeCtrl.CarGMObjet.transform.position,
                                          GameManager.Instance.CarModeCtrl.CarCurrentData.MP_GameOver.position);

            if (_dis < 20f)
            {
                if (!_isAddCount)
                {
                    _isAddCount = true;
                    // Finishes once the required rounds are done, for example RoundCount 3 with
                    // CurrentRoundCount 3. CarEndLess never finishes here and only keeps adding
                    // rounds.
                    if (GameManager.Instance.SelectedMatch.RoundCount <=
                            GameManager.Instance.CarModeCtrl.MapDyn.CurrentRoundCount &&
                        GameManager.Instance.SelectedMatchLevelType != eMatchLevelType.CarEndLess)
                    {
                        if (GameManager.Instance.CarModeCtrl.CarCurrentData.PlayMode == eMatchPlayMode.Collect)  //玩法模式为收集物品
                        {
                            if (GameManager.Instance.SelectedMatch.CollectGoNum <= CollectGoodsNum)
                            {
                                _isPassGame = true;
                            }
                            else
                            {
                                _isPassGame = false;
                                _ePlayerDeadReasonType = ePlayerDeadReasonType.eCollectModeNumLess;
                            }
                        }
                        else if(GameManager.Instance.CarModeCtrl.CarCurrentData.PlayMode == eMatchPlayMode.Hit)
                        {
                            if (GameManager.Instance.SelectedMatch.HitNPCCount <= TheLevelHitAllNum)
                            {
                                _isPassGame = true;
                            }
                            else
                            {
                                _isPassGame = false;
                                _ePlayerDeadReasonType = ePlayerDeadReasonType.eCollectModeNumLess;
                            }
                        }
                        else if (GameManager.Instance.CarModeCtrl.CarCurrentData.PlayMode == eMatchPlayMode.Speed)
                        {
                            _isPassGame = true;
                        }

                        StartCoroutine(WaitTimeToSendMessage(_isPassGame, _ePlayerDeadReasonType));
                    }
                    else
                    {
                        GameManager.Instance.CarModeCtrl.MapDyn.AddRoundCount();
                    }
                }
            }
            else
            {
                _isAddCount = false;
            }
        }
    }

    /// <summary>
    /// Fires from one gun, or from two when a second gun point exists. Each gun runs its own
    /// coroutine until MachineGunPropEffectGone clears the flag.
    /// </summary>
    public void UseMachineGunProp(PropEntity _PropEntity)
    {
        _isUseMachineGunProp = true;

        Transform _machineGunTra1 = GameManager.Instance.CarModeCtrl.CarCurrentData.MachineGunPointTra1;

        Transform _machineGunTra2 = GameManager.Instance.CarModeCtrl.CarCurrentData.MachineGunPointTra2;

        Args _Args = new Args();

        _Args.PropEntity = _PropEntity;

        if (_machineGunTra2 != null)
        {
            StartCoroutine("InstantiateBullet1", _Args);
            StartCoroutine("InstantiateBullet2", _Args);

            _particleCtr.PlayMachineGun(_machineGunTra1);
            _particleCtr.PlayMachineGun(_machineGunTra2);
        }
        else
        {
            StartCoroutine("InstantiateBullet1", _Args);

            _particleCtr.PlayMachineGun(_machineGunTra1);
        }
    }

    public void MachineGunPropEffectGone()
    {
        _isUseMachineGunProp = false;
    }

    /// <summary>
    /// 发RPG导弹
    /// </summary>
    public void StartUseMissileProp(PropEntity _PropEntity)
    {
        // Game time runs at a tenth of normal speed until EndCarRPGAnim restores it. RealSendRPG
        // is handed to the animation controller as the callback that receives the prop.
        Time.timeScale = 0.1f;

        _carAnimCtr.StartPlayRPGAnim(RealSendRPG, _PropEntity);

        _audioCtr.PlayMissileClip();
    }

    /// <summary>
    /// 子弹实际的发射位置
    /// </summary>
    public void RealSendRPG(PropEntity _PropEntity)
    {
        Transform _missilePoint01 = GameManager.Instance.CarModeCtrl.CarCurrentData.MissilePointTra1;

        Transform _missilePoint02 = GameManager.Instance.CarModeCtrl.CarCurrentData.MissilePointTra2;

        InstantiateMissileGo(_missilePoint01, _PropEntity);

        if (_missilePoint02 != null)
            InstantiateMissileGo(_missilePoint02, _PropEntity);
    }

    /// <summary>
    /// The car entity and both prefabs are cached on first use. The car's ResName chooses the
    /// prefab, then each missile spawns at the given point and gets EndCarRPGAnim as its callback.
    /// </summary>
    void InstantiateMissileGo(Transform _Tra, PropEntity _PropEntity)
    {
        if (_carEntity == null)
        {
            _carEntity = HeroEntity.Instance.CurrentCar;
        }

        if (_missile01 == null)
        {
            _missile01 = Resources.Load<GameObject>("GameBox/Missile01");
        }

        if (_missile02 == null)
        {
            _missile02 = Resources.Load<GameObject>("GameBox/Missile02");
        }

        if (_carEntity.ResName.Equals("JMM_A_03") || _carEntity.ResName.Equals("JMM_A_04"))
        {
            _currentPrefab = _missile01;
        }
        else if (_carEntity.ResName.Equals("JMM_A_05") ||
            _carEntity.ResName.Equals("JMM_A_06") ||
            _carEntity.ResName.Equals("JMM_A_07") ||
            _carEntity.ResName.Equals("JMM_A_01") ||
            _carEntity.ResName.Equals("JMM_A_02"))
        {
            _currentPrefab = _missile02;
        }

        GameObject go = Instantiate(_currentPrefab) as GameObject;
        Missile _missile = go.GetComponent<Missile>();
        _missile.SetCallBack(EndCarRPGAnim);
        _missile.CarForwardDir = transform.forward;
        go.transform.position = _Tra.position;
        go.transform.rotation = _Tra.rotation;
    }
    
    private void EndCarRPGAnim()
    {
        Time.timeScale = 1f;

        _carAnimCtr.EndPlayRPGAnim();
    }

    /// <summary>
    /// 生成子弹，并初始化子弹的各种参数
    /// </summary>
    /// <param name="_Args"></param>
    /// <returns></returns>
    IEnumerator InstantiateBullet1(Args _Args)
    {
        // Each pass waits 0.1 s, then takes a pooled bullet, places it at gun point 1 and aims it
        // along the car's forward. A wait already in progress still fires its bullet after the
        // flag is cleared.
        while (_isUseMachineGunProp)
        {
            yield return new WaitForSeconds(1 / (float)_machineGunShootSpeed);

            _audioCtr.PlayMachineGunClip();

            GameObject go = PoolCtr.Instance.GetBullet();

            go.transform.position = GameManager.Instance.CarModeCtrl.CarCurrentData.MachineGunPointTra1.position;

            BulletController bulletCtr = go.GetComponent<BulletController>();

            bulletCtr.Attack = _Args.PropEntity.Harm;

            bulletCtr.Dir = this.transform.forward;
        }

    }

    /// <summary>
    /// 生成子弹，并初始化子弹的各种参数
    /// </summary>
    /// <param name="_Args"></param>
    /// <returns></returns>
    IEnumerator InstantiateBullet2(Args _Args)
    {
        // Same loop as InstantiateBullet1 but fired from gun point 2.
        while (_isUseMachineGunProp)
        {
            yield return new WaitForSeconds(1 / (float)_machineGunShootSpeed);

            _audioCtr.PlayMachineGunClip();

            GameObject go = PoolCtr.Instance.GetBullet();

            go.transform.position = GameManager.Instance.CarModeCtrl.CarCurrentData.MachineGunPointTra2.position;

            BulletController bulletCtr = go.GetComponent<BulletController>();

            bulletCtr.Attack = _Args.PropEntity.Harm;

            bulletCtr.Dir = this.transform.forward;
        }

    }

    /// <summary>
    /// 撞击NPC时
    /// </summary>
    /// <param name="attack"></param>
    /// <param name="value"></param>
    public void HitNPC(int attack, float value = 1)
    {
        // Costs attack HP and slows the car by value m/s through MinusCurrentSpeed.
        GameManager.Instance.MinusHp(attack);
        MinusCurrentSpeed(value);
    }

    /// <summary>
    /// 关卡中撞击NPC的总数
    /// </summary>
    public void HitNPCInvokeMethod(int _Score)
    {
        // Adds the NPC kill score to both the car's NPC tally and the player's total.
        HitNPCDeadAddScores += _Score;
        HeroEntity.Instance.KillNPCCount++;
        
        // This counter feeds the Hit mode pass requirement together with the obstacle hits.
        TheLevelHitAllNum++;

        HitNPCNum++;
        GameManager.Instance.TheLevelAllKillNPCCount++;
        GameManager.Instance.PlayerScore += _Score;
    }

    /// <summary>
    /// 撞击障碍物后的车速减少
    /// </summary>
    /// <param name="attack"></param>
    /// <param name="value"></param>
    public void HitObstacle(int attack, float value = 1)
    {
        GameManager.Instance.MinusHp(attack);

        MinusCurrentSpeed(value);
    }

    /// <summary>
    /// 关卡中撞击障碍物的总数
    /// </summary>
    public void HitObstacleInvokeMethod(int _Score)
    {
        // Adds the obstacle score to both the car's obstacle tally and the player's total.
        HitObstacleAddScores += _Score;
        HitObstacleNum++;

        // Counts toward the Hit mode requirement, the same as an NPC kill.
        TheLevelHitAllNum++;

        GameManager.Instance.PlayerScore += _Score;
        GameManager.Instance.TheLevelHitObstacleNum++;

        HeroEntity.Instance.HitObstacleCount++;
    }

    /// <summary>
    /// 撞击收集道具
    /// </summary>
    public void HitCollectGoMethod(int _Score)
    {
        _audioCtr.PlayCollectGoClip();

        _particleCtr.PlayCollectGoEatProp();

        // CollectGoodsNum is what the Collect mode finish check compares against CollectGoNum.
        CollectGoodsNum++;

        CollectGoodScores += _Score;

        GameManager.Instance.TheLevelHitGoodsNum++;

        GameManager.Instance.PlayerScore += _Score;
    }

    /// <summary>
    /// 撞击加速道具所加的分数
    /// </summary>
    /// <param name="_Score"></param>
    public void HitAddSpeedAddScore(int _Score)
    {
        HitAddSpeedAddScores += _Score;
        GameManager.Instance.PlayerScore += _Score;
    }

    /// <summary>
    /// 重置车的质心
    /// </summary>
    private void UpdateCenterOfMass()
    {
        // The marker is created once, under the car's model child at local zero. The Rigidbody's
        // centre of mass is then set to the marker's localPosition.
        if (centOfMassGo == null)
        {
            centOfMassGo = new GameObject("centOfMassGo");
            centOfMassGo.transform.parent = GameManager.Instance.CarModeCtrl.CarGMObjet.transform.FindChild(HeroEntity.Instance.CurrentCar.ResName);
            centOfMassGo.transform.localPosition = new Vector3(0, 0, 0);
        }
        GameManager.Instance.CarModeCtrl.CarGMObjet.rigidbody.centerOfMass = centOfMassGo.transform.localPosition;
    }

    /// <summary>
    /// 修改摄像机
    /// </summary>
    /// <param name="_Value"></param>
    public void ChangeCameraPos(bool _Value)
    {
        CameraController.Instance.IsChangeCameraPos = _Value;
    }

    /// <summary>
    /// During the delay it turns off jam checking, stops the camera following, pauses the level
    /// timer and makes the player invulnerable. It then calls PassGame or HeroDie and clears
    /// invulnerability afterwards.
    /// </summary>
    IEnumerator WaitTimeToSendMessage(bool IsPassGame, ePlayerDeadReasonType _ePlayerDeadReasonType = ePlayerDeadReasonType.None)
    {
        CameraController.Instance.ResetCameraFieldofViw();

		if(global::SolveCarQuestion.Instance != null)
		{
			global::SolveCarQuestion.Instance.enabled = false;
		}

        CameraController.Instance.IsFollowCar = false;

        GameManager.Instance.CarModeCtrl.IsPauseNoteTime = true;
        
        GameManager.Instance.PlayerIsGod = true;

        yield return new WaitForSeconds(_carMoveTime);

        if (IsPassGame)
        {
            if (GameManager.Instance != null && GameManager.Instance.CarModeCtrl != null)
            {
                GameManager.Instance.CarModeCtrl.PassGame();
            }
        }
        else
        {
			GameManager.Instance.CarModeCtrl.HeroDie(_ePlayerDeadReasonType);
        }

		GameManager.Instance.PlayerIsGod = false;
    }

    /// <summary>
    /// 车死亡
    /// </summary>
    public void PlayerDead()
    {
        // Only plays the explosion effect; any other death handling happens outside this method.
        _particleCtr.PlayCarBoom();
    }

    public void BackToLife()
    {
        _particleCtr.PlayBackToLife();
    }
}
