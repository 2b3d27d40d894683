/*
 * Exercises the shop by driving the running game through text commands, as a player would. `Tap`
 * sends a "tap" command and fails unless it is echoed back. `Screen` returns a text dump whose
 * "path: label" entries the tests search. Each test boots the game, sets the hero's gold or
 * diamonds, and navigates to a shop page. It then checks both the `HeroEntity` singleton and the
 * dump. Singletons, `PlayerPrefs` and the billing flag persist between tests, so tests restore
 * what they change.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The shop (props, recharge, gift packs, lottery), opened from the garage's top bar as a player does.
/// HeroEntity outlives a test, so each test sets the money it counts on.
/// </summary>
public class ShopTests
{
    /// <summary>
    /// Scene hierarchy paths, each constant built by extending the one before.
    /// </summary>
    private const string Shop = "UI Root/ShopWidget(Clone)/Bg/";
    private const string Right = Shop + "RightWidget/";
    private const string Recharge = Right + "RechargeWidget(Clone)/";
    private const string Ball = Right + "IndianaWidget(Clone)/BottomWidget/RightWidget/RemoteSensingBg/BallBtn";
    private const string SureBuy = "UI Root/SureBuyPanel(Clone)/SureBtn";

    private readonly HeroEntity _hero;

    /// <summary>
    /// Waits one second after booting so the scene exists before the hero singleton is read.
    /// </summary>
    public ShopTests()
    {
        Program.Boot(null);
        Host.Wait(1f);
        _hero = HeroEntity.Instance;
    }

    /// <summary>Home page start button into the garage, then the top bar's shop button.</summary>
    private static void OpenShop()
    {
        Tap("UI Root/HomePageWidget(Clone)/StartBtn");
        Tap("UI Root/TopWidget/ShopBtn");
        Host.Wait(0.5f);
    }

    private static void Tap(string path)
    {
        // Requiring the exact echo makes a wrong or unreachable path fail at the tap itself rather
        // than at a later assertion.
        Assert.Equal("tapped " + path, Program.Run("tap \"" + path + "\""));
    }

    private static string Screen()
    {
        return Program.Run("screen");
    }

    [Fact]
    public void PropShopBuysTheChosenBasketWithGold()
    {
        _hero.GoldCoin = 1000;
        PropEntity first = _hero.MyPropList[0];
        PropEntity second = _hero.MyPropList[1];
        int firstCount = first.Count;
        int secondCount = second.Count;
        // Two of the first prop and one of the second: with prices 100 and 50 this is 250, leaving
        // 750 of the 1000 gold.
        int price = 2 * first.GoldCoinPrice + second.GoldCoinPrice;
        OpenShop();

        string page = Right + "PropWidget(Clone)/Scroll View/Grid/ShopPropPageItem(Clone)/";
        Tap(page + "Item1/AddBtn");
        Tap(page + "Item1/AddBtn");
        Tap(page + "Item2/AddBtn");
        Assert.Contains("PropWidget(Clone)/NumLabel: " + price, Screen());
        Tap(Right + "PropWidget(Clone)/BuyBtn");

        Assert.Equal(1000 - price, _hero.GoldCoin);
        Assert.Equal(firstCount + 2, first.Count);
        Assert.Equal(secondCount + 1, second.Count);
        // Only the first prop's line in the reward message is checked.
        Assert.Contains("Congratulations, you've got:" + first.Name + "*2", Screen());

        // One coin short of a single unit, so the purchase must leave gold and counts untouched.
        _hero.GoldCoin = first.GoldCoinPrice - 1;
        Tap(page + "Item1/AddBtn");
        Tap(Right + "PropWidget(Clone)/BuyBtn");
        Assert.Equal(first.GoldCoinPrice - 1, _hero.GoldCoin);
        Assert.Equal(firstCount + 2, first.Count);
        Assert.Contains("Fail:Lack of gold Coins", Screen());
    }

    [Fact]
    public void RechargeExchangesDiamondsForGoldButMoneyStaysUnpaid()
    {
        _hero.GoldCoin = 0;
        // Exactly the diamonds the first exchange costs, so a successful exchange leaves zero.
        _hero.Diamond = GameConstant.DiammonUseAddGoldArray[0];
        OpenShop();
        Tap(Shop + "LeftWidget/RechargeBtn");

        Tap(Recharge + "Items/Gold0");
        Tap(Recharge + "BuyBtn");
        Assert.Contains("SureBuyPanel(Clone)/NameLabel: " + GameConstant.GoldAddArray[0] + "Coin", Screen());
        Tap(SureBuy);
        Assert.Equal(GameConstant.GoldAddArray[0], _hero.GoldCoin);
        Assert.Equal(0, _hero.Diamond);
        Assert.Contains("TopWidget/GoldCoinLabel: " + GameConstant.GoldAddArray[0], Screen());

        // The real-money item goes through billing, which fails while `TestPaySucceeds` is false,
        // so diamonds stay zero.
        Tap(Recharge + "Items/Rmb0");
        Tap(Recharge + "BuyBtn");
        Tap(SureBuy);
        Assert.Equal(0, _hero.Diamond);
        Assert.Contains("InfoMessage: Fail:Lack of gold Coins", Screen());
        Assert.DoesNotContain("SureBuyPanel", Screen());
    }

    [Fact]
    public void GiftPackIsBoughtOnlyWhenBillingPaysAndThenShowsBought()
    {
        // The weapon bank's gift-only gun opens the gift page on that gun's pack.
        GunEntity tesla = _hero.MyGunList.Find(g => g.Name == "Tesla Gun");
        tesla.IsPlayerGeted = false;
        tesla.Level = 0;
        Tap("UI Root/HomePageWidget(Clone)/StartBtn");
        Tap("UI Root/CarParkWidget(Clone)/BottonWidget/WeaponBankBtn");
        // Steps through at most ten guns; if the name never appears, the buy button acts on
        // whatever gun is shown.
        for (int i = 0; i < 10 && !Screen().Contains("GunNameLabel: Tesla Gun"); i++)
        {
            Tap("UI Root/WeaponBankWidget(Clone)/NextBtn");
        }
        Tap("UI Root/WeaponBankWidget(Clone)/BuyOrUpgradeBtn");
        Host.Wait(0.5f);
        GiftPackEntity pack = null;
        // Every pack's name must be listed, and the pack whose gun shares the Tesla resource name
        // is kept, with the last match winning.
        foreach (GiftPackEntity each in GameSingleton.Instance.dicGiftEntity.Values)
        {
            Assert.Contains("GiftNameLabel: " + each.GiftName, Screen());
            pack = each.GiftGun != null && each.GiftGun.ResName == tesla.ResName ? each : pack;
        }

        int gold = _hero.GoldCoin;
        Tap(Right + "GiftsWidget(Clone)/BuyBtn");
        Assert.Contains("SureBuyPanel(Clone)/NameLabel: " + pack.GiftName, Screen());
        // Billing fails here, so gold stays unchanged and no bought mark appears.
        Tap(SureBuy);
        Assert.Equal(gold, _hero.GoldCoin);
        Assert.DoesNotContain("BuyedSprite", Screen());

        // The `finally` resets the singleton's flag even when a tap fails, so later tests see
        // failing billing again.
        SDKManager.Instance.TestPaySucceeds = true;
        try
        {
            Tap(Right + "GiftsWidget(Clone)/BuyBtn");
            Tap(SureBuy);
        }
        finally
        {
            SDKManager.Instance.TestPaySucceeds = false;
        }
        // The pack holds a gun: once bought it is marked and can't be bought again.
        Assert.Equal(gold + pack.GoldCoinCount, _hero.GoldCoin);
        Assert.True(tesla.IsPlayerGeted);
        // The bought mark is stored in `PlayerPrefs` under the pack's resource name.
        Assert.Equal(1, PlayerPrefs.GetInt("Key_GiftWidget_BuyedGiftResName_" + pack.ResName));
        Assert.Contains("GiftItem(Clone)/BuyedSprite: Buyed", Screen());
        Assert.DoesNotContain("GiftsWidget(Clone)/BuyBtn", Screen());
        // Restores the gun so other tests find it unowned.
        tesla.IsPlayerGeted = false;
        tesla.Level = 0;
    }

    [Fact]
    public void LotterySpinStopsTheReelsOnTheDrawnGoodsAndGrantsThem()
    {
        // Exactly the spin cost, so a spin that charges leaves zero gold.
        _hero.GoldCoin = LotterySingleton.Instance.NeedGoldCoin;
        OpenShop();
        Tap(Shop + "LeftWidget/IndianaBtn");
        Tap(Ball);
        Assert.Equal(0, _hero.GoldCoin);
        // Holdings are snapshotted in `GoodsList` order so `before[won]` lines up with the index
        // found later.
        int[] before = LotterySingleton.Instance.GoodsList.ConvertAll(Holding).ToArray();

        // Six seconds gives the reels time to stop before the dump is read.
        Host.Wait(6f);
        string screen = Screen();
        // Returns -1 if no reward message matches, which makes the next line throw.
        int won = LotterySingleton.Instance.GoodsList.FindIndex(g => screen.Contains("got:" + g.LotteryGoodName + " *" + g.Count));
        LotteryGoods goods = LotterySingleton.Instance.GoodsList[won];
        for (int i = 1; i <= 3; i++)
        {
            Assert.Contains("IndianaItem" + i + "/Indiana1Panel/Parent/Icon1: " + goods.IconName, screen);
        }
        Assert.Equal(before[won] + goods.Count, Holding(goods));
    }

    [Fact]
    public void LotteryShortOfGoldOpensTheRechargePage()
    {
        // One coin short, so the spin must charge nothing and show the recharge prompt.
        _hero.GoldCoin = LotterySingleton.Instance.NeedGoldCoin - 1;
        OpenShop();
        Tap(Shop + "LeftWidget/IndianaBtn");
        Tap(Ball);
        Assert.Equal(LotterySingleton.Instance.NeedGoldCoin - 1, _hero.GoldCoin);
        Assert.Contains("IsInRechargePanel(Clone)/MessageLabel: Not enough gold coins", Screen());

        Tap("UI Root/IsInRechargePanel(Clone)/SureBtn");
        Assert.Contains(Recharge + "BuyBtn", Screen());
        Assert.DoesNotContain("IndianaWidget", Screen());
    }

    private static int Holding(LotteryGoods goods)
    {
        // Looks up the prop entity by the goods' resource name and lets `EconomyTests.Holding`
        // read the amount for the goods' entity type.
        return EconomyTests.Holding(goods.EntityType, HeroEntity.Instance.GetPropEntity(goods.ResName));
    }
}
