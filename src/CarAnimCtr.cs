/*
 * Finds the RPG child object under the current car's model and collects its Animation components,
 * hiding the object when it has any. StartPlayRPGAnim shows the object and runs the Play coroutine
 * for each Animation. Play advances each clip by hand from real elapsed time and samples it every
 * frame, so the clips move independently of Time.timeScale. When a non-looping clip ends, Play
 * passes the prop entity to the supplied callback. Without any animations, the callback runs at
 * once instead.
 */
using UnityEngine;
using System.Collections;

public class CarAnimCtr : MonoBehaviour
{
    private CarEntity _currentEntity;

    private GameObject _rpgGo;
    private UnityEngine.Animation[] _animArray;

    private bool _isHaveAnim;
    private string _defaultAnimClipStr = "Take 001";
    // Use this for initialization
    void Start()
    {
         // The path is built from the current car's ResName, so HeroEntity.Instance.CurrentCar
         // must already be set when Start runs.
         _rpgGo = transform.FindChild(HeroEntity.Instance.CurrentCar.ResName + "/Hanger/JMM_A_RPG/JMM_A_RPG").gameObject;
         _animArray = _rpgGo.GetComponentsInChildren<Animation>();
        if (_animArray.Length < 1)
        {
            _isHaveAnim = false;
        }
        else
        {
            _isHaveAnim = true;
            // Only an object that has animations is hidden here; one without them stays as it is
            // until StartPlayRPGAnim hides it.
            _rpgGo.gameObject.SetActive(false);
        }
    }

    public void StartPlayRPGAnim(System.Action<PropEntity> _Action, PropEntity _PropEntity)
    {
        if (_isHaveAnim)
        {
            // Shown first: the coroutine plays and samples its first frame at once, which an
            // inactive object would not do.
            if (!_rpgGo.activeSelf)
            {
                _rpgGo.gameObject.SetActive(true);
            }
            foreach (Animation anim in _animArray)
            {
                // Each Animation gets its own coroutine, and each finished non-looping one invokes
                // _Action, so several Animation components mean several callback calls.
                StartCoroutine(Play(anim, anim.clip.name, false, _Action, _PropEntity));
                anim[_defaultAnimClipStr].speed = 1;
                anim[_defaultAnimClipStr].time = 0;
            }
        }
        else
        {
            _rpgGo.gameObject.SetActive(false);

            // No clips to wait for, so the prop callback fires immediately.
            _Action.Invoke(_PropEntity);
        }
    }

    public void EndPlayRPGAnim()
    {
       
        _rpgGo.gameObject.SetActive(false);
    }

    IEnumerator Play(Animation animation, string clipName, bool useTimeScale, System.Action<PropEntity> _Action=null, PropEntity _PropEntity=null)
    {
        if (!useTimeScale)
        {
            AnimationState _currState = animation[clipName];

            bool isPlaying = true;
            float _startTime = 0.0f;
            float _progressTime = 0.0f;
            float _timeAtLastFrame = 0.0f;
            float _timeAtCurrentFrame = 0.0f;
            float deltaTime = 0.0f;

            animation.Play(clipName);
            _timeAtLastFrame = Time.realtimeSinceStartup;
            while (isPlaying)
            {
                _timeAtCurrentFrame = Time.realtimeSinceStartup;
                // realtimeSinceStartup is not affected by Time.timeScale, so the clip keeps
                // advancing even when game time is slowed or paused.
                deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
                _timeAtLastFrame = _timeAtCurrentFrame;

                _progressTime += deltaTime;
                // For example, 0.5 s of progress on a 2 s clip gives normalizedTime 0.25.
                _currState.normalizedTime = _progressTime / _currState.length;
                animation.Sample();

                if (_progressTime >= _currState.length)
                {
                    // Only Loop restarts the clip; every other wrap mode ends the loop and leads
                    // to the callback.
                    if (_currState.wrapMode != WrapMode.Loop) //PingPong,Default,Once,Loop,ClampForever,
                    {
                        isPlaying = false;//不循环
                    }
                    else
                    {
                        // Resetting to zero drops whatever time ran past the clip's length.
                        _progressTime = 0.0f;
                    }
                }
               
                yield return new WaitForEndOfFrame();
                
            }
            if (_Action!=null)
            {
                _Action.Invoke(_PropEntity);
            }
            yield return null;
        }
        else
        {
            // With useTimeScale set, the clip just plays on game time and no callback is invoked;
            // the call above always passes false.
            animation.Play(clipName);
        }

    }
}
