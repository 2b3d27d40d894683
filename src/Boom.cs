/*
 * Drives a thrown bomb: Awake plans a three-point arc from its spawn position to a spot just below
 * a point in front of the game camera, and Start flies it along that arc with iTween for one
 * second, then lets a Rigidbody take over. From the end of the flight the bomb's position goes to
 * GunModeCtrl every frame. After Timer seconds it blasts, kills all NPCs, restores the
 * controller's position and later destroys itself.
 */
using UnityEngine;
using System.Collections;

public class Boom : MonoBehaviour
{
    /// <summary>
    /// 在当前路程的炸弹爆炸的时间
    /// </summary>
    [HideInInspector]
    public int Timer;
    private float _timerItween;

    private Vector3[] _paths;
    private Vector3 _heroPos;
    private bool _isStartChangePos;

    private BoomAudioCtr _audioCtr;
    private BoomParticleCtr _particleCtr;

    private void Awake()
    {
        _timerItween = 1f;
        Camera _Camera = GameManager.Instance.GameCamera.GetComponent<Camera>();
        Matrix4x4 _CameraToWorld = _Camera.cameraToWorldMatrix;
        // Camera space in Unity looks down negative z, so (0.2, 0, -10) is ten units ahead of the
        // camera and slightly right; the arc ends 0.8 below this world point.
        Vector3 _PosVec = _CameraToWorld.MultiplyPoint(new Vector3(0.2f, 0, -10));
        _heroPos = _PosVec;
        // 用于iTween的移动路径
        _paths = new Vector3[3];
        _paths[0] = this.transform.position;
        _paths[2] = _PosVec + Vector3.down * 0.8f;
        // Control point is the midpoint raised 3 units, e.g. start (0,0,0) and end (4,-1,0) give
        // (2,2.5,0), so the bomb rises before dropping.
        _paths[1] = 0.5f * (_paths[0] + _paths[2]) + Vector3.up * 3;
        this.transform.localEulerAngles = new Vector3(0, 0, -90);

        _audioCtr = GetComponent<BoomAudioCtr>();
        _particleCtr = GetComponent<BoomParticleCtr>();
    }

    private void Start()
    {
        // Uses the same one-second delay as the iTween flight, so following starts when the arc
        // ends.
        StartCoroutine("WaitTimeToUpdateHeroPos", _timerItween);
        _particleCtr.PlayTimeBoomEffect();
        iTween.MoveTo(this.gameObject, iTween.Hash("path", _paths, "easetype", iTween.EaseType.linear, "time", _timerItween, "oncomplete", "AddRigibodyMethod", "oncompletetarget", this.gameObject));
        // 开始等待自毁
        StartCoroutine("WaitTimeToKillAllNPC", Timer);
        _audioCtr.PlayClip1();
    }

    private void Update()
    {
        if(_isStartChangePos && GameManager.Instance.GunModeCtrl != null)
        {
            GameManager.Instance.GunModeCtrl.ChangePos(this.transform.position);
        }
    }

    /// <summary>
    /// 销毁物体前先还原位置（注意：如果没有来得及执行完等待自毁，那么这个对象就没有了，所以还原的位置也要在这里Start里开启一个线程等待。
    /// </summary>
    void OnDestroy()
    {
        System.Collections.IEnumerator _Co = WaitTimeToUpdateHeroPos(_timerItween);
        System.Collections.IEnumerator _Co2 = WaitTimeToKillAllNPC(_timerItween);
        StopCoroutine(_Co);
        StopCoroutine(_Co2);
        if (GameManager.Instance.GunModeCtrl == null)
        {
            return;
        }
        GameManager.Instance.GunModeCtrl.RecoverPos();
    }

    /// <summary>
    /// 等待设定时间后自毁并杀死所有NPC
    /// </summary>
    private IEnumerator WaitTimeToKillAllNPC(float _Timer)
    {
        // Timer is in whole seconds; with Timer 5 the blast comes at 5 s, RecoverPos at 5.3 s and
        // destruction at 6.3 s after Start.
        yield return new WaitForSeconds(_Timer);
        _particleCtr.PlayBoomEffect();
        _audioCtr.PlayBoomClip();
        renderer.enabled = false;
        if (GameManager.Instance.GunModeCtrl != null)
        {
            GameManager.Instance.GunModeCtrl.KillAllNPC();
        }
        yield return new WaitForSeconds(0.3f);
        if (GameManager.Instance.GunModeCtrl != null)
        {
            GameManager.Instance.GunModeCtrl.RecoverPos();
        }
        this.Invoke("DestroyBoomGameObject", 1f);
    }

    /// <summary>
    /// 等待移动时间结束后开始让位置跟随炸弹
    /// </summary>
    private IEnumerator WaitTimeToUpdateHeroPos(float _Timer)
    {
        yield return new WaitForSeconds(_Timer);
        _isStartChangePos = true;
    }

    /// <summary>
    /// 销毁这个物体
    /// </summary>
    private void DestroyBoomGameObject()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// itween移动结束回调，添加刚体
    /// </summary>
    public void AddRigibodyMethod()
    {
        iTween _iTween = this.GetComponent<iTween>();
        if (_iTween != null)
        {
            // iTween is switched off so only the new Rigidbody moves the bomb from here on.
            _iTween.enabled = false;
        }
        this.gameObject.AddComponent<Rigidbody>();
    }
}
