/*
 * Plays one randomly chosen, looping pre-game music clip on an AudioSource added to the UI camera,
 * or disables that source when music is switched off.
 */
using UnityEngine;

public class BeforeInGameSoundCtr : MonoBehaviour {
    private AudioSource _bgSource;

    private AudioClip[] _bgClipArray;

    void Awake()
    {
        Init();
    }

    void Start()
    {
        PlayBgMusicClip();
    }

    void Init()
    {
        _bgSource = UICamera.mainCamera.gameObject.AddComponent<AudioSource>();
        _bgSource.loop = true;
        _bgClipArray = Resources.LoadAll<AudioClip>("AllSounds/Sounds/Music/BeforeGame");
    }

    public void PlayBgMusicClip()
    {
        // Random.Range with int arguments excludes the upper bound, so with three clips the index
        // is 0, 1 or 2; an empty folder makes the array lookup throw.
        int _index = Random.Range(0, _bgClipArray.Length);
        if (SetUpGameSingleton.Instance.IsOpenSoundMisic)
        {
            _bgSource.enabled = true;
            _bgSource.clip = _bgClipArray[_index];
            _bgSource.volume = 0.2f;
            _bgSource.Play();
        }
        else
        {
            _bgSource.enabled = false;
        }
    }

}
