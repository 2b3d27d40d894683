/*
 * Checks the menu economy end to end: daily sign-in rewards, task rewards, a saved game read back
 * by a new HeroEntity, and the weapon bank's upgrades, purchases and gun choice. The constructor
 * boots with no prefs file and steps one frame before every test. Tests then call PaySingleton,
 * TaskSingleton and SignedSingleton directly or tap UI paths through Host, and compare balances
 * and PlayerPrefs keys. Holding maps a reward type to the balance it changes, so the sign-in test
 * needs no branch of its own.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Sign-in, tasks, the weapon bank and the player's saved state, through the menu as the game boots it.
/// HeroEntity and the other singletons outlive a test, so each test sets the balances it counts on.
/// </summary>
public class EconomyTests
{
    private readonly HeroEntity _hero;
    private readonly PaySingleton _pay = PaySingleton.Instance;

    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own boot and first frame.
    /// </summary>
    public EconomyTests()
    {
        Program.Boot(null);
        Host.Step();
        // Read after the boot and step, so _hero is the instance that this boot left.
        _hero = HeroEntity.Instance;
    }

    /// <summary>What the player holds of a reward's kind (the prop for a prop reward).</summary>
    internal static int Holding(eEntityType type, PropEntity prop)
    {
        HeroEntity hero = HeroEntity.Instance;
        switch (type)
        {
            case eEntityType.CopperCoin:
                return hero.CopperCoin;
            case eEntityType.GoldCoin:
                return hero.GoldCoin;
            case eEntityType.Diammon:
                return hero.Diamond;
            // Every other type, prop rewards included, reads the prop. Prop is only used on this
            // branch, so it may be null for coin and diamond rewards.
            default:
                return prop.Count;
        }
    }

    [Fact]
    public void SignInIsPaidOnceADay()
    {
        // An earlier test may have claimed today in this process: read the fresh prefs, start again.
        SignedSingleton signed = SignedSingleton.Instance;
        signed.InitSignedInDataInfo();
        Program.Boot(null);
        Host.Step(2);
        // Today's entry must be read before the claim, because afterwards the peek gives another
        // entry (checked below).
        SignedEntity today = signed.GetMySignedPeek();
        PropEntity prop = _hero.MyPropList.Find(p => p.ePropName == today.ePropName);
        int before = Holding(today.EntityType, prop);
        int signIns = _hero.SignINCount;

        string claim = "UI Root/SignedInWidget(Clone)/SignedInSpriteBg/SingedInItem1";
        // The claim is tapped twice. Both taps must report a hit, but only one reward, one sign-in
        // count and one flag may follow.
        Assert.True(Host.Tap(claim));
        Assert.True(Host.Tap(claim));
        Assert.Equal(before + today.Count, Holding(today.EntityType, prop));
        Assert.Equal(signIns + 1, _hero.SignINCount);
        Assert.True(today.isGet);
        Assert.NotSame(today, signed.GetMySignedPeek());
        // Both the key suffix and the stored value are today's date in yyyyMMdd form.
        string day = DateTime.Now.ToString("yyyyMMdd");
        Assert.Equal(day, PlayerPrefs.GetString("Signed_RealData_" + day));
    }

    [Fact]
    public void FinishedTaskIsCountedAndPaidOnce()
    {
        TaskSingleton tasks = TaskSingleton.Instance;
        // The kill-count task in the first group is reset and the kill count set to 0, so the
        // first claim must fail.
        TaskEntity kill = Array.Find(tasks.MyTaskEntityList[0], t => t.ConditionType == eConditionType.eKillNPCNum);
        kill.IsFinshed = false;
        kill.IsGetReward = false;
        _hero.KillNPCCount = 0;
        int finished = tasks.GetPlayerFinshTaskNum();
        Assert.False(tasks.GetRewardTask(kill));

        // Reaching FullConditionNum kills makes the task count as finished: one more than before.
        _hero.KillNPCCount = kill.FullConditionNum;
        Assert.Equal(finished + 1, tasks.GetPlayerFinshTaskNum());
        int copper = _hero.CopperCoin;
        // The claim pays RewardNum copper once and a second claim fails. A paid task no longer
        // counts as finished, so the count goes back to its first value.
        Assert.True(tasks.GetRewardTask(kill));
        Assert.False(tasks.GetRewardTask(kill));
        Assert.Equal(copper + kill.RewardNum, _hero.CopperCoin);
        Assert.Equal(finished, tasks.GetPlayerFinshTaskNum());
        // The paid flag is saved under this key as 1.
        Assert.Equal(1, PlayerPrefs.GetInt("Task_IsGetRewarded_03"));
    }

    [Fact]
    public void SavedStateComesBackAtTheNextStart()
    {
        string file = Path.GetTempFileName();
        try
        {
            Program.Boot(file);
            // Copper is zeroed before the buys, so the balances read afterwards are the ones the
            // new HeroEntity must show.
            _hero.CopperCoin = 0;
            _pay.GetCopper(5000);
            _pay.GetGold(700);
            CarEntity car = _hero.GetCarEntity("JMM_A_04");
            car.IsPlayerGeted = false;
            car.Level = 0;
            // eLostCause.None means the purchase went through.
            Assert.Equal(eLostCause.None, _pay.UseCoinBuyCar(car));
            _pay.UseCoinBuyPropNoMoney(_hero.GetPropEntity("ResName7"), 3);
            int gold = _hero.GoldCoin;
            int bombs = _hero.GetPropEntity("ResName7").Count;

            // Leaving the menu saves; the next start reads the file into a new HeroEntity. The car
            // entities are the tables' own, so forget the car first.
            Host.Reset(file);
            car.IsPlayerGeted = false;
            car.Level = 0;
            // CreateInstance with nonPublic true calls HeroEntity's parameterless constructor even
            // when it is not public, giving a fresh hero that reads the saved file.
            HeroEntity next = (HeroEntity)Activator.CreateInstance(typeof(HeroEntity), true);
            Assert.Equal(gold, next.GoldCoin);
            Assert.Equal(0, next.CopperCoin);
            Assert.True(next.GetCarEntity("JMM_A_04").IsPlayerGeted);
            Assert.Equal(1, next.GetCarEntity("JMM_A_04").Level);
            Assert.Equal(bombs, next.GetPropEntity("ResName7").Count);
        }
        finally
        {
            // Puts the host back on no prefs file even when an assert fails.
            Host.Reset(null);
            File.Delete(file);
        }
    }

    [Fact]
    public void WeaponBankUpgradesBuysAndPicksTheGunForGunMode()
    {
        const string bank = "UI Root/WeaponBankWidget(Clone)/";
        GunEntity rifle = _hero.GetGunEntity("JMC_A_01");
        GunEntity ak = _hero.GetGunEntity("JMC_A_04");
        // The rifle is owned at level 1 and in hand, and the AK is unowned. Copper equals the
        // rifle's level-2 price and gold the AK's buy price, so each step below must leave its
        // balance at 0.
        rifle.IsPlayerGeted = true;
        rifle.Level = 1;
        ak.IsPlayerGeted = false;
        ak.Level = 0;
        _hero.CurrentGun = rifle;
        _hero.CopperCoin = rifle.dicGunConfig[2].CopperCoinPrice;
        _hero.GoldCoin = ak.dicGunConfig[1].GoldCoinPrice;
        try
        {
            Assert.True(Host.Tap("UI Root/HomePageWidget(Clone)/StartBtn"));
            Program.Run("wait 1");
            Assert.True(Host.Tap("UI Root/CarParkWidget(Clone)/BottonWidget/WeaponBankBtn"));
            Assert.True(Host.Tap(bank + "BuyOrUpgradeBtn"));
            Assert.Equal(2, rifle.Level);
            Assert.Equal(0, _hero.CopperCoin);
            Assert.Contains(bank + "LevelLabel: Lv:2", Program.Run("screen"));

            // Three Next taps from the rifle reach the AK Rifle, checked by name; three Prev taps
            // later come back to the rifle.
            for (int i = 0; i < 3; i++)
            {
                Host.Tap(bank + "NextBtn");
            }
            Assert.Contains(bank + "GunNameLabel: AK Rifle", Program.Run("screen"));
            Host.Tap(bank + "BuyOrUpgradeBtn");
            // Buying needs the SureBuyPanel confirm, and the bought gun becomes CurrentGun.
            Assert.True(Host.Tap("UI Root/SureBuyPanel(Clone)/SureBtn"));
            Assert.True(ak.IsPlayerGeted);
            Assert.Equal(0, _hero.GoldCoin);
            Assert.Same(ak, _hero.CurrentGun);

            for (int i = 0; i < 3; i++)
            {
                Host.Tap(bank + "PreBtn");
            }
            // UseBtn puts the rifle back in hand and saves its ResName under
            // HeroEntity_CurrentGun.
            Assert.True(Host.Tap(bank + "UseBtn"));
            Assert.Same(rifle, _hero.CurrentGun);
            Assert.Equal("JMC_A_01", PlayerPrefs.GetString("HeroEntity_CurrentGun"));
        }
        finally
        {
            // HeroEntity outlives the test, so the guns go back to one owned rifle in hand.
            ak.IsPlayerGeted = false;
            ak.Level = 0;
            rifle.Level = 1;
            _hero.CurrentGun = rifle;
        }
    }
}
