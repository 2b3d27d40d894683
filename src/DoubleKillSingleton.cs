using UnityEngine;

/// <summary>
/// Counts a run of the same kind of hits (NPC kills, with or without a head shot; collected boxes;
/// obstacles hit) that follow each other within KeepTime seconds, and from two on shows the run on
/// the HUD's "DoubleKill" label, which then fades out.
/// </summary>
public class DoubleKillSingleton
{
    public static readonly DoubleKillSingleton Instance = new DoubleKillSingleton();

    private const float KeepTime = 3f;

    private eDoubleKillType _type = eDoubleKillType.None;
    private int _count;
    private float _lastTime;
    private UILabel _label;

    private DoubleKillSingleton()
    {
    }

    public void AddDoubleNum(eDoubleKillType _Type, int _Num = 1)
    {
        if (Kind(_Type) != Kind(_type) || Time.time - _lastTime > KeepTime)
        {
            _count = 0;
        }
        _type = _Type;
        _count += _Num;
        _lastTime = Time.time;
        if (_count > 1)
        {
            Show();
        }
    }

    /// <summary>
    /// Hides the label and ends the run while the camera moves to another view.
    /// </summary>
    public void HideDoubleKillInChangeView()
    {
        _count = 0;
        if (_label != null)
        {
            _label.enabled = false;
        }
    }

    private void Show()
    {
        GameUIController _ui = GameManager.Instance.GameUIController;
        Transform _hud = _ui.CarUI != null ? _ui.CarUI.transform : _ui.GunUI.transform;
        _label = _hud.FindChild("DoubleKill").GetComponent<UILabel>();
        _label.text = "x" + _count;
        _label.enabled = true;

        TweenAlpha _tween = _label.GetComponent<TweenAlpha>();
        UILabel _fadingLabel = _label;
        _tween.from = 1f;
        _tween.to = 0f;
        _tween.duration = KeepTime;
        _tween.onFinished.Clear();
        _tween.onFinished.Add(new EventDelegate(() => _fadingLabel.enabled = false));
        _tween.ResetToBeginning();
        _tween.PlayForward();
    }

    /// <summary>
    /// A kill counts with a kill whether or not it was a head shot.
    /// </summary>
    private static eDoubleKillType Kind(eDoubleKillType _Type)
    {
        return _Type == eDoubleKillType.eKillNPCHitHead ? eDoubleKillType.eKillNPCNormal : _Type;
    }
}
