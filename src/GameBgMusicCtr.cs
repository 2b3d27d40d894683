/*
 * Holds one persistent music AudioSource and switches it between randomly picked looping clips for
 * the pre-game and in-game phases, which are loaded from Resources once in Init. Init must be
 * called before any Play method, because it sets the static Instance, keeps the object across
 * scene loads and creates the source. Each play call first checks the music setting and otherwise
 * disables the source.
 */
using UnityEngine;

public class GameBgMusicCtr : MonoBehaviour {

    public static GameBgMusicCtr Instance;
    private AudioSource _audioSource;
    private AudioClip[] _beforeGameClipArray;
    private AudioClip[] _inGameClipArray;

    public void Init()
    {
        Instance = this;
        DontDestroyOnLoad(this.gameObject);
        _audioSource = this.gameObject.AddComponent<AudioSource>();
        _audioSource.playOnAwake = false;
        _beforeGameClipArray = Resources.LoadAll<AudioClip>("AllSounds/Sounds/Music/BeforeGame");
        _inGameClipArray = Resources.LoadAll<AudioClip>("AllSounds/Sounds/Music/InGame");
    }

    public void PlayBeforeGameMusic()
    {
        if (SetUpGameSingleton.Instance.IsOpenSoundMisic)
        {
            _audioSource.enabled = true;
            // If the clip folder is empty, Length is 0, Random.Range returns 0, and the array
            // lookup below throws.
            int _index = Random.Range(0, _beforeGameClipArray.Length);

            _audioSource.loop = true;
            // Stopping, assigning the new clip and calling Play restarts the source on the newly
            // picked track.
            _audioSource.Stop();
            _audioSource.clip = _beforeGameClipArray[_index];
            _audioSource.Play();
        }
        else
        {
            _audioSource.enabled = false;
        }
    }

    public void PlayInGameMusic()
    {
        if (SetUpGameSingleton.Instance.IsOpenSoundMisic)
        {
            _audioSource.enabled = true;
            int _index = Random.Range(0, _inGameClipArray.Length);

            _audioSource.loop = true;
            _audioSource.Stop();
            _audioSource.clip = _inGameClipArray[_index];
            _audioSource.Play();
        }
        else
        {
            _audioSource.enabled = false;
        }
    }

    public void PlayLoadMusic()
    {
        if (SetUpGameSingleton.Instance.IsOpenSoundMisic)
        {
            _audioSource.enabled = false;
        }
        else
        {
            _audioSource.enabled = false;
        }
    }
}
