/*
 * Tweens a float toward a target and reports each step to a GameObject by SendMessage. It also
 * converts screen mouse positions into a centred NGUI design space. FloatLerpSingleton only adds
 * and configures a DorraNexTool component on the target. That component then runs itself from
 * Update and removes itself when it arrives. UIAdaptiveCtr works out its screen-to-design scale
 * factors once, on first use, and the mouse conversion reads them.
 */
using UnityEngine;

public class FloatLerpSingleton : MonoBehaviour
{
    private FloatLerpSingleton()
    {
    }
    public static readonly FloatLerpSingleton Instance = new FloatLerpSingleton();

    /// <summary>
    /// Each call adds its own DorraNexTool component. Several animations on one GameObject therefore
    /// run independently, and each removes itself when done.
    /// </summary>
    public void FloatLerpMethodOneShot(float _NowValue, float _HopeValue, float _Time,GameObject _Go,string _MethodName,string _FinshedMethodName="")
    {
        DorraNexTool _DorraNexTool = _Go.AddComponent<DorraNexTool>();
        _DorraNexTool.FloatLerpMethodOneShot(_NowValue, _HopeValue, _Time, _Go, _MethodName, _FinshedMethodName);
    }
    //直转NGUI坐标系，根据实验看来，NGUI里面长宽的比例只是960/540，即希望你的设计尺寸比例就是这个比例960/540
    public Vector3 InputMousePositionConverToNGUIPoint(Vector3 _Pos)
    {
        Vector3 DesignSize=new Vector3(UIAdaptiveCtr.Instance.DesignWidth,UIAdaptiveCtr.Instance.DesignHeight,0);
        // Scales screen pixels to the design size, then moves the origin to the centre of the
        // design area. With 960x540, (480, 270) becomes (0, 0).
        return new Vector3(_Pos.x / UIAdaptiveCtr.Instance.ScaleWidth - (DesignSize.x / 2), _Pos.y / UIAdaptiveCtr.Instance.ScaleHeight - (DesignSize.y  /2), 0);
    }
}
//希望此脚本可以复用
public class DorraNexTool : MonoBehaviour
{
    float NowValue;
    float HopeValue;
    float Time;
    float _diff;
    GameObject _go;
    float _timer;
    string _methodName = string.Empty;
    string _finshedMethodName = string.Empty;
    void Update()
    {
        // Each frame adds the full distance times the fraction of Time that has passed. Going from
        // 0 to 10 over 2 s, a 0.05 s frame adds 0.25. The float field Time hides UnityEngine.Time
        // within this class.
        NowValue += _diff * RealTime.deltaTime * (1 / Time);
        // Stops when the value is within 0.1 of the target, or when this step has passed it in the
        // direction of travel. A zero distance stops on the first frame.
        if (Mathf.Abs(HopeValue - NowValue) < 0.1f || ((HopeValue <= NowValue && _diff > 0) || (NowValue <= HopeValue && _diff < 0)))
        {
            NowValue = (HopeValue);
            if(_finshedMethodName!=string.Empty)
            {
                _go.SendMessage(_finshedMethodName);
            }
            // Destroy takes effect at the end of the frame, so the message below still sends the
            // snapped target value once.
            Destroy(this);
        }
        _go.SendMessage(_methodName,NowValue);
    }
    public void FloatLerpMethodOneShot(float _NowValue, float _HopeValue, float _Time, GameObject _Go, string _MethodName, string _FinshedMethodName = "")
    {
        NowValue = _NowValue;
        HopeValue = _HopeValue;
        Time = _Time;
        _go = _Go;
        _methodName = _MethodName;
        _finshedMethodName = _FinshedMethodName;
        _diff = HopeValue - NowValue;
    }
}
//用于NGUI的自适应参数
public class UIAdaptiveCtr
{
    private UIAdaptiveCtr()
    {
        this.Init();
    }
    public static readonly UIAdaptiveCtr Instance = new UIAdaptiveCtr();
    public float ScaleWidth = 0;
    public float ScaleHeight = 0;
    public int Height = 0;
    public int Width = 0;

    public int DesignWidth = 960;
    public int DesignHeight = 540;
    private void Init()
    {
        this.Height = Screen.height;
        this.Width = Screen.width;
        // Worked out once from the screen size at first use; a 1920x1080 screen gives 2 for both.
        ScaleWidth = (float)this.Width / (float)this.DesignWidth;
        ScaleHeight = (float)this.Height / (float)this.DesignHeight;
    }
}
