/*
 * Plays the shared explosion clip and reports its length in seconds, so callers can wait until the
 * sound finishes.
 */
using UnityEngine;

/// <summary>
/// 导弹撞击爆炸后
/// </summary>
public class MissileAudioCtr : MonoBehaviour {

    public void PlayBoomClip()
    {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/Boom/Boom"]);
    }

    public float GetBoomClipLenth()
    {
        return SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/Boom/Boom"].length;
    }
}
