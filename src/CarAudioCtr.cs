/*
 * Plays the race car's one-shot sounds through NGUITools.PlaySound, taking clips from
 * SoundSingleton's dictionary keyed by path, plus a per-car ambience clip looked up from the
 * hero's current car at Start. Several sounds are throttled by a bool flag. The flag is set when
 * the sound plays and cleared by an Invoke callback after a fixed delay or after the clip's
 * length, so calls made inside that window are dropped.
 */
using UnityEngine;
/// <summary>
/// 挂载赛车，管理赛车的音乐效果，但是赛车身上的道具音乐效果，还是由主角身上的音乐管理
/// </summary>
public class CarAudioCtr : MonoBehaviour {

    private AudioClip _carEffectBg;
    private CarEntity _currentCarEntity;
    private bool _isAddSpeed;
    /// <summary>
    /// Seconds during which further PlayAddSpeedoClip calls are ignored.
    /// </summary>
    private float _addSpeedTimer = 2f;
    private bool _isNowPlayMachine;
    /// <summary>
    /// Seconds during which PlayMachineGunClip ignores repeat calls.
    /// </summary>
    private float _machineCdTime = 3;
    private bool _isSpeed;
    /// <summary>
    /// Cached length of the speed-mode end clip; 0 means it has not been read yet.
    /// </summary>
    private float _lenth = 0;

    void Start()
    {
        Init();
    }

    void Init()
    {
        // Init runs from Start, so HeroEntity.Instance.CurrentCar must be set before this
        // component's first frame.
        _currentCarEntity = HeroEntity.Instance.CurrentCar;       
        InitAudioSourceAndClip();
    }


    void InitAudioSourceAndClip()
    {
        _carEffectBg = SoundSingleton.Instance.GetEffectBgClip(_currentCarEntity.ResName);
    }

    /// <summary>
    /// 当前赛车不加速，刷新位置，显秀它的存在感，播放这个音效
    /// </summary>
    public void PlayCollectGoClip()
    {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/Car/Car_CollectGo"]);
    }

    /// <summary>
    /// 吃到加速道具
    /// </summary>
    public void PlayEatAddSpeedPropClip()
    {
        // Skips playback when the NGUI sound volume is effectively zero.
        if (NGUITools.soundVolume > 0.01f)
        {
            NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/Car/EatAddProp"], 0.5f);
        }
    }

    /// <summary>
    /// 使用超级道具 =-=
    /// </summary>
    public void PlaySuperClip()
    {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/Car/race_useSuper"]);
    }


    void AddSpeedCallBack()
    {
        _isAddSpeed = false;
    }

    public void PlayAddSpeedoClip()
    {
        if (!_isAddSpeed)
        {
            if (NGUITools.soundVolume > 0.01f)
            {
                NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/Car/Car_AddSpeed"], 0.1f);
            }
            // The cooldown starts even when the volume is muted, so a call inside the 2-second
            // window plays nothing either way.
            _isAddSpeed = true;
            Invoke("AddSpeedCallBack", _addSpeedTimer);
        }
    }

    public void PlayCutSpeedClip()
    {
        if (NGUITools.soundVolume > 0.01f)
        {
            NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/Car/Car_CutSpeed"], 0.1f);
        }
    }

    /// <summary>
    /// 无敌了 ，此刻好像隐身了先吧
    /// </summary>
    public void PlayGodClip()
    {
    }

    /// <summary>
    /// 使用到子弹弹药箱
    /// </summary>
    public void PlayMachineGunClip()
    {
        if (!_isNowPlayMachine)
        {
            NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/Car/Car_MachineGun"]);
            _isNowPlayMachine = true;
            Invoke("CanPlayMachineGunClip", _machineCdTime);
        }
    }

    void CanPlayMachineGunClip()
    {
        _isNowPlayMachine = false;
    }

    /// <summary>
    /// 导弹发射
    /// </summary>
    public void PlayMissileClip()
    {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/Car/Missile"]);
    }

    public void PlayEffectBgClip()
    {
        if (_carEffectBg != null)
        {
            NGUITools.PlaySound(_carEffectBg);
        }
    }

    public void PlaySpeedAtOnceEnd()
    {
        if (!_isSpeed)
        {
            // Reads the clip length only on the first call and keeps it as the cooldown; for
            // example, a 1.5-second clip blocks replays for 1.5 seconds after each play.
            if (_lenth < 0.01f)
            {
                _lenth = SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/Car/SpeedModeAtOnceEnd"].length;
            }
            NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/Car/SpeedModeAtOnceEnd"]);
            _isSpeed = true;
            Invoke("CallBackPlaySpeed",_lenth);
        }
    }

    void CallBackPlaySpeed()
    {
        _isSpeed = false;
    }
}
