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
        setUp.Get();
        Assert.True(setUp.IsBtnController);
        Assert.True(setUp.IsOpenSoundMisic);

        setUp.IsNearView = true;
        setUp.IsOpenSoundEffect = false;
        setUp.IsOpenSoundMisic = false;
        setUp.IsUseTouchModeMethod(true);
        Assert.Equal(0f, NGUITools.soundVolume);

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
        GameTimeCoolSingleton.Instance.StartGameTimeCd(eMatchLevelType.CarEndLess, carStart);
        Assert.Equal(carStart, GameTimeCoolSingleton.Instance.GetDateTime(eMatchLevelType.CarEndLess));
        Assert.Equal(DateTime.MaxValue, GameTimeCoolSingleton.Instance.GetDateTime(eMatchLevelType.Normal));

        GameTimeCoolSingleton restored = (GameTimeCoolSingleton)Activator.CreateInstance(typeof(GameTimeCoolSingleton), true);
        Assert.Equal(carStart, restored.GetDateTime(eMatchLevelType.CarEndLess));

        PlayerPrefs.SetString("Key_GameTimeCd_GunEndLessDateTime", "2026,12");
        restored = (GameTimeCoolSingleton)Activator.CreateInstance(typeof(GameTimeCoolSingleton), true);
        Assert.Equal(DateTime.MaxValue, restored.GetDateTime(eMatchLevelType.GunEndLess));
    }

    [Fact]
    public void NameWithBannedWordIsRefused()
    {
        Assert.False(DorraNexToolSingleton.Instance.CheckIsCanUse("bigadminboy"));
        Assert.True(DorraNexToolSingleton.Instance.CheckIsCanUse("Racer"));
    }

    [Fact]
    public void MenuOpensOnHomePageWithShowcaseCarTopBarAndSignIn()
    {
        string prefs = Path.GetTempFileName();
        File.WriteAllText(prefs, "i\tKey_SetUp_IsNearView\t1\n");
        SignedSingleton.Instance.InitSignedInDataInfo();
        Program.Boot(prefs);
        Program.Run("wait 1");

        Assert.Equal(GameManager.MainMenuScene, Application.loadedLevelName);
        Assert.Same(GameManager.Instance.gameObject, Host.Find("GameManager"));
        Assert.NotNull(Host.Find("UI Root/HomePageWidget(Clone)/StartBtn"));
        Assert.NotNull(Host.Find("Car/" + HeroEntity.Instance.MyCarList[0].ResName + "(Clone)"));
        Assert.NotNull(Host.Find("UI Root/SignedInWidget(Clone)/SignedInSpriteBg/BackBtn"));
        Assert.Equal(HeroEntity.Instance.Diamond.ToString(), TopWidget.Instance.transform.FindChild("DiamondLabel").GetComponent<UILabel>().text);
        Assert.True(SetUpGameSingleton.Instance.IsNearView);
        Assert.True(UICamera.mainCamera.GetComponent<AudioSource>().isPlaying);
        File.Delete(prefs);
    }

    [Fact]
    public void LevelOneIsReachedThroughMapAndPropSelect()
    {
        HeroEntity.Instance.dicNormalMatchInfo[2].IsOpenLock = false;
        OpenMapSelect();
        Assert.StartsWith("Chapter 1", Host.Find(MapItem + "/DesLabel").GetComponent<UILabel>().text);
        Program.Run("tap \"" + MapItem + "/Level2\"");
        Program.Run("wait 1");
        Assert.Null(Host.Find("UI Root/PropSelectWidget(Clone)"));
        Program.Run("tap \"" + MapItem + "/Level1\"");
        Program.Run("wait 1");
        Program.Run("tap \"UI Root/PropSelectWidget(Clone)/StartBtn\"");
        Program.Run("wait 1");

        Assert.Equal("DynLoadingScenes", Application.loadedLevelName);
        Assert.Equal(1, GameManager.Instance.SelectedMatchLevel);
        Assert.Equal(eMatchLevelType.Normal, GameManager.Instance.SelectedMatchLevelType);
    }

    [Fact]
    public void PropCardBuysOneArmorThenPicksItForTheMatch()
    {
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
        Assert.Equal(900, HeroEntity.Instance.GoldCoin);
        Assert.Equal(1, armor.Count);
        Assert.False(HeroEntity.Instance.MySelectPropDic.ContainsKey(ePropName.eAddHp));
        Program.Run("tap " + card);

        Assert.Equal(900, HeroEntity.Instance.GoldCoin);
        Assert.True(HeroEntity.Instance.MySelectPropDic.ContainsKey(ePropName.eAddHp));
        Assert.Equal("1", Host.Find("UI Root/PropSelectWidget(Clone)/Scroll View/Grid/PropItem_eAddHp/NumBG/PropNumLabel").GetComponent<UILabel>().text);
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
}
