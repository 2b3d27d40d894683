/*
 * Keeps a process-wide list of the AudioSources that Sound3DCtr components register, and on
 * request sets each one's enabled flag from the current sound-effect setting.
 */
using UnityEngine;
using System.Collections.Generic;


public class All3DSoundMangener {
    private List<AudioSource> _all3DSource = new List<AudioSource>();

    public static readonly All3DSoundMangener Instance = new All3DSoundMangener();
    private All3DSoundMangener()
    {
        Init();
    }

    void Init()
    {
 
    }

    public void Add3DSound(Sound3DCtr _Ctr)
    {
        _all3DSource.Add(_Ctr.MyAudioSource);
    }

    public void UpdateAll3DSound()
    {
        // Entries are never removed, so a destroyed source throws when it is accessed; the catch
        // logs a message and the loop goes on to the next entry.
        for (int i = 0, max = _all3DSource.Count; i < max; i++)
        {
            try
            {
                _all3DSource[i].enabled = SetUpGameSingleton.Instance.IsOpenSoundEffect;
            }catch{
             Debug.Log("丢失啦");
            }
        }
    }
}
