/*
 * Plays whole normal levels through a scripted host: each test boots the program, fixes the hero's
 * car, starts a level and then drives it with text commands (wait, aim, tap, touch, move, screen)
 * passed to Program.Run. It asserts scene names, GameManager counters, hero coins and HUD text
 * from the screen dump. StartLevel stops once the loading scene is up; EnterLevel goes on through
 * loading, the opening camera move and the tutorial step, and checks that the car mode is Gaming,
 * which is where most tests begin. State lives in shared singletons, PlayerPrefs and
 * Time.timeScale, so the pause test puts back the button controller setting it turned off.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Path prefix of the car HUD under the UI root; tests append child paths such as
    /// TopWidget/PauseBtn or BottomWidget/Prop1Bg to reach its buttons.
    /// </summary>
    private const string Hud = "UI Root/CarModelWidget(Clone)/";
    private const string Car = "JMM_A_03(Clone)";
    /// <summary>
    /// Given as the first object of every touch command, so each contact is made from the car's
    /// Body child.
    /// </summary>
    private const string Body = "JMM_A_03(Clone)/Body";

    /// <summary>Boots, picks the normal level as the map select does and starts it as the prop card does.</summary>
    private static GameManager StartLevel(int level)
    {
        // Boots with no prefs file, unlike the menu test that boots from a temporary one.
        Program.Boot(null);
        // The car and its level are fixed so the HP and score figures the tests assert do not
        // depend on what the hero owned before.
        HeroEntity.Instance.CurrentCar = GameSingleton.Instance.dicCarEntity["JMM_A_03"];
        HeroEntity.Instance.CurrentCar.Level = 1;
        GameManager gm = GameManager.Instance;
        gm.SelectedMatchLevel = level;
        gm.SelectedMatchLevelType = eMatchLevelType.Normal;
        // Chapter data is looked up with the same level number, so the three Selected fields agree
        // when StartMatchLevel is handed them.
        gm.SelectedMatch = GameSingleton.Instance.dicNormalMatchChapter[level];
        gm.StartMatchLevel(gm.SelectedMatchLevel, gm.SelectedMatchLevelType, gm.SelectedMatch);
        // One host step lets the start request run, so callers already find DynLoadingScenes
        // loaded on return.
        Host.Step();
        return gm;
    }

    /// <summary>Through the loading screen and the opening camera move; skips the car HUD's tutorial step when it shows.</summary>
    private static GameManager EnterLevel(int level)
    {
        GameManager gm = StartLevel(level);
        // Waits out the loading bar before pressing the loading widget; the second wait covers the
        // opening camera move before the tutorial step is tapped away.
        Program.Run("wait 3.5");
        Program.Run("aim \"UI Root/LoadingScenesWidget\"");
        Program.Run("wait 4");
        Program.Run("tap \"UI Root/TheCarModeUICourseWidget(Clone)/Btn\"");
        // Checking Gaming here makes a broken entry sequence fail inside EnterLevel rather than in
        // a later assertion.
        Assert.Equal(eGameStatus.Gaming, gm.CarModeCtrl.GmStatusController.CurrentStatus.StatusType);
        return gm;
    }

    [Fact]
    public void LoadingBarFillsAndOnlyAPressAfterEntersTheLevel()
    {
        StartLevel(1);
        // A press made right at the start does not end the loading scene early: it is still up at
        // 2.5 seconds, and the level scene is in by 3.5.
        Program.Run("aim \"UI Root/LoadingScenesWidget\"");
        Assert.Equal("DynLoadingScenes", Application.loadedLevelName);
        Program.Run("wait 2.5");
        Assert.Equal("DynLoadingScenes", Application.loadedLevelName);
        Program.Run("wait 1");
        Assert.Equal("JM01_A", Application.loadedLevelName);

        // Second run without pressing; StartLevel boots again, so the load starts over.
        StartLevel(1);
        Assert.Equal("DynLoadingScenes", Application.loadedLevelName);
        Program.Run("wait 1");
        float part = Host.Find("UI Root/LoadingScenesWidget/Slider").GetComponent<UISlider>().value;
        // After one second the bar is partway, between 0.2 and 0.5 of full.
        Assert.InRange(part, 0.2f, 0.5f);

        // With no press the loading scene is still up four seconds in and its prompt label shows;
        // the screen dump lists labels as "label" followed by their path.
        Program.Run("wait 3");
        Assert.Equal("DynLoadingScenes", Application.loadedLevelName);
        Assert.Contains("label UI Root/LoadingScenesWidget/Label", Program.Run("screen"));

        // A single press now loads the level at once, with the car mode controller created and the
        // car at the origin.
        Program.Run("aim \"UI Root/LoadingScenesWidget\"");
        Assert.Equal("JM01_A", Application.loadedLevelName);
        Assert.NotNull(GameManager.Instance.CarModeCtrl);
        Assert.Equal(Vector3.zero, Host.Find(Car).transform.position);
    }

    [Fact]
    public void CarModeScoresBoxesObstaclesAndNPCsAndTheCollectFinishFails()
    {
        // Level 3 is used rather than level 1, whose finish the pass test reaches with a single
        // box.
        GameManager gm = EnterLevel(3);
        Assert.NotNull(Host.Find(Car).GetComponent<CarController>());
        Assert.Contains("HpSilderWidget/Label: 300/300", Program.Run("screen"));

        // Each touch bumps one counter: goods for the collect box, obstacles for the big stone,
        // kills for the JMS_A_01 NPC.
        Program.Run("touch " + Body + " JM01_A/Parent/GameBox_CollectGo(Clone)");
        Assert.Equal(1, gm.TheLevelHitGoodsNum);
        Program.Run("touch " + Body + " JM01_A/Parent/GameBox_BigStoneObstacle(Clone)");
        Assert.Equal(1, gm.TheLevelHitObstacleNum);
        Program.Run("touch " + Body + " JM01_A/Parent/JMS_A_01(Clone)");
        Assert.Equal(1, gm.TheLevelAllKillNPCCount);
        string screen = Program.Run("screen");
        // Together the three contacts cost 20 HP and bring the score to 60.
        Assert.Contains("HpSilderWidget/Label: 280/300", screen);
        Assert.Contains("LabelScoreNum: 60", screen);

        // One box of the three the collect part asks: the finish fails the level.
        Program.Run("move " + Car + " 0 0 248");
        // Two seconds let the finish resolve; the failed level returns to BeforeInGame with prop
        // select flagged and the first-pass flag left false.
        Program.Run("wait 2");
        Assert.Equal("BeforeInGame", Application.loadedLevelName);
        Assert.True(gm.IsShowPropSelectWidget);
        Assert.False(HeroEntity.Instance.GetHeroMatchInfoByMatchLevel(3, eMatchLevelType.Normal).IsFirstMatchOK);
    }

    [Fact]
    public void PassedLevelKeepsItsScoreOpensTheNextAndReopensTheLevelSelect()
    {
        GameManager gm = EnterLevel(1);
        // Copper balance before the run, so the payout can be checked to equal the level score
        // exactly.
        int copper = HeroEntity.Instance.CopperCoin;
        Program.Run("touch " + Body + " JM01_A/Parent/GameBox_CollectGo(Clone)");
        Program.Run("move " + Car + " 0 0 248");
        Program.Run("wait 2");
        // The speed part passed: the level goes on in gun mode, whose end (issue 8) is its PassGame call.
        Assert.Null(gm.CarModeCtrl);
        Assert.NotNull(gm.GunModeCtrl);
        // The score is read before PassGame so the payout and the stored high score can be
        // compared with it.
        int score = gm.PlayerScore;
        Assert.True(score > 20);
        gm.PassGame();
        Host.Step();

        Assert.Equal("BeforeInGame", Application.loadedLevelName);
        HeroMatchInfo info = HeroEntity.Instance.GetHeroMatchInfoByMatchLevel(1, eMatchLevelType.Normal);
        Assert.True(info.IsFirstMatchOK);
        Assert.True(info.MaxHighScores >= score);
        // Passing unlocks level 2 and pays copper equal to the score: a score of 60 raises copper
        // by 60.
        Assert.True(HeroEntity.Instance.dicNormalMatchInfo[2].IsOpenLock);
        Assert.Equal(copper + score, HeroEntity.Instance.CopperCoin);
        Assert.True(gm.IsShowMapSelectWidget);
    }

    [Fact]
    public void PauseKeepsSettingsThenContinueReplayAndBackToTheMenu()
    {
        GameManager gm = EnterLevel(1);
        // Music is recorded first because the music button flips it and PlayerPrefs must then hold
        // the opposite value.
        bool music = SetUpGameSingleton.Instance.IsOpenSoundMisic;
        Program.Run("tap \"" + Hud + "TopWidget/PauseBtn\"");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(eGameStatus.Paused, gm.CarModeCtrl.GmStatusController.CurrentStatus.StatusType);

        // The three buttons write PlayerPrefs straight away while paused: music flipped, near view
        // on, button controller off.
        Program.Run("tap \"UI Root/PauseGamePanel(Clone)/LeftWidget/MusicBtn\"");
        Program.Run("tap \"UI Root/PauseGamePanel(Clone)/LeftWidget/Near\"");
        Program.Run("tap \"UI Root/PauseGamePanel(Clone)/LeftWidget/Gra\"");
        Assert.Equal(music ? 0 : 1, PlayerPrefs.GetInt("Key_SetUp_IsOpenMusic"));
        Assert.Equal(1, PlayerPrefs.GetInt("Key_SetUp_IsNearView"));
        Assert.Equal(0, PlayerPrefs.GetInt("Key_SetUp_IsBtnController"));

        // Continue restores timeScale 1 and Gaming; with the button controller pref at 0, the HUD
        // lists no LeftBtn.
        Program.Run("tap \"UI Root/PauseGamePanel(Clone)/NewNeedWidget/ContinueGameBtn\"");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(eGameStatus.Gaming, gm.CarModeCtrl.GmStatusController.CurrentStatus.StatusType);
        Assert.DoesNotContain("LeftBtn", Program.Run("screen"));

        Program.Run("tap \"" + Hud + "TopWidget/PauseBtn\"");
        // Replay goes back through the loading scene, so the same wait, press, wait as EnterLevel
        // follows, and the car restarts at the origin.
        Program.Run("tap \"UI Root/PauseGamePanel(Clone)/LeftWidget/AgainGameBtn\"");
        Assert.Equal("DynLoadingScenes", Application.loadedLevelName);
        Program.Run("wait 3.5");
        Program.Run("aim \"UI Root/LoadingScenesWidget\"");
        Program.Run("wait 4");
        Assert.Equal(Vector3.zero, Host.Find(Car).transform.position);

        Program.Run("tap \"" + Hud + "TopWidget/PauseBtn\"");
        Program.Run("tap \"UI Root/PauseGamePanel(Clone)/RightWidget/BackGameMenuBtn\"");
        Program.Run("wait 0.1");
        Assert.Equal("BeforeInGame", Application.loadedLevelName);
        Assert.True(gm.IsShowMapSelectWidget);
        // Leaving from pause puts timeScale back to 1 instead of leaving the paused 0.
        Assert.Equal(1f, Time.timeScale);
        SetUpGameSingleton.Instance.IsBtnController = true;
    }

    [Fact]
    public void DeathOffersReviveForGoldThenGivingUpEndsTheLevel()
    {
        GameManager gm = EnterLevel(1);
        // 1000 gold covers the 500 revive price, and MinusHp(1000) is more than the car's 300 HP,
        // so the car dies.
        HeroEntity.Instance.GoldCoin = 1000;
        gm.MinusHp(1000);
        Host.Step();
        Assert.Contains("ReliveLifePanel(Clone)/Bg/LabPrice: *500", Program.Run("screen"));

        // Yes charges the price once (1000 to 500), resumes Gaming and refills HP to 300/300.
        Program.Run("tap \"UI Root/ReliveLifePanel(Clone)/Bg/YesBtn\"");
        Assert.Equal(500, HeroEntity.Instance.GoldCoin);
        Assert.Equal(eGameStatus.Gaming, gm.CarModeCtrl.GmStatusController.CurrentStatus.StatusType);
        Assert.Contains("HpSilderWidget/Label: 300/300", Program.Run("screen"));

        gm.MinusHp(1000);
        Host.Step();
        // After a second death No gives up: gold stays 500 and the game returns to BeforeInGame
        // with prop select flagged.
        Program.Run("tap \"UI Root/ReliveLifePanel(Clone)/Bg/NoBtn\"");
        Program.Run("wait 0.1");
        Assert.Equal("BeforeInGame", Application.loadedLevelName);
        Assert.Equal(500, HeroEntity.Instance.GoldCoin);
        Assert.True(gm.IsShowPropSelectWidget);
    }

    [Fact]
    public void ReviveOfferWithoutTheGoldLeadsToTheGiftShop()
    {
        GameManager gm = EnterLevel(1);
        // 100 gold is below the 500 price, so the panel shows its Bg1 variant without the paying
        // Yes button.
        HeroEntity.Instance.GoldCoin = 100;
        gm.MinusHp(1000);
        Host.Step();
        Assert.DoesNotContain("Bg/YesBtn", Program.Run("screen"));
        // This Yes leaves the level for the gift widget and charges nothing.
        Program.Run("tap \"UI Root/ReliveLifePanel(Clone)/Bg1/YesBtn\"");
        Program.Run("wait 0.1");
        Assert.Equal("BeforeInGame", Application.loadedLevelName);
        Assert.Equal(100, HeroEntity.Instance.GoldCoin);
        Assert.True(gm.IsShowGiftWidget);
    }

    [Fact]
    public void SpeedMachineGunAndMissilePropsStartAndWearOff()
    {
        foreach (ePropName name in new[] { ePropName.eMissile, ePropName.eMachineGun, ePropName.eAddSpeed })
        {
            PaySingleton.Instance.UseCoinBuyPropNoMoney(GameSingleton.Instance.dicPropEntity[name], 1);
        }
        GameManager gm = EnterLevel(1);
        CarController car = Host.Find(Car).GetComponent<CarController>();

        // Prop3Bg is the speed prop: GetIsGod is true at once and false within 5.5 seconds.
        Program.Run("tap \"" + Hud + "BottomWidget/Prop3Bg\"");
        Assert.True(car.GetIsGod());
        Program.Run("wait 5.5");
        Assert.False(car.GetIsGod());
        // Before it wore off it cleared the map's barricade 30 units ahead.
        Assert.Equal(1, gm.TheLevelHitObstacleNum);

        // Prop2Bg, the machine gun, has bullets in flight after one second and none 14 seconds in.
        Program.Run("tap \"" + Hud + "BottomWidget/Prop2Bg\"");
        Program.Run("wait 1");
        Assert.NotEmpty(Object.FindObjectsOfType<BulletController>());
        Program.Run("wait 13");
        Assert.Empty(Object.FindObjectsOfType<BulletController>());

        // The hero's own missile entry is read, so its Count reflects each use directly.
        PropEntity missile = HeroEntity.Instance.MyPropList.Find(p => p.ePropName == ePropName.eMissile);
        int missiles = missile.Count;
        // The stone knocked away first, the NPC is all that lies ahead.
        Program.Run("touch " + Body + " JM01_A/Parent/GameBox_BigStoneObstacle(Clone)");
        Program.Run("wait 1.5");
        Program.Run("move " + Car + " -4 0 50");
        // One tap uses one missile, launches two Missile objects and slows time to 0.1 until it
        // returns to 1 within three seconds.
        Program.Run("tap \"" + Hud + "BottomWidget/Prop1Bg\"");
        Assert.Equal(missiles - 1, missile.Count);
        Assert.Equal(0.1f, Time.timeScale);
        Assert.Equal(2, Object.FindObjectsOfType<Missile>().Length);
        Program.Run("wait 3");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Host.Find("JM01_A/Parent/JMS_A_01(Clone)").GetComponent<NPCController>().IsDead);
        // Both missiles' blasts reach the NPC, which is counted once.
        Assert.Equal(1, gm.TheLevelAllKillNPCCount);
        Assert.Contains("Prop1Bg/Num: " + missile.Count, Program.Run("screen"));
    }

    [Fact]
    public void MissileFliesToTheSpawnedObstacleAhead()
    {
        // The NPC lies behind the car, the stone 25 units ahead; then the NPC, of a kind missiles
        // pass over, lies 30 units ahead and the stone, the one harmful obstacle, 60.
        foreach (string at in new[] { "0 0 85", "-4 0 50" })
        {
            // Each pass grants one missile and re-enters level 1 from a fresh boot, so the two
            // positions are tested apart.
            PaySingleton.Instance.UseCoinBuyPropNoMoney(GameSingleton.Instance.dicPropEntity[ePropName.eMissile], 1);
            GameManager gm = EnterLevel(1);
            Program.Run("move " + Car + " " + at);
            Program.Run("tap \"" + Hud + "BottomWidget/Prop1Bg\"");
            Program.Run("wait 3");
            Assert.True(gm.TheLevelHitObstacleNum > 0);
            Assert.Equal(0, gm.TheLevelAllKillNPCCount);
        }
    }

    [Fact]
    public void StuckCarResetButtonPutsItBackOnTheLastResetPoint()
    {
        EnterLevel(1);
        // Touching R0 at z 12 records that reset point; the car is then moved off to x 3, z 30.
        Program.Run("move " + Car + " 0 0 12");
        Program.Run("touch " + Body + " JM01_A/ResetPoints/R0");
        Program.Run("move " + Car + " 3 0 30");
        // The resume button appears only after five seconds; the tap reply starts with "tapped"
        // when the tap found its target.
        Assert.Null(Host.Find("UI Root/ResumeBtn(Clone)"));
        Program.Run("wait 5");
        Assert.StartsWith("tapped", Program.Run("tap \"UI Root/ResumeBtn(Clone)\""));
        // The car goes back to (0, 0, 10), the point recorded from R0.
        Assert.Equal(new Vector3(0f, 0f, 10f), Host.Find(Car).transform.position);
        // Only the button goes: the HUD stays.
        Assert.Null(Host.Find("UI Root/ResumeBtn(Clone)"));
        Assert.NotNull(Host.Find(Hud));
    }
}
