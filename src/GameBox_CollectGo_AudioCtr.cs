/*
 * Plays the shared car collect clip from SoundSingleton on each PlayClip call.
 */
using UnityEngine;

public class GameBox_CollectGo_AudioCtr : MonoBehaviour {

    public void PlayClip()
    {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/Sounds/Car/Car_CollectGo"]);
    }
}
