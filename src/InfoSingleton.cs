using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The short messages the screens show ("Congratulations, you've got:..."): each one is a label
/// under the UI Root, the newest at the bottom, that stays a while, fades out and goes. Quit
/// clears them all at once.
/// </summary>
public class InfoSingleton
{
    public static readonly InfoSingleton Instance = new InfoSingleton();

    /// <summary>
    /// At most this many messages show; a new one beyond it pushes the oldest out.
    /// </summary>
    private const int MaxCount = 5;
    private const float ShowTime = 2f;
    private const float FadeTime = 1f;
    private const float LineHeight = 40f;
    private const int LabelDepth = 100;

    private List<UILabel> _labelList = new List<UILabel>();

    private InfoSingleton()
    {
    }

    public void Add(string _Message)
    {
        Add(_Message, Color.white);
    }

    public void Add(string[] _Messages)
    {
        for (int i = 0; i < _Messages.Length; i++)
        {
            Add(_Messages[i], Color.white);
        }
    }

    public void Add(string _Message, Color _Color)
    {
        // Labels die with their scene's UI Root; the dead ones are dropped first.
        _labelList.RemoveAll(l => l == null);
        while (_labelList.Count >= MaxCount)
        {
            RemoveLabel(_labelList[0]);
        }

        GameObject tempGo = new GameObject("InfoMessage");
        tempGo.transform.parent = GameObject.Find("UI Root").transform;
        tempGo.transform.localScale = Vector3.one;
        UILabel tempLabel = tempGo.AddComponent<UILabel>();
        tempLabel.text = _Message;
        tempLabel.color = _Color;
        tempLabel.depth = LabelDepth;

        TweenAlpha tempTween = tempGo.AddComponent<TweenAlpha>();
        tempTween.from = 1f;
        tempTween.to = 0f;
        tempTween.delay = ShowTime;
        tempTween.duration = FadeTime;
        tempTween.onFinished.Add(new EventDelegate(() => RemoveLabel(tempLabel)));

        _labelList.Add(tempLabel);
        UpdateLabelPos();
    }

    /// <summary>
    /// Takes every message off the screen (a screen opens or closes).
    /// </summary>
    public void Quit()
    {
        foreach (UILabel tempLabel in _labelList)
        {
            if (tempLabel != null)
            {
                Object.Destroy(tempLabel.gameObject);
            }
        }
        _labelList.Clear();
    }

    private void RemoveLabel(UILabel _Label)
    {
        _labelList.Remove(_Label);
        if (_Label != null)
        {
            Object.Destroy(_Label.gameObject);
        }
        UpdateLabelPos();
    }

    /// <summary>
    /// The newest message sits at the centre line and the older ones one line above each other.
    /// </summary>
    private void UpdateLabelPos()
    {
        for (int i = 0; i < _labelList.Count; i++)
        {
            if (_labelList[i] != null)
            {
                _labelList[i].transform.localPosition = new Vector3(0f, (_labelList.Count - 1 - i) * LineHeight, 0f);
            }
        }
    }
}
