// Stand-in for the iTween tweening plug-in: each call adds an iTween component that runs its tween over time and sends its callbacks by name.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInCubic,
        easeOutCubic,
        easeOutSine
    }

    private enum Kind
    {
        Value,
        Move,
        Rotate,
        RotateBy,
        Shake,
        Fade
    }

    private const string CameraFadeName = "iTween Camera Fade";
    private static GameObject _cameraFade;
    private static float _cameraFadeAmount;

    private Kind _kind;
    private Hashtable _args;
    private float _time = 1f;
    private float _delay;
    private bool _ignoreTimeScale;
    private float _elapsed;
    private float _lastRealTime;
    private bool _begun;
    private bool _done;
    private int _frames;
    // Start and end of the tween; ValueTo keeps floats in x.
    private Vector3 _from;
    private Vector3 _to;
    private bool _isVector;
    private Vector3[] _path;

    public static Hashtable Hash(params object[] args)
    {
        // An odd trailing argument is dropped silently here, whereas iTween's Hash logs an error
        // for an odd count.
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Value, args);
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Move, args);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Rotate, args);
    }

    /// <summary>Turns by amount whole turns (x360 degrees) about the local axes.</summary>
    public static void RotateBy(GameObject target, Vector3 amount, float time)
    {
        Launch(target, Kind.RotateBy, Hash("amount", amount, "time", time));
    }

    public static void ShakeRotation(GameObject target, Vector3 amount, float time)
    {
        Launch(target, Kind.Shake, Hash("amount", amount, "time", time));
    }

    /// <summary>Makes the screen-fade object once; CameraFadeTo tweens its amount.</summary>
    public static void CameraFadeAdd()
    {
        if (_cameraFade == null)
        {
            // This object only carries the fade amount and draws nothing, whereas iTween's fade
            // object shows a texture over the screen.
            _cameraFade = new GameObject(CameraFadeName);
            _cameraFadeAmount = 0f;
        }
    }

    /// <summary>Does nothing (no callback either) when CameraFadeAdd has not made the fade object.</summary>
    public static void CameraFadeTo(Hashtable args)
    {
        if (_cameraFade != null)
        {
            Launch(_cameraFade, Kind.Fade, args);
        }
    }

    private static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween._kind = kind;
        tween._args = args;
        if (args.Contains("time"))
        {
            tween._time = Convert.ToSingle(args["time"]);
        }
        if (args.Contains("delay"))
        {
            tween._delay = Convert.ToSingle(args["delay"]);
        }
        tween._ignoreTimeScale = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
        tween._lastRealTime = Time.realtimeSinceStartup;
    }

    private void Update()
    {
        if (_done || _args == null)
        {
            return;
        }
        float now = Time.realtimeSinceStartup;
        _elapsed += _ignoreTimeScale ? now - _lastRealTime : Time.deltaTime;
        _lastRealTime = now;
        if (_elapsed < _delay)
        {
            return;
        }
        if (!_begun)
        {
            _begun = true;
            // No onstart callback is sent here, unlike in iTween.
            Begin();
        }
        float t = _time > 0f ? (_elapsed - _delay) / _time : 1f;
        if (t >= 1f)
        {
            t = 1f;
            _done = true;
        }
        Apply(t);
        _frames++;
        if (_done)
        {
            Complete();
        }
    }

    /// <summary>Takes the start values when the tween starts running.</summary>
    private void Begin()
    {
        Transform tr = transform;
        switch (_kind)
        {
            case Kind.Value:
                object from = _args["from"];
                object to = _args["to"];
                _isVector = from is Vector3;
                _from = _isVector ? (Vector3)from : new Vector3(Convert.ToSingle(from), 0f, 0f);
                _to = _isVector ? (Vector3)to : new Vector3(Convert.ToSingle(to), 0f, 0f);
                break;
            case Kind.Move:
                _from = tr.position;
                if (_args.Contains("path"))
                {
                    Vector3[] points = (Vector3[])_args["path"];
                    bool moveToPath = !_args.Contains("movetopath") || (bool)_args["movetopath"];
                    _path = new Vector3[points.Length + (moveToPath ? 1 : 0)];
                    _path[0] = _from;
                    Array.Copy(points, 0, _path, moveToPath ? 1 : 0, points.Length);
                }
                else
                {
                    _to = (Vector3)_args["position"];
                }
                break;
            case Kind.Rotate:
                _from = tr.eulerAngles;
                Vector3 goal = (Vector3)_args["rotation"];
                _to = new Vector3(_from.x + Turn(goal.x - _from.x), _from.y + Turn(goal.y - _from.y), _from.z + Turn(goal.z - _from.z));
                break;
            case Kind.RotateBy:
                _from = tr.localEulerAngles;
                _to = _from + (Vector3)_args["amount"] * 360f;
                break;
            case Kind.Shake:
                _from = tr.localEulerAngles;
                _to = (Vector3)_args["amount"];
                break;
            case Kind.Fade:
                _from = new Vector3(_cameraFadeAmount, 0f, 0f);
                _to = new Vector3(Convert.ToSingle(_args["amount"]), 0f, 0f);
                break;
        }
    }

    private void Apply(float t)
    {
        Transform tr = transform;
        // The last step gives the exact end value.
        Vector3 value = t >= 1f ? _to : _from + (_to - _from) * t;
        switch (_kind)
        {
            case Kind.Value:
                GameObject updateTarget = Target("onupdatetarget");
                if (_args.Contains("onupdate") && updateTarget != null)
                {
                    object sent = _isVector ? (object)value : value.x;
                    updateTarget.SendMessage((string)_args["onupdate"], sent, SendMessageOptions.DontRequireReceiver);
                }
                break;
            case Kind.Move:
                tr.position = _path != null ? OnPath(t) : value;
                break;
            case Kind.Rotate:
                tr.eulerAngles = value;
                break;
            case Kind.RotateBy:
                tr.localEulerAngles = value;
                break;
            case Kind.Shake:
                // Swings to alternate sides with a shrinking size, then comes back to rest.
                float side = (_frames % 2 == 0 ? 1f : -1f) * (1f - t);
                // iTween picks a random offset within the amount instead of this fixed
                // alternation.
                tr.localEulerAngles = _done ? _from : _from + _to * side;
                break;
            case Kind.Fade:
                _cameraFadeAmount = value.x;
                break;
        }
    }

    /// <summary>Walks the points in straight lines, each leg taking an equal share of the time.</summary>
    private Vector3 OnPath(float t)
    {
        int legs = _path.Length - 1;
        if (legs < 1)
        {
            return _path[0];
        }
        float at = t * legs;
        int leg = Math.Min((int)at, legs - 1);
        // Legs are straight lines here, whereas iTween moves along a curve through the points.
        return _path[leg] + (_path[leg + 1] - _path[leg]) * (at - leg);
    }

    private void Complete()
    {
        GameObject completeTarget = Target("oncompletetarget");
        if (_args.Contains("oncomplete") && completeTarget != null)
        {
            completeTarget.SendMessage((string)_args["oncomplete"], _args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
        }
        Destroy(this);
    }

    private GameObject Target(string key)
    {
        return _args.Contains(key) ? (GameObject)_args[key] : gameObject;
    }

    private static float Turn(float degrees)
    {
        degrees %= 360f;
        return degrees > 180f ? degrees - 360f : degrees < -180f ? degrees + 360f : degrees;
    }
}
