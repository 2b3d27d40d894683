/*
 * Caches the GameObject's legacy Animation component when Start runs, alongside a stored default
 * clip name.
 */
using UnityEngine;

public class RPGHangerAnimCtr : MonoBehaviour
{
    private Animation _anim;

    private string _defaultClipName = "Take 001";

    private void Start()
    {
        _anim = animation;
    }

    public void PlayAnimOne()
    {

    }

    public void PlayAnimLoop()
    {

    }
}
