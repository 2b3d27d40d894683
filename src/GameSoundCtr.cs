/*
 * Plays the player's one-shot status sounds and the level's audio. The level audio is a short
 * ambience clip that replays itself after each playthrough, plus a looping in-game music track on
 * an AudioSource created lazily on GameManager's GMRes object. Awake publishes the static
 * Instance, and UpdateEnable applies the music on/off setting each time the track is started or
 * refreshed.
 */
using UnityEngine;

public class GameSoundCtr : MonoBehaviour {

    public static GameSoundCtr Instance;
    private AudioClip[] _levelBgClipArray;
    private AudioSource _levelBgSource;
    private string _scenesName = string.Empty;



    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 播放减血的音乐
    /// </summary>
    public void PlayMinusHpClip()
    {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/eGameSound/eMinusHp/Player_MinusHp"]);
    }


    /// <summary>
    /// HP很低的时候
    /// </summary>
    public void PlayHPVeryLowClip()
    {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/eGameSound/eHpVeryLow/Player_VeryLow"]);
    }

    /// <summary>
    /// 死亡
    /// </summary>
    public void PlayDeadClip()
    {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/HeroDead/HeroDead"]);
    }

    /// <summary>
    /// 死亡复活
        /// </summary>
    public void PlayBackToLifeClip()
    {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/BackToLife/BackToLife"]);
    }

    /// <summary>
    /// 关卡的环境音效，不是配乐，时间会短小的多~
    /// </summary>
    public void PlayLevelEffectBgClip(string _SceneName)
    {
        // Only the first scene name is kept; names passed in later calls are ignored, and the
        // stored name is not used to pick the clip.
        if (_scenesName == string.Empty)
        {
            _scenesName = _SceneName;
        }
        AudioClip _clip = SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/eGameSound/eLevelEffectBg/LevelEffectBg"];
        float _lenth = _clip.length;
        NGUITools.PlaySound(_clip);
        // Schedules ToLoopPlay after exactly one clip length, so the ambience repeats back to back
        // until GMRes becomes null.
        Invoke("ToLoopPlay", _lenth);
    }

    void ToLoopPlay()
    {
        if (GameManager.Instance.GMRes != null)
        {
            PlayLevelEffectBgClip(_scenesName);
        }
    }



    public void PlayLevelBgClip()
    {
        // Init runs on the first call only, so GameManager.Instance.GMRes must exist at that
        // point.
        if (_levelBgClipArray == null)
        {
            Init();
        }
        int _index = Random.Range(0, _levelBgClipArray.Length);
        _levelBgSource.clip = _levelBgClipArray[_index];
        _levelBgSource.Play();
        // The enable state is applied after Play, so with music off the clip is assigned but the
        // disabled source stays silent.
        UpdateEnable();
    }

    void UpdateEnable()
    {
        _levelBgSource.enabled = SetUpGameSingleton.Instance.IsOpenSoundMisic;
    }

    public void UpdateGameMusic()
    {
        UpdateEnable();
        _levelBgSource.Play();
    }


    void Init()
    {
         gameObject.AddComponent<AudioSource>();  
        _levelBgSource = GameManager.Instance.GMRes.gameObject.AddComponent<AudioSource>();
        _levelBgSource.playOnAwake = false;
        _levelBgSource.loop = true;
        _levelBgClipArray = Resources.LoadAll<AudioClip>("AllSounds/Sounds/Music/InGame");
    }
}
