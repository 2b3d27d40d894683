using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class GunTests
{
    private const string Hud = "UI Root/GunModelWidget(Clone)/";
    private readonly ITestOutputHelper _out;

    public GunTests(ITestOutputHelper output)
    {
        _out = output;
    }

    /// <summary>Boots and starts the level as the prop card does, through the loading screen.</summary>
    private static GameManager StartLevel(int level)
    {
        Program.Boot(null);
        GameManager gm = GameManager.Instance;
        gm.SelectedMatchLevel = level;
        gm.SelectedMatchLevelType = eMatchLevelType.Normal;
        gm.SelectedMatch = GameSingleton.Instance.dicNormalMatchChapter[level];
        gm.StartMatchLevel(gm.SelectedMatchLevel, gm.SelectedMatchLevelType, gm.SelectedMatch);
        Program.Run("wait 3.5");
        Program.Run("aim \"UI Root/LoadingScenesWidget\"");
        return gm;
    }

    /// <summary>Level 1: the car part driven to its finish, which starts the gun part.</summary>
    private static GameManager EnterGunPart()
    {
        GameManager gm = StartLevel(1);
        Program.Run("wait 4");
        Program.Run("tap \"UI Root/TheCarModeUICourseWidget(Clone)/Btn\"");
        Program.Run("move JMM_A_03(Clone) 0 0 248");
        Program.Run("wait 6");
        return gm;
    }

    /// <summary>Shoots the first live NPC in the head until it falls.</summary>
    private static void KillOne(GameManager gm)
    {
        NPCController npc = gm.GunModeCtrl.AllNPCController.Find(n => !n.IsDead);
        Host.Aimed = npc.transform.FindChild("Head").gameObject;
        while (!npc.IsDead)
        {
            Host.Press();
        }
    }

    [Fact]
    public void Explore()
    {
        GameManager gm = EnterGunPart();
        _out.WriteLine(gm.GunModeCtrl.GmStatusController.CurrentStatus.StatusType.ToString());
        for (int i = 0; i < 7; i++)
        {
            while (gm.GunModeCtrl.AllNPCController.Find(n => !n.IsDead) == null)
            {
                Host.Step();
            }
            KillOne(gm);
            _out.WriteLine(i + " " + GunController.Instance.KillNPCNum + " " + gm.PlayerScore + " " + Time.time);
        }
        Program.Run("wait 3");
        _out.WriteLine(Application.loadedLevelName);
        _out.WriteLine(HeroEntity.Instance.GetHeroMatchInfoByMatchLevel(1, eMatchLevelType.Normal).IsFirstMatchOK.ToString());
    }
}
