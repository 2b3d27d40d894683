using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GunTests
{
    private const string Hud = "UI Root/GunModelWidget(Clone)/";

    /// <summary>Boots, lets the test set the player up, then starts the normal level as the prop card does and goes
    /// through the loading screen.</summary>
    private static GameManager StartLevel(int level, System.Action setUp = null)
    {
        Program.Boot(null);
        setUp?.Invoke();
        GameManager gm = GameManager.Instance;
        gm.StartMatchLevel(level, eMatchLevelType.Normal, GameSingleton.Instance.dicNormalMatchChapter[level]);
        Program.Run("wait 3.5");
        Program.Run("aim \"UI Root/LoadingScenesWidget\"");
        return gm;
    }

    /// <summary>A level that starts in gun mode: its opening camera move, then the first tutorial step skipped.</summary>
    private static GameManager EnterGunLevel(int level, System.Action setUp = null)
    {
        GameManager gm = StartLevel(level, setUp);
        Program.Run("wait 4");
        Program.Run("tap \"UI Root/TheNPCShowCourseWidget(Clone)/Btn\"");
        return gm;
    }

    /// <summary>The player owns exactly these guns, at level 1, the first in hand, and no spare ammo (the hero and the
    /// tables live on across boots, and other tests buy guns).</summary>
    private static void Arm(params string[] guns)
    {
        foreach (GunEntity gun in HeroEntity.Instance.MyGunList)
        {
            gun.IsPlayerGeted = System.Array.IndexOf(guns, gun.ResName) >= 0;
            gun.Level = gun.IsPlayerGeted ? 1 : 0;
        }
        HeroEntity.Instance.CurrentGun = HeroEntity.Instance.GetGunEntity(guns[0]);
        HeroEntity.Instance.BackShotCount = 0;
    }

    /// <summary>The first live NPC (of that kind), once there is one.</summary>
    private static NPCController WaitForNpc(GameManager gm, eNPCType? type = null)
    {
        System.Predicate<NPCController> live = n => !n.IsDead && (type == null || n.MyNPCEntity.NPCType == type);
        while (gm.GunModeCtrl.AllNPCController.Find(live) == null)
        {
            Host.Step();
        }
        return gm.GunModeCtrl.AllNPCController.Find(live);
    }

    /// <summary>Aims at the next NPC's head and fires until it falls.</summary>
    private static void KillOne(GameManager gm)
    {
        NPCController npc = WaitForNpc(gm);
        Host.Aimed = npc.transform.FindChild("Head").gameObject;
        while (!npc.IsDead)
        {
            Host.Press();
        }
    }

    /// <summary>The NPC walks up to the player (the host moves it, as "move" does) and its attack clip reaches its
    /// event (dead NPCs of the same name may still lie there, so it goes by the object, not its path).</summary>
    private static void Attack(GameManager gm, NPCController npc)
    {
        Vector3 player = gm.GameCamera.transform.position;
        npc.transform.position = new Vector3(player.x, 0f, player.z + 1f);
        Program.Run("wait 0.3");
        Assert.True(Host.AnimationEvent(npc.gameObject, "Attack"));
    }

    [Fact]
    public void GunPartShootsHeadAndBodyReloadsChangesGunTakesHitsAndPassesOnItsKills()
    {
        // Level 1 plays its car part, then its gun part; the player owns a second gun. A gun change keeps the M4's
        // rounds in its table row.
        GunConfig m4 = GameSingleton.Instance.dicGunEntity["JMC_A_01"].dicGunConfig[1];
        int rounds = m4.Cartridge;
        try
        {
            GunPart(rounds);
        }
        finally
        {
            m4.Cartridge = rounds;
            Arm("JMC_A_01");
        }
    }

    private static void GunPart(int rounds)
    {
        GameManager gm = StartLevel(1, () => Arm("JMC_A_01", "JMC_A_04"));
        Program.Run("wait 4");
        Program.Run("tap \"UI Root/TheCarModeUICourseWidget(Clone)/Btn\"");
        Program.Run("move JMM_A_03(Clone) 0 0 248");
        Program.Run("wait 6");
        Assert.Equal(eGameStatus.Gaming, gm.GunModeCtrl.GmStatusController.CurrentStatus.StatusType);
        Assert.Equal("JMC_A_01", GunController.Instance.CurrentGunEntity.ResName);
        string screen = Program.Run("screen");
        Assert.Contains("BulletNumLabel: 30", screen);
        Assert.Contains("BulletAddNumLabel: +" + (rounds - 30), screen);

        NPCController npc = WaitForNpc(gm);
        int hp = npc.MyNPCEntity.RedValue;
        int score = gm.PlayerScore;
        Program.Run("aim \"NPCGroup/" + npc.name + "\"");
        Assert.Equal(hp - 20, npc.MyNPCEntity.RedValue);
        Program.Run("aim \"NPCGroup/" + npc.name + "/Head\"");
        Assert.True(npc.IsDead);
        Program.Run("wait 0.5");
        Assert.Equal(1, gm.TheLevelAllKillNPCCount);
        Assert.Equal(score + npc.MyNPCEntity.Score, gm.PlayerScore);
        screen = Program.Run("screen");
        Assert.Contains("PassGameNumLabel: 1/7", screen);
        Assert.Contains("BulletNumLabel: 28", screen);

        Program.Run("tap \"" + Hud + "BottomWidget/ChangeGunBtn\"");
        Program.Run("wait 1");
        screen = Program.Run("screen");
        Assert.Contains("BulletNumLabel: 30", screen);
        Assert.Contains("BulletAddNumLabel: +" + (rounds - 32), screen);

        Program.Run("tap \"" + Hud + "BottomWidget/NextBtn\"");
        Assert.Equal("JMC_A_04", HeroEntity.Instance.CurrentGun.ResName);
        Assert.Equal(25, GunController.Instance.Attack);

        int full = gm.CurrentCarConfig.RedValue;
        npc = WaitForNpc(gm);
        Attack(gm, npc);
        Assert.Contains("HpSilderWidget/Label: " + (full - npc.MyNPCEntity.Harm) + "/" + full, Program.Run("screen"));

        for (int i = 1; i < 7; i++)
        {
            KillOne(gm);
        }
        Program.Run("wait 3");
        Assert.Equal("BeforeInGame", Application.loadedLevelName);
        Assert.True(HeroEntity.Instance.GetHeroMatchInfoByMatchLevel(1, eMatchLevelType.Normal).IsFirstMatchOK);
    }

    [Fact]
    public void TimerBombSlowTimeArmorAndSpareAmmoThenDeathFailsTheLevel()
    {
        GameManager gm = EnterGunLevel(4, () =>
        {
            Arm("JMC_A_01");
            foreach (ePropName name in new[] { ePropName.eTimerBoom, ePropName.eAbilityIntensive, ePropName.eAddHp })
            {
                PaySingleton.Instance.UseCoinBuyPropNoMoney(GameSingleton.Instance.dicPropEntity[name], 1);
            }
            HeroEntity.Instance.AddSelectProp(HeroEntity.Instance.MyPropList.Find(p => p.ePropName == ePropName.eAddHp));
            HeroEntity.Instance.GoldCoin = 1000;
        });
        Program.Run("wait 6");
        Assert.Contains("HpPropSilderWidget/Label: 200/200", Program.Run("screen"));

        // The armor takes a zombie's hit.
        NPCController npc = WaitForNpc(gm, eNPCType.Normal);
        Attack(gm, npc);
        string screen = Program.Run("screen");
        Assert.Contains("HpSilderWidget/Label: " + gm.CurrentCarConfig.RedValue + "/", screen);
        Assert.Contains("HpPropSilderWidget/Label: " + (200 - npc.MyNPCEntity.Harm) + "/200", screen);

        // The bomb blows up every NPC on the field when its time is up.
        List<NPCController> field = new List<NPCController>(gm.GunModeCtrl.AllNPCController);
        PropEntity bomb = HeroEntity.Instance.MyPropList.Find(p => p.ePropName == ePropName.eTimerBoom);
        int bombs = bomb.Count;
        int score = gm.PlayerScore;
        field.ForEach(n => score += n.MyNPCEntity.Score);
        Program.Run("tap \"" + Hud + "BottomWidget/Prop1Bg\"");
        Assert.Contains("Prop1Bg/Num: " + (bombs - 1), Program.Run("screen"));
        Program.Run("wait 3.5");
        Assert.True(field.TrueForAll(n => n.IsDead));
        Assert.Equal(field.Count, GunController.Instance.KillNPCNum);
        Assert.Equal(score, gm.PlayerScore);

        // The ability slows time for its 5 s.
        Program.Run("tap \"" + Hud + "BottomWidget/Prop2Bg\"");
        Assert.Equal(0.5f, Time.timeScale);
        Program.Run("wait 10.5");
        Assert.Equal(1f, Time.timeScale);

        // Tapping the spare-ammo count buys an ammo pack.
        Program.Run("tap \"" + Hud + "BottomWidget/BulletHeroNumLabel\"");
        Assert.Equal(950, HeroEntity.Instance.GoldCoin);
        Assert.Contains("BulletHeroNumLabel: +30", Program.Run("screen"));

        npc = WaitForNpc(gm, eNPCType.Normal);
        Attack(gm, npc);
        while (Host.Find("UI Root/ReliveLifePanel(Clone)") == null)
        {
            Assert.True(Host.AnimationEvent(npc.gameObject, "Attack"));
        }
        Program.Run("tap \"UI Root/ReliveLifePanel(Clone)/Bg/NoBtn\"");
        Program.Run("wait 0.1");
        Assert.Equal("BeforeInGame", Application.loadedLevelName);
        Assert.True(gm.IsShowPropSelectWidget);
        Assert.False(HeroEntity.Instance.GetHeroMatchInfoByMatchLevel(4, eMatchLevelType.Normal).IsFirstMatchOK);
    }

    [Fact]
    public void GunWithoutSpareAmmoAtTheStartShowsItsRoundsAndTheBuyHint()
    {
        var errors = new List<string>();
        System.Action<string> log = line => errors.Add(line);
        Host.Log += log;
        // The rounds a gun change left in the M4 earlier in the session: its last magazine, no spare.
        GunConfig config = GameSingleton.Instance.dicGunEntity["JMC_A_01"].dicGunConfig[1];
        int cartridge = config.Cartridge;
        config.Cartridge = config.ChangeCartridge;
        try
        {
            EnterGunLevel(4, () => Arm("JMC_A_01"));
            Program.Run("wait 2");
        }
        finally
        {
            Host.Log -= log;
            config.Cartridge = cartridge;
        }
        Assert.True(errors.TrueForAll(e => !e.StartsWith("Error")), string.Join("\n", errors));
        string screen = Program.Run("screen");
        Assert.Contains("BulletNumLabel: 30", screen);
        Assert.Contains("BottomWidget/ShowCanBuyLabel", screen);

        // Fired dry, a held trigger only tries to reload; the crosshair the hold brings up goes with the release.
        Host.Aimed = null;
        while (GunController.Instance.GunCurrentBulletNum > 0)
        {
            Host.Press();
        }
        Program.Run("wait 1.1");
        Host.Press(25);
        Program.Run("wait 1");
        Assert.Null(Host.Find("UI Root/GunShootIcon/Normal"));
    }

    [Fact]
    public void RemoteNPCRocketScoresWhenShotDownButNotWhenItHitsThePlayer()
    {
        Program.Boot(null);
        Arm("JMC_A_01");
        GameManager gm = GameManager.Instance;
        gm.StartMatchLevel(1, eMatchLevelType.GunEndLess, GameSingleton.Instance.dicGunEndLessMatchChaper[1]);
        Program.Run("wait 3.5");
        Program.Run("aim \"UI Root/LoadingScenesWidget\"");
        Program.Run("wait 4");
        Program.Run("tap \"UI Root/TheNPCShowCourseWidget(Clone)/Btn\"");
        NPCController remote = WaitForNpc(gm);
        while (remote.MyNPCEntity.NPCType != eNPCType.Remote)
        {
            KillOne(gm);
            remote = WaitForNpc(gm);
        }
        Program.Run("wait 0.6");
        int score = gm.PlayerScore;
        string hp = "HpSilderWidget/Label: " + gm.CurrentCarConfig.RedValue + "/";

        // A rocket fired from afar is shot down in flight.
        string path = "NPCGroup/" + remote.name;
        Assert.True(Host.AnimationEvent(remote.gameObject, "Attack"));
        GameBox_RemoteNPCWeapon rocket = gm.GunModeCtrl.AllNPCWeapon[0];
        Program.Run("aim \"" + path + "/WeaponPoint/" + rocket.name + "\"");
        Assert.Empty(gm.GunModeCtrl.AllNPCWeapon);
        Assert.Equal(score + rocket.MyGameBoxEntity.Score, gm.PlayerScore);
        Assert.Contains(hp, Program.Run("screen"));

        // One fired from close by hits: it costs HP and scores nothing.
        Attack(gm, remote);
        Assert.Equal(score + rocket.MyGameBoxEntity.Score, gm.PlayerScore);
        Assert.DoesNotContain(hp, Program.Run("screen"));
    }

    [Fact]
    public void KillTargetPassesToTheCarPartOnceThoughAnotherNPCFallsBeforeThePass()
    {
        // Level 4 plays its gun part first: 7 kills pass to the car part after a short slow motion.
        GameManager gm = EnterGunLevel(4, () => Arm("JMC_A_01"));
        for (int i = 1; i < 7; i++)
        {
            KillOne(gm);
        }
        System.Predicate<NPCController> live = n => !n.IsDead;
        while (gm.GunModeCtrl.AllNPCController.FindAll(live).Count < 2)
        {
            Host.Step();
        }
        NPCController last = gm.GunModeCtrl.AllNPCController.FindAll(live)[0];
        NPCController next = gm.GunModeCtrl.AllNPCController.FindAll(live)[1];
        Host.Aimed = next.gameObject;
        while (next.MyNPCEntity.RedValue > GunController.Instance.Attack)
        {
            Host.Press();
        }
        Host.Aimed = last.transform.FindChild("Head").gameObject;
        while (!last.IsDead)
        {
            Host.Press();
        }
        Assert.Equal(0.3f, Time.timeScale);

        // The eighth NPC falls after time runs normally again, before the pass.
        while (Time.timeScale < 1f)
        {
            Host.Step();
        }
        Host.Aimed = next.gameObject;
        Host.Press();
        Assert.True(next.IsDead);
        Program.Run("wait 1");
        Assert.NotNull(gm.CarModeCtrl);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void CarModeNPCsCountOnceWhenTheCarOrMachineGunBulletsHitThemAgain()
    {
        // Level 5's car part runs the Hit route, five NPCs of 60 HP; the machine gun's bullets take 30 each.
        GameManager gm = StartLevel(5, () =>
        {
            PaySingleton.Instance.UseCoinBuyPropNoMoney(GameSingleton.Instance.dicPropEntity[ePropName.eMachineGun], 1);
            HeroEntity.Instance.CurrentCar = GameSingleton.Instance.dicCarEntity["JMM_A_03"];
            HeroEntity.Instance.CurrentCar.Level = 1;
        });
        Program.Run("wait 4");
        Program.Run("tap \"UI Root/TheCarModeUICourseWidget(Clone)/Btn\"");
        int score = gm.PlayerScore;
        const string npc = "JM01_A/Parent/JMS_A_01(Clone)";

        // The car runs into the first NPC, and again before it is removed.
        Program.Run("touch JMM_A_03(Clone)/Body " + npc);
        Program.Run("touch JMM_A_03(Clone)/Body " + npc);
        Assert.Equal(1, gm.TheLevelAllKillNPCCount);
        Assert.Equal(score + 10, gm.PlayerScore);

        // Two bullets kill the second; a third finds it dead.
        Program.Run("tap \"UI Root/CarModelWidget(Clone)/BottomWidget/Prop2Bg\"");
        Program.Run("wait 1");
        for (int i = 0; i < 3; i++)
        {
            Program.Run("touch DorraNexPool/BulletGroup/Bullet " + npc + "#2");
        }
        Assert.Equal(2, gm.TheLevelAllKillNPCCount);
        Assert.Equal(score + 20, gm.PlayerScore);
    }
}
