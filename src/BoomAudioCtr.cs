using UnityEngine;
/// <summary>
/// 用在预设物体上播放声音的脚本 例如 定时炸弹一类的
/// </summary>
public class BoomAudioCtr : MonoBehaviour {

    /// <summary>
    /// 播放时间爆炸 电子音
    /// </summary>
    public void PlayClip1()
    {
        // Plays the timed bomb's beeping sound; the key must exist in AudioClipDic or the lookup
        // throws.
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/Gun/TimeBoom"]);
    }


    public void PlayBoomClip()
    {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/Boom/Boom"]);
    }
}
