/*
 * Registers its AudioSource with All3DSoundMangener in Awake, then plays it in Start and leaves it
 * enabled only when sound effects are on, so later setting changes reach it through the manager.
 */
using UnityEngine;
/// <summary>
/// 挂在所有需要发出射击声音的特效上
/// </summary>
public class Sound3DCtr : MonoBehaviour {

    [HideInInspector]
    public AudioSource MyAudioSource;

    void Awake()
    {
        MyAudioSource = GetComponent<AudioSource>();
        All3DSoundMangener.Instance.Add3DSound(this);
    }

    void Start()
    {
        MyAudioSource.Play();
        MyAudioSource.enabled = SetUpGameSingleton.Instance.IsOpenSoundEffect;
    }
}
