/*
 * Holds the shooting and cartridge-change clips for the current gun in a dictionary keyed by sound
 * type. The dictionary is filled from SoundSingleton when GunResName is set, and UpdateGunModeClip
 * replaces its clips when the gun changes. Play methods send clips through NGUITools.PlaySound.
 * Shooting and the survive-mode end sound are throttled by flags that an Invoke callback clears,
 * so calls inside that window are dropped.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
///  挂载口----人物身上的脚本！ 赛车身上也有一份 枪械和赛车的音效管理是分开的
/// </summary>
public class GunAudioCtr : MonoBehaviour {

    private string _gunResName;
    private bool _isCD;
    private float _lenth;
    private bool _isPlaySurvive;
    private Dictionary<eGunAudioType, AudioClip> _audioClipDic = new Dictionary<eGunAudioType, AudioClip>();
    /// <summary>
    /// Minimum seconds between shot sounds; at 0.1 s, rapid fire plays at most about ten shot
    /// sounds per second.
    /// </summary>
    private float _shootAudioCDTimer = 0.1f;


    public string GunResName
    {
        get { return _gunResName; }
        set 
        { 
            _gunResName = value;
            // Init only adds missing keys, so setting GunResName a second time keeps the first
            // gun's clips; UpdateGunModeClip is what overwrites them.
            Init();
        }
    }

    void Init()
    {
        if (!_audioClipDic.ContainsKey(eGunAudioType.eShooting))
        {
            _audioClipDic.Add(eGunAudioType.eShooting, SoundSingleton.Instance.GetGunShootingClip(_gunResName));
        }
        if(!_audioClipDic.ContainsKey(eGunAudioType.eChangeCartridge))
        {
            _audioClipDic.Add(eGunAudioType.eChangeCartridge, SoundSingleton.Instance.GetGunChangeCartridgeClip(_gunResName));
        }
    }

    public void UpdateGunModeClip(GunEntity _gunEntity)
    {
        _gunResName = _gunEntity.ResName;
        // Indexer assignment adds or replaces, so this works whether or not Init has run.
        _audioClipDic[eGunAudioType.eShooting] = SoundSingleton.Instance.GetGunShootingClip(_gunEntity.ResName);
        _audioClipDic[eGunAudioType.eChangeCartridge] = SoundSingleton.Instance.GetGunChangeCartridgeClip(_gunEntity.ResName);
    }

    /// <summary>
    /// 播放切换弹药的音乐
    /// </summary>
    public void PlayChangeCartridgeClip()
    {
        NGUITools.PlaySound(_audioClipDic[eGunAudioType.eChangeCartridge]);
    }

    /// <summary>
    /// 播放射击的音效
    /// </summary>
    public void PlayShoottingClip()
    {
        if (!_isCD)
        {
            // The flag is set before the volume check, so muted shots still start the 0.1-second
            // cooldown.
            _isCD = true;
            Invoke("CanPlayShootAudio", _shootAudioCDTimer);
            if (NGUITools.soundVolume > 0.01f)
            {
                NGUITools.PlaySound(_audioClipDic[eGunAudioType.eShooting], 0.5f);
            }
        }
    }

    void CanPlayShootAudio()
    {
        _isCD = false;
    }


    /// <summary>
    /// 穿越模式使用超级道具加速音效
    /// </summary>
    public void PlayUseAbilityClip()
    {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/Gun/UseAbility"]);
    }

    public void PlaySurvivieAtOneEnd()
    {
        if (!_isPlaySurvive)
        {
            // The clip length is read once and reused as the cooldown for this end sound.
            if (_lenth < 0.1f)
            {
                _lenth = SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/Gun/SurviveModeAtOnceEnd"].length;
            }

            NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/Gun/SurviveModeAtOnceEnd"]);
            _isPlaySurvive = true;
            Invoke("CallBackToSurvivie", _lenth);
        }
    }

    void CallBackToSurvivie()
    {
        _isPlaySurvive = false;
    }

    public void PlayNoBullet()
    {
        // These four gun resource names use the special empty-magazine clip; any other name,
        // including one set through UpdateGunModeClip, uses the normal clip.
        if (_gunResName.Equals("JMC_A_08") || _gunResName.Equals("JMC_A_09") || _gunResName.Equals("JMC_A_10") || _gunResName.Equals("JMC_A_11"))
        {
            NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/Gun/GunSpecialNoBullet"]);
        }
        else
        {
            NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/Gun/GunNormalNoBullet"]);
        }
    }
    /// <summary>
    /// 在赛车第三视角下打飞机的一个过场动画
    /// </summary>
    public void PlayShootPlane()
    {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/Gun/ShootPlane"]);
    }
}
