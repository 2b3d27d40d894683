/// <summary>
/// The game's door to the ad and billing SDKs, which are not rebuilt here: ads are loaded and
/// shown as no-ops, and a money purchase answers unpaid (SureBuyPanel gets eRMBLimit, as for a
/// failed payment). Only a test may set TestPaySucceeds to make a purchase pay.
/// </summary>
public class SDKManager
{
    public static readonly SDKManager Instance = new SDKManager();

    /// <summary>
    /// For tests only: when true, a purchase succeeds and PaySingleton's success callback runs.
    /// The game never sets it.
    /// </summary>
    public bool TestPaySucceeds;

    private SDKManager()
    {
    }

    /// <summary>
    /// Loads an interstitial ad for a later ShowAdMob (no ad SDK: nothing to do).
    /// </summary>
    public void LoadAdmob(eAdMobType _Type)
    {
    }

    /// <summary>
    /// Shows the ad loaded for that moment (no ad SDK: nothing to do).
    /// </summary>
    public void ShowAdMob(eAdMobType _Type)
    {
    }

    /// <summary>
    /// Shows or hides the banner ad (no ad SDK: nothing to do).
    /// </summary>
    public void ShowOrHideLandAds(bool _IsShow)
    {
    }

    /// <summary>
    /// Buys the product of a pay point with real money.
    /// </summary>
    public void UseRMBBuyGoods(string _MoneyPoint)
    {
        if (TestPaySucceeds)
        {
            GiftPackEntity tempGift = MoneyPointSingleton.Instance.GetGiftByMoneyPoint(_MoneyPoint);
            int tempDiammon = MoneyPointSingleton.Instance.GetDiammonByMoneyPoint(_MoneyPoint);
            if (tempGift != null)
            {
                PaySingleton.Instance.GetRMBSuccessBackToGift(tempGift);
                return;
            }
            if (tempDiammon > 0)
            {
                PaySingleton.Instance.GetRMBSuccessBackToDiammon(tempDiammon);
                return;
            }
        }

        if (SureBuyPanel.Instance != null)
        {
            SureBuyPanel.Instance.CallBack(eLostCause.eRMBLimit);
        }
    }
}
