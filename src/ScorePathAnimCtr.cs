/*
 * Flies a score label from its local position to TargetPos over one second with iTween, so
 * TargetPos must be set before Init. The label's font grows to 30 within 50 units of the target
 * and returns to 20 just before the object is destroyed.
 */
using UnityEngine;

public class ScorePathAnimCtr : MonoBehaviour {

    public Vector3 TargetPos = Vector3.zero;


    private UILabel _label;

    private float _timer = 1f;
    private int _normalSize = 20;
    private int _maxSize = 30;


    private float _nowDistance;
    private float _minDistance = 50f;

    public void Init()
    {
        _label = GetComponent<UILabel>();

        // The tween reaches its callbacks by method name, so these strings must match LerpUpdate
        // and AnimFinsh.
        iTween.ValueTo(gameObject,iTween.Hash("from",transform.localPosition,"to",TargetPos,
            "time",_timer,"easytype",iTween.EaseType.easeInCubic,"onupdate","LerpUpdate",
            "oncomplete","AnimFinsh","oncompletetarget",gameObject));
    }

    void LerpUpdate(Vector3 _Pos)
    {
        transform.localPosition = _Pos;

        _nowDistance = Vector3.Distance(transform.localPosition, TargetPos);

        if (_nowDistance < _minDistance)
        {
            _label.fontSize = _maxSize;
        }
    }
    
    void AnimFinsh()
    {
        _label.fontSize = _normalSize;
        DestroyObject(gameObject);
    }
}
