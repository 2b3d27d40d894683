/*
 * Exposes one method that plays the gun score clip from SoundSingleton's clip dictionary.
 */
using UnityEngine;
/// <summary>
/// 碰撞枪械得分音效
/// </summary>
public class GameBox_AddScores_AudioCtr : MonoBehaviour {

    public void PlayClip()
    {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/Gun/GunAddScore"]);
    }
}
