/*
 * Runs one reel of a slot-style draw: a parent holding two icon sprites slides down, and each time
 * it passes a threshold it snaps back, the lower icon takes the upper icon's sprite and the upper
 * icon gets a random goods icon. StartLotteryOnClick starts a spin that slows as _moveTimer runs
 * down. After _moveTime seconds, EndLottery returns the icons to rest with _nextIconSprite in the
 * shown slot, carrying the sprite set by SetCurrentLotterySprite.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class IndianaItem : MonoBehaviour
{
    private Transform _parentTra;
    private UISprite _currentIconSprite;
    private UISprite _nextIconSprite;
    private Vector3 _parentOldPoint;
    private Vector3 _currentPoint;
    private Vector3 _nextPoint;
    private Vector3 _nextEndPoint;
    private float _moveTimer;
    private float _moveTime;

    private string _currentLotteryIconName;

    private LotteryGoods _endGoods;

    private string[] _iconNameArray;

    private void Awake()
    {
        _currentIconSprite = transform.Find("Indiana1Panel/Parent/Icon2").GetComponent<UISprite>();
        _nextIconSprite = transform.Find("Indiana1Panel/Parent/Icon1").GetComponent<UISprite>();
        _parentTra = transform.Find("Indiana1Panel/Parent").transform;
        _parentOldPoint = _parentTra.localPosition;
        _currentPoint = _currentIconSprite.transform.localPosition;
        _nextPoint = _nextIconSprite.transform.localPosition;
        _nextEndPoint = transform.Find("Indiana1Panel/Point").transform.localPosition;

        // The candidate icons are the icon names of LotterySingleton's goods, copied once here.
        _iconNameArray = new string[LotterySingleton.Instance.GoodsList.Count];
        for (int i = 0; i < _iconNameArray.Length; i++)
        {
            _iconNameArray[i] = LotterySingleton.Instance.GoodsList[i].IconName;
        }

        SetTexturePerfect();
    }

    private void Start()
    {
        _moveTime = 5;
        // Resets the time scale to 1 because both the scroll speed and WaitForSeconds run on
        // scaled time.
        Time.timeScale = 1;
        EndLottery();
    }

    private void Update()
    {
        if (_moveTimer > 0)
        {
            _moveTimer -= Time.deltaTime;
            // Speed is proportional to the time left, so the reel decelerates; with _moveTime 5 it
            // starts at 5 units per second and stops as the timer reaches 0.
            _parentTra.Translate(Vector3.down * _moveTimer * Time.deltaTime);

            // Once the parent has moved down to local y -98 or lower, it jumps back and the
            // sprites shift by one, so the scroll looks endless.
            if (_parentTra.localPosition.y <= -98)
            {
                _parentTra.localPosition = _parentOldPoint;
                _currentLotteryIconName = _currentIconSprite.spriteName;
                _nextIconSprite.spriteName = _currentLotteryIconName;
                // Random.Range with int bounds excludes the upper bound, so every index falls
                // inside the array.
                int index = Random.Range(0, _iconNameArray.Length);
                _currentIconSprite.spriteName = _iconNameArray[index];
                SetTexturePerfect();
            }
        }
    }

    public void StartLotteryOnClick()
    {
        _currentIconSprite.transform.localPosition = _nextPoint;
        _moveTimer = _moveTime;
        // EndLotteryIEtor ends the spin after _moveTime seconds, about when the timer itself
        // reaches 0.
        StartCoroutine("EndLotteryIEtor");

    }

    private void EndLottery()
    {
        _parentTra.localPosition = _parentOldPoint;
        _currentIconSprite.transform.localPosition = _nextEndPoint;
        _nextIconSprite.transform.localPosition = _currentPoint;
        _moveTimer = 0;
        SetTexturePerfect();
    }

    private IEnumerator EndLotteryIEtor()
    {
        yield return new WaitForSeconds(_moveTime);
        EndLottery();
    }

    public void SetCurrentLotterySprite(string _strName)
    {
        _nextIconSprite.spriteName = _strName;
        SetTexturePerfect();
    }

    /// <summary>
    /// Returns the spin length: 0 before Start runs and 5 after it.
    /// </summary>
    public float GetTimer()
    {
        return _moveTime;
    }

    private void SetTexturePerfect()
    {
        _currentIconSprite.MakePixelPerfect();
        _nextIconSprite.MakePixelPerfect();
    }
}
