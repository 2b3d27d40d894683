// Stand-in for NGUI's NGUITools: adding children under UI objects, one-shot sounds at the UI volume, screen size.
using UnityEngine;

public static class NGUITools
{
    private static AudioSource _source;

    /// <summary>The volume of UI sounds, kept in PlayerPrefs "Sound" as NGUI keeps it.</summary>
    public static float soundVolume
    {
        get { return PlayerPrefs.GetFloat("Sound", 1f); }
        set { PlayerPrefs.SetFloat("Sound", value); }
    }

    public static Vector2 screenSize => new Vector2(Screen.width, Screen.height);

    /// <summary>A copy of the prefab (named "name(Clone)") under the parent, at its origin, on its layer.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    public static AudioSource PlaySound(AudioClip clip)
    {
        return PlaySound(clip, 1f);
    }

    /// <summary>Plays the clip once on a source of its own on the UI camera, unless there is no clip or no volume.</summary>
    public static AudioSource PlaySound(AudioClip clip, float volume)
    {
        volume *= soundVolume;
        if (clip == null || volume <= 0.01f)
        {
            return null;
        }
        if (_source == null)
        {
            Camera cam = UICamera.mainCamera;
            if (cam == null)
            {
                return null;
            }
            _source = cam.gameObject.AddComponent<AudioSource>();
        }
        _source.PlayOneShot(clip, volume);
        return _source;
    }
}
