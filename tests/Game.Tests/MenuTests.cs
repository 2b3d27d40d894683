using System;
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
}
