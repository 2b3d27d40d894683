/*
 * Checks the menus outside a level and the singletons behind them: settings kept in PlayerPrefs,
 * endless-mode cooldown clocks, the home page and garage, map and prop selection, the player file,
 * task rewards and the tutorial steps. xUnit builds a new instance per test, so the constructor's
 * Host.Reset(null) runs before each one. The assembly attribute turns off parallel runs for this
 * class and LevelTests together, since both share static singletons. OpenMapSelect and OpenGarage
 * boot and tap through the home page to reach a screen, and several tests restore the hero or task
 * data they edit.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    public MenuTests()
    {
        Host.Reset(null);
    }

    [Fact]
    public void SettingsAreSavedAndReadBack()
    {
        SetUpGameSingleton setUp = SetUpGameSingleton.Instance;
        // Get reads the settings back from PlayerPrefs; after the reset, button controller and
        // music are on.
        setUp.Get();
        Assert.True(setUp.IsBtnController);
        Assert.True(setUp.IsOpenSoundMisic);

        setUp.IsNearView = true;
        setUp.IsOpenSoundEffect = false;
        setUp.IsOpenSoundMisic = false;
        // Touch mode on makes both IsUseTouch and IsEasyTouchController read true after Get.
        setUp.IsUseTouchModeMethod(true);
        // Turning sound effects off sets NGUI's sound volume to 0.
        Assert.Equal(0f, NGUITools.soundVolume);

        // Each setter saves at once: after near view is set back to false Get reads false, and
        // writing the key directly then makes Get read true.
        setUp.IsNearView = false;
        setUp.Get();
        Assert.False(setUp.IsNearView);
        PlayerPrefs.SetInt("Key_SetUp_IsNearView", 1);
        setUp.Get();
        Assert.True(setUp.IsNearView);
        Assert.False(setUp.IsOpenSoundEffect);
        Assert.False(setUp.IsOpenSoundMisic);
        Assert.True(setUp.IsUseTouch);
        Assert.True(setUp.IsEasyTouchController);
    }

    [Fact]
    public void EndlessCooldownClocksAreSavedAndRestored()
    {
        DateTime carStart = new DateTime(2026, 12, 13, 10, 20, 30);
        // Starting the car endless cooldown stores its start time; a type never started, such as
        // Normal, reports DateTime.MaxValue.
        GameTimeCoolSingleton.Instance.StartGameTimeCd(eMatchLevelType.CarEndLess, carStart);
        Assert.Equal(carStart, GameTimeCoolSingleton.Instance.GetDateTime(eMatchLevelType.CarEndLess));
        Assert.Equal(DateTime.MaxValue, GameTimeCoolSingleton.Instance.GetDateTime(eMatchLevelType.Normal));

        // A second instance made through the non-public constructor reloads the saved time from
        // PlayerPrefs.
        GameTimeCoolSingleton restored = (GameTimeCoolSingleton)Activator.CreateInstance(typeof(GameTimeCoolSingleton), true);
        Assert.Equal(carStart, restored.GetDateTime(eMatchLevelType.CarEndLess));

        // A saved string that cannot be parsed as a date-time also reads back as
        // DateTime.MaxValue.
        PlayerPrefs.SetString("Key_GameTimeCd_GunEndLessDateTime", "2026,12");
        restored = (GameTimeCoolSingleton)Activator.CreateInstance(typeof(GameTimeCoolSingleton), true);
        Assert.Equal(DateTime.MaxValue, restored.GetDateTime(eMatchLevelType.GunEndLess));
    }


    [Fact]
    public void MenuOpensOnHomePageWithShowcaseCarTopBarAndSignIn()
    {
        // A temporary prefs file with one tab-separated entry setting Key_SetUp_IsNearView to 1,
        // which the near view check after boot confirms was loaded.
        string prefs = Path.GetTempFileName();
        File.WriteAllText(prefs, "i\tKey_SetUp_IsNearView\t1\n");
        // Sign-in data is initialised before boot; the sign-in widget's back button is then
        // expected on the home page.
        SignedSingleton.Instance.InitSignedInDataInfo();
        Program.Boot(prefs);
        Program.Run("wait 1");

        // One second after boot the main menu holds the GameManager object, the home page, the
        // first owned car under Car, and a top bar whose diamond label matches the hero.
        Assert.Equal(GameManager.MainMenuScene, Application.loadedLevelName);
        Assert.Same(GameManager.Instance.gameObject, Host.Find("GameManager"));
        Assert.NotNull(Host.Find("UI Root/HomePageWidget(Clone)/StartBtn"));
        Assert.NotNull(Host.Find("Car/" + HeroEntity.Instance.MyCarList[0].ResName + "(Clone)"));
        Assert.NotNull(Host.Find("UI Root/SignedInWidget(Clone)/SignedInSpriteBg/BackBtn"));
        Assert.Equal(HeroEntity.Instance.Diamond.ToString(), TopWidget.Instance.transform.FindChild("DiamondLabel").GetComponent<UILabel>().text);
        Assert.True(SetUpGameSingleton.Instance.IsNearView);
        // Menu music plays from the UI camera's AudioSource.
        Assert.True(UICamera.mainCamera.GetComponent<AudioSource>().isPlaying);
        File.Delete(prefs);
    }

    [Fact]
    public void LevelOneIsReachedThroughMapAndPropSelect()
    {
        // Level 2 is locked so tapping its map item can be shown to open no prop select.
        HeroEntity.Instance.dicNormalMatchInfo[2].IsOpenLock = false;
        OpenMapSelect();
        Assert.StartsWith("Chapter 1", Host.Find(MapItem + "/DesLabel").GetComponent<UILabel>().text);
        Program.Run("tap \"" + MapItem + "/Level2\"");
        Program.Run("wait 1");
        Assert.Null(Host.Find("UI Root/PropSelectWidget(Clone)"));
        Program.Run("tap \"" + MapItem + "/Level1\"");
        Program.Run("wait 1");
        // Start on the prop select loads the loading scene with level 1 of the normal type
        // selected.
        Program.Run("tap \"UI Root/PropSelectWidget(Clone)/StartBtn\"");
        Program.Run("wait 1");

        Assert.Equal("DynLoadingScenes", Application.loadedLevelName);
        Assert.Equal(1, GameManager.Instance.SelectedMatchLevel);
        Assert.Equal(eMatchLevelType.Normal, GameManager.Instance.SelectedMatchLevelType);
    }

    [Fact]
    public void PropCardBuysOneArmorThenPicksItForTheMatch()
    {
        // No armor in stock and nothing selected, so the first tap on the card has to buy.
        PropEntity armor = HeroEntity.Instance.MyPropList.Find(p => p.ePropName == ePropName.eAddHp);
        armor.Count = 0;
        HeroEntity.Instance.MySelectPropDic.Clear();
        OpenMapSelect();
        Program.Run("tap \"" + MapItem + "/Level1\"");
        Program.Run("wait 1");
        HeroEntity.Instance.GoldCoin = 1000;
        string card = "\"UI Root/PropSelectWidget(Clone)/Scroll View/Grid/PropItem_eAddHp/BuyOrUseBtn\"";
        Program.Run("tap " + card);
        Program.Run("wait 1");
        // The first tap buys one armor for 100 gold (1000 to 900) without selecting it; the second
        // selects it at no cost and the card shows 1.
        Assert.Equal(900, HeroEntity.Instance.GoldCoin);
        Assert.Equal(1, armor.Count);
        Assert.False(HeroEntity.Instance.MySelectPropDic.ContainsKey(ePropName.eAddHp));
        Program.Run("tap " + card);

        Assert.Equal(900, HeroEntity.Instance.GoldCoin);
        Assert.True(HeroEntity.Instance.MySelectPropDic.ContainsKey(ePropName.eAddHp));
        Assert.Equal("1", Host.Find("UI Root/PropSelectWidget(Clone)/Scroll View/Grid/PropItem_eAddHp/NumBG/PropNumLabel").GetComponent<UILabel>().text);
        // Put back for the other tests that share HeroEntity.
        HeroEntity.Instance.MySelectPropDic.Clear();
        armor.Count = 0;
    }

    private const string MapItem = "UI Root/MapSelectWidget(Clone)/Pages/Grid/MapItem(Clone)";

    /// <summary>From the start: home page, garage, its mode menu, the story mode button.</summary>
    private static void OpenMapSelect()
    {
        Program.Boot(null);
        Program.Run("wait 1");
        Program.Run("tap \"UI Root/HomePageWidget(Clone)/StartBtn\"");
        Program.Run("wait 1");
        Program.Run("tap \"UI Root/CarParkWidget(Clone)/BottonWidget/ModelSelectBtn\"");
        Program.Run("tap \"UI Root/CarParkWidget(Clone)/BottonWidget/GutModeBtn\"");
        Program.Run("wait 1");
    }

    private const string PlayerFile = "UI Root/PlayerFileWidget(Clone)/Bg1";

    /// <summary>From the start: home page, then the garage, with the day's sign-in closed if it shows.</summary>
    private static void OpenGarage()
    {
        Program.Boot(null);
        Program.Run("wait 1");
        Program.Run("tap \"UI Root/HomePageWidget(Clone)/StartBtn\"");
        Program.Run("wait 1");
        Program.Run("tap \"UI Root/SignedInWidget(Clone)/SignedInSpriteBg/BackBtn\"");
        Program.Run("wait 1");
    }

    [Fact]
    public void PlayerFileRefusesABannedNameAndShowsPortraitStoryAndStatistics()
    {
        HeroEntity hero = HeroEntity.Instance;
        // Known start: default name and portrait, seven kills, day 1 unlocked with no timer and
        // day 2 locked.
        hero.Name = "Player";
        hero.HeadPic = string.Empty;
        hero.KillNPCCount = 7;
        hero.dicNormalMatchInfo[1].IsOpenLock = true;
        hero.dicNormalMatchInfo[1].OpenLevelTimer = string.Empty;
        hero.dicNormalMatchInfo[2].IsOpenLock = false;
        OpenGarage();
        Program.Run("tap \"UI Root/TopWidget/HeadBtn\"");
        string head = PlayerFile + "/RightWidget/HeadWidget(Clone)";

        Program.Run("type \"" + head + "/NameInput\" bigadminboy");
        // The refused name leaves the hero as Player and the input reverts to Player; an accepted
        // name is stored as typed.
        Assert.Equal("Player", hero.Name);
        Assert.Equal("Player", Host.Find(head + "/NameInput").GetComponent<UIInput>().value);
        Program.Run("type \"" + head + "/NameInput\" Racer");
        Assert.Equal("Racer", hero.Name);
        Program.Run("tap \"" + head + "/HeadIcons/Head2\"");
        // Picking Head2 stores Head_2 and updates the portrait on the top bar too.
        Assert.Equal("Head_2", hero.HeadPic);
        Assert.Equal("Head_2", Host.Find("UI Root/TopWidget/HeadBtn").GetComponent<UISprite>().spriteName);

        Program.Run("tap \"" + PlayerFile + "/LeftWidget/PlotBtn\"");
        Transform days = Host.Find(PlayerFile + "/RightWidget/PlotWidget(Clone)/Scroll View/Grid").transform;
        // Plot rows follow the lock flags set above: row 0 reads Unlock, row 1 Not Unlock.
        Assert.Equal("Unlock", days.GetChild(0).FindChild("DayNumLabel").GetComponent<UILabel>().text);
        Assert.Equal("Not Unlock", days.GetChild(1).FindChild("DayNumLabel").GetComponent<UILabel>().text);
        Program.Run("tap \"" + PlayerFile + "/LeftWidget/StatisticsBtn\"");
        Transform rows = Host.Find(PlayerFile + "/RightWidget/StatisticsWidget(Clone)/Scroll View/Grid").transform;
        // The third statistics row shows the kill count, 7; opening statistics removes the plot
        // widget.
        Assert.Equal("Zombies Killed", rows.GetChild(2).FindChild("ShowLabel").GetComponent<UILabel>().text);
        Assert.Equal("7", rows.GetChild(2).FindChild("InfoLabel").GetComponent<UILabel>().text);
        Assert.Null(Host.Find(PlayerFile + "/RightWidget/PlotWidget(Clone)"));

        Program.Run("tap \"" + PlayerFile + "/QuitBtn\"");
        Assert.Null(Host.Find("UI Root/PlayerFileWidget(Clone)"));
        // The hero fields are reset for other tests.
        hero.Name = "Player";
        hero.HeadPic = string.Empty;
        hero.KillNPCCount = 0;
    }

    [Fact]
    public void GarageTaskBadgeCountsFinishedUnclaimedTasks()
    {
        TaskSingleton tasks = TaskSingleton.Instance;
        // MyTaskEntityList holds groups of tasks; they are flattened so every task can be changed
        // and put back.
        var all = new System.Collections.Generic.List<TaskEntity>();
        tasks.MyTaskEntityList.ForEach(all.AddRange);
        // The two flags are saved in the order of the flattened list and restored by index at the
        // end.
        var flags = all.ConvertAll(t => new[] { t.IsFinshed, t.IsGetReward });
        all.ForEach(t => t.IsFinshed = t.IsGetReward = true);
        // Every other task is finished and claimed; the kill task is not, but a kill count equal
        // to its full condition makes it the one finished unclaimed task, so the badge reads 1.
        TaskEntity kill = all.Find(t => t.ConditionType == eConditionType.eKillNPCNum);
        kill.IsFinshed = kill.IsGetReward = false;
        HeroEntity.Instance.KillNPCCount = kill.FullConditionNum;
        string badge = "UI Root/CarParkWidget(Clone)/BottonWidget/TaskBtn/TaskNumLabel";
        OpenGarage();
        Assert.Equal("1", Host.Find(badge).GetComponent<UILabel>().text);

        // The kill task is the first group's fourth row; a second tap pays nothing.
        int copper = HeroEntity.Instance.CopperCoin;
        string claim = "tap \"UI Root/TaskWidget(Clone)/TaskSpriteBg/Grid/TaskItem(Clone)#4/GetBtn\"";
        Program.Run("tap \"UI Root/CarParkWidget(Clone)/BottonWidget/TaskBtn\"");
        Program.Run(claim);
        Program.Run(claim);
        // The claim is tapped twice, yet copper rises by RewardNum only once.
        Assert.Equal(copper + kill.RewardNum, HeroEntity.Instance.CopperCoin);
        Program.Run("tap \"UI Root/TaskWidget(Clone)/TaskSpriteBg/BackBtn\"");
        Assert.NotNull(Host.Find("UI Root/CarParkWidget(Clone)/BottonWidget/TaskBtn"));
        // With nothing left to claim the task button stays but its number label is gone.
        Assert.Null(Host.Find(badge));

        HeroEntity.Instance.KillNPCCount = 0;
        for (int i = 0; i < all.Count; i++)
        {
            all[i].IsFinshed = flags[i][0];
            all[i].IsGetReward = flags[i][1];
        }
    }

    [Fact]
    public void TutorialFirstStepOpensThePlayerFileAndItsSkipEndsTheMenuCourse()
    {
        string step1 = "UI Root/ThePlayerFileBtnCourseWidget(Clone)";
        string step2 = "UI Root/TheModelSelectCourseWidget(Clone)";
        OpenGarage();
        Assert.Contains(step1 + "/Label: Welcome", Program.Run("screen"));
        // The step's own button opens the player file; closing it brings up the model-select step.
        Program.Run("tap \"" + step1 + "/PlayerFileButton\"");
        Assert.Null(Host.Find(step1));
        Program.Run("tap \"" + PlayerFile + "/QuitBtn\"");
        Assert.NotNull(Host.Find(step2));

        OpenGarage();
        // Btn skips instead: no player file opens, JumpMainMenuCourse is set, and a later trip
        // through the player file shows no next step.
        Program.Run("tap \"" + step1 + "/Btn\"");
        Assert.Null(Host.Find(step1));
        Assert.Null(Host.Find("UI Root/PlayerFileWidget(Clone)"));
        Assert.True(TutorialSingleton.Instance.JumpMainMenuCourse);
        Program.Run("tap \"UI Root/TopWidget/HeadBtn\"");
        Program.Run("tap \"" + PlayerFile + "/QuitBtn\"");
        Assert.Null(Host.Find(step2));
    }

    [Fact]
    public void TutorialStepStopsTheLevelUntilItsMaskIsTapped()
    {
        string step = "UI Root/TheCarModeUICourseWidget(Clone)";
        Program.Boot(null);
        GameManager gm = GameManager.Instance;
        // Starts level 1 directly, without fixing the car as StartLevel does.
        gm.StartMatchLevel(1, eMatchLevelType.Normal, GameSingleton.Instance.dicNormalMatchChapter[1]);
        Program.Run("wait 3.5");
        Program.Run("aim \"UI Root/LoadingScenesWidget\"");
        Program.Run("wait 4");
        // After loading, the tutorial step is up with time stopped and no car HUD yet.
        Assert.NotNull(Host.Find(step));
        Assert.Equal(0f, Time.timeScale);
        Assert.DoesNotContain("CarModelWidget", Program.Run("screen"));

        // Tapping the mask closes the step, restarts time and builds the HUD, without counting as
        // skipping the game course.
        Program.Run("aim \"" + step + "/Mask\"");
        Assert.Null(Host.Find(step));
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("CarModelWidget(Clone)/TopWidget/PauseBtn", Program.Run("screen"));
        Assert.False(TutorialSingleton.Instance.JumpGameCourse);

        // Touching the course obstacle opens the obstacle step and stops time again.
        Program.Run("touch JMM_A_03(Clone)/Body JM01_A/Course/Obstacle");
        Assert.NotNull(Host.Find("UI Root/TheObstacleCourseWidget(Clone)"));
        Assert.Equal(0f, Time.timeScale);
    }
}
