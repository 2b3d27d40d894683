/*
 * Drives the lottery screen: a click on the ball button asks LotterySingleton for a draw. On
 * success it plays the lever tweens, spins the three IndianaItem reels and tells ShopWidget that
 * the draw began. After the reel spin time, RealLotteryGoods shows the drawn goods on all reels,
 * hands them to LotterySingleton, ends the draw in ShopWidget and reports the prize. A failed draw
 * opens the recharge panel with the limit that blocked it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IndianaWidget : MonoBehaviour
{
    private UISprite _indianaShowIconSprite;
    private UIButton _ballBtn;
    private UISprite _poleSprite;
    private UISprite _coinTypeSprite;
    private UILabel _priceNumLabel;
    private EventDelegate _ballDel;
    private IndianaItem _indiana1Item;
    private IndianaItem _indiana2Item;
    private IndianaItem _indiana3Item;
    private TweenPosition _tweenPos;
    private TweenScale _tweenScale;
    UISprite _ballSprite;
    /// <summary>
    /// Assigned outside this class; StartIndiana and EndIndiana are called on it, so it must be set
    /// before the first click.
    /// </summary>
    public ShopWidget ShopWidget;
    public UISprite IndianaShowIconSprite
    {
        get { return _indianaShowIconSprite; }
    }

    public UISprite CointTypeSprite
    {
        get { return _coinTypeSprite; }
    }

    public UILabel PriceNumLabel
    {
        get { return _priceNumLabel; }
    }
    private LotteryGoods _endLotteryGoods;

    private void Awake()
    {
        _indianaShowIconSprite = transform.Find("BottomWidget/IndianaShowBg/Icon").GetComponent<UISprite>();
        _ballBtn = transform.Find("BottomWidget/RightWidget/RemoteSensingBg/BallBtn").GetComponent<UIButton>();
        _ballSprite = _ballBtn.GetComponent<UISprite>();
        _poleSprite = transform.Find("BottomWidget/RightWidget/RemoteSensingBg/PoleSprite").GetComponent<UISprite>();
        _coinTypeSprite = transform.Find("BottomWidget/RightWidget/CoinTypeSprite").GetComponent<UISprite>();
        _priceNumLabel = transform.Find("BottomWidget/RightWidget/CoinTypeSprite/PriceNumLabel").GetComponent<UILabel>();
        _indiana1Item = transform.FindChild("TopBg/IndianaItem1").GetComponent<IndianaItem>();
        _indiana2Item = transform.FindChild("TopBg/IndianaItem2").GetComponent<IndianaItem>();
        _indiana3Item = transform.FindChild("TopBg/IndianaItem3").GetComponent<IndianaItem>();
        _tweenPos = transform.FindChild("BottomWidget/RightWidget/RemoteSensingBg/BallBtn").GetComponent<TweenPosition>();
        _tweenScale = transform.FindChild("BottomWidget/RightWidget/RemoteSensingBg/BallBtn").GetComponent<TweenScale>();
        _ballDel = new EventDelegate(this, "OnBallClick");
        _ballBtn.onClick.Add(_ballDel);

    }

    private void OnBallClick()
    {
        NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/Click"]);
        LotteryArgs args = LotterySingleton.Instance.IndianaOnClickMethod();
        // Cause None means the draw already succeeded and args.LotteryGood holds the prize.
        if (args.LostCause == eLostCause.None)
        {
            _tweenPos.PlayForward();
            _tweenScale.PlayForward();
            // The button stays disabled until RealLotteryGoods re-enables it after the prize is
            // shown, while the grey tint clears after 0.5 seconds.
            _ballBtn.enabled = false;
            _ballSprite.color = Color.gray;
            StartCoroutine("WaitTimeToBackToOld");
            NGUITools.PlaySound(SoundSingleton.Instance.AudioClipDic["AllSounds/BeforeInGameSounds/LUCK2"]);
            _indiana1Item.StartLotteryOnClick();
            _indiana2Item.StartLotteryOnClick();
            _indiana3Item.StartLotteryOnClick();
            ShopWidget.StartIndiana();

            // The string form of StartCoroutine passes the prize as the coroutine's single
            // argument.
            StartCoroutine("RealLotteryGoods", args.LotteryGood);
        }
        else if (args.LostCause == eLostCause.eDiammonLimit)
        {
            // Each limit cause opens the recharge panel in its matching mode; any other failure
            // opens it with None.
            BeforeInGameController.Instance.ShowBPanel("UI/BeforeInGame/IsInRechargePanel", eDiammonOrGoldLimit.eDiammonLimit);
            return;
        }
        else if (args.LostCause == eLostCause.eGoldCoinLimit)
        {
            BeforeInGameController.Instance.ShowBPanel("UI/BeforeInGame/IsInRechargePanel", eDiammonOrGoldLimit.eGoldLimit);
            return;
        }
        else
        {
            BeforeInGameController.Instance.ShowBPanel("UI/BeforeInGame/IsInRechargePanel", eDiammonOrGoldLimit.None);
        }
    }
    /// <summary>
    /// Sets the prize icon as the next sprite on all three reels, which EndLottery places in the
    /// visible slot; the field holds the goods only during the LotterySingleton call.
    /// </summary>
    public void DesignLotteryGoods(LotteryGoods _LotteryGoods)
    {
        _endLotteryGoods = _LotteryGoods;
        _indiana1Item.SetCurrentLotterySprite(_LotteryGoods.IconName);
        _indiana2Item.SetCurrentLotterySprite(_LotteryGoods.IconName);
        _indiana3Item.SetCurrentLotterySprite(_LotteryGoods.IconName);
        LotterySingleton.Instance.GetGoodEntityByLotterGoods(_endLotteryGoods);
        _endLotteryGoods = null;
    }
    IEnumerator RealLotteryGoods(LotteryGoods _LotteryGoods)
    {
        // Waits the same length as the reels' own spin, read from the first reel, so the result
        // appears as they stop.
        yield return new WaitForSeconds(_indiana1Item.GetTimer());
        DesignLotteryGoods(_LotteryGoods);
        ShopWidget.EndIndiana();
        InfoSingleton.Instance.Add("Congratulations, you've got:" + _LotteryGoods.LotteryGoodName + " *" + _LotteryGoods.Count);
        _ballBtn.enabled = true;
    }

    IEnumerator WaitTimeToBackToOld()
    {
        // The ball tweens reverse after half a second, independent of the reel spin.
        yield return new WaitForSeconds(0.5f);
        _tweenPos.PlayReverse();
        _tweenScale.PlayReverse();
        _ballSprite.color = Color.white;
    }
}
