using UnityEngine;

/// <summary>
/// Base of the tutorial steps' widgets (the The*Course* scripts on the prefabs under UI/Course), shown by
/// TutorialSingleton.
/// </summary>
public class TheCourseWidget : MonoBehaviour
{
    /// <summary>
    /// Set by TutorialSingleton: a level's step (Game) keeps the game stopped while it shows.
    /// </summary>
    [HideInInspector]
    public eCourseType CourseType = eCourseType.None;

    /// <summary>
    /// True once the step has shown for _canClickTime real seconds: only then do the steps take a click on the
    /// screen, so the tap that started a step does not end it.
    /// </summary>
    protected bool _isCan = false;

    private float _canClickTime = 0.5f;
    private float _showTime = 0;
    private bool _isEnd = false;

    protected virtual void Update()
    {
        // Other code (slow motion, props) may set the time scale back while a level's step shows.
        if (CourseType == eCourseType.Game)
        {
            Time.timeScale = 0;
        }
        if (!_isCan)
        {
            _showTime += RealTime.deltaTime;
            _isCan = _showTime >= _canClickTime;
        }
    }

    /// <summary>
    /// Ends this step: the widget goes; a level's step (_IsGame) lets the game run again and shows its UI; then,
    /// unless the step's course was skipped, the step's real action (NowCourseInfo.BtnOnClick) runs.
    /// </summary>
    protected void EndCourse(bool _IsGame)
    {
        if (_isEnd)
        {
            return;
        }
        _isEnd = true;
        CourseType = eCourseType.None;
        BtnOnClick _action = TutorialSingleton.Instance.EndCourse(this, _IsGame);
        // Off at once, so its Update (a step may hide the game UI there) does not run again this frame.
        enabled = false;
        Destroy(gameObject);
        if (_IsGame)
        {
            Time.timeScale = 1;
            GameManager.Instance.GameUIController.ShowUI();
        }
        if (_action != null)
        {
            _action();
        }
    }
}
