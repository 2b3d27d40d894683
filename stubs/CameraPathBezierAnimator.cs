// Stand-in for the Camera Path plug-in's CameraPathBezierAnimator: plays its path over pathTime, moving the target, then fires AnimationFinished.
using System;
using UnityEngine;

public class CameraPathBezierAnimator : MonoBehaviour
{
    public enum modes
    {
        once
    }

    public Transform animationTarget;
    public bool isCamera;
    public modes mode = modes.once;
    public float pathTime = 10f;

    private bool _playing;
    private float _percentage;

    public event Action AnimationFinished;

    public void Play()
    {
        _playing = true;
        _percentage = 0f;
        Place();
    }

    private void Update()
    {
        if (!_playing)
        {
            return;
        }
        _percentage = pathTime > 0f ? _percentage + Time.deltaTime / pathTime : 1f;
        if (_percentage >= 1f)
        {
            _percentage = 1f;
            _playing = false;
        }
        Place();
        if (!_playing && AnimationFinished != null)
        {
            AnimationFinished();
        }
    }

    /// <summary>
    /// The path's control points are this object's children, in order; the target goes along them
    /// in straight lines, each leg an equal share. Without two points the target stays where it is.
    /// </summary>
    private void Place()
    {
        int legs = transform.childCount - 1;
        if (animationTarget == null || legs < 1)
        {
            return;
        }
        float at = _percentage * legs;
        int leg = Math.Min((int)at, legs - 1);
        Vector3 from = transform.GetChild(leg).position;
        animationTarget.position = from + (transform.GetChild(leg + 1).position - from) * (at - leg);
    }
}
