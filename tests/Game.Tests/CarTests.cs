/*
 * Drives the garage menu with Program commands and Host input to check car browsing, camera orbit,
 * buying and upgrading, the recharge panel and the endless-mode cooldown. Each test boots the game
 * first. HeroEntity, its car entities and the cooldown clock are shared singletons, so tests set
 * the ownership, levels, coins and cooldowns they count on, and several put them back in finally
 * blocks. Screen text is checked by searching the "path: text" lines that Program.Run("screen")
 * returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class CarTests
{
    [Fact]
    public void GarageBrowsingWrapsAndTheShowcaseCarComesBackAtTheNextStart()
    {
        string prefs = Path.GetTempFileName();
        Program.Boot(prefs);
        // The sign-in widget is closed before the start button is tapped.
        Program.Run("tap \"UI Root/SignedInWidget(Clone)/SignedInSpriteBg/BackBtn\"");
        // Run answers a tap with text that starts with "tapped" when the tap landed, so the test
        // fails here if the home page did not take it.
        Assert.StartsWith("tapped", Program.Run("tap \"UI Root/HomePageWidget(Clone)/StartBtn\""));
        Program.Run("wait 1");
        // Browsing follows MyCarList order with wrap-around: Btn_goPre from the first car shows
        // the last one, and two Btn_goNext taps then go last → 0 → 1, which is why index 1 is
        // checked below.
        List<CarEntity> cars = HeroEntity.Instance.MyCarList;

        Program.Run("tap \"UI Root/CarParkWidget(Clone)/RightWidget/Btn_goPre\"");
        Program.Run("wait 1");
        Assert.Contains("CarNameLabel: " + cars[cars.Count - 1].Name, Program.Run("screen"));
        Program.Run("tap \"UI Root/CarParkWidget(Clone)/RightWidget/Btn_goNext\"");
        Program.Run("tap \"UI Root/CarParkWidget(Clone)/RightWidget/Btn_goNext\"");
        // Browsing alone writes the shown car's ResName under this key, and the next boot reads it
        // back.
        Assert.Equal(cars[1].ResName, PlayerPrefs.GetString("HeroEntity_OldCarResName"));

        // Booting again with the same prefs file stands for the next start: the saved car must be
        // spawned under Car/ and become CurrentCar.
        Program.Boot(prefs);
        Program.Run("wait 1");
        Assert.NotNull(Host.Find("Car/" + cars[1].ResName + "(Clone)"));
        Assert.Same(cars[1], HeroEntity.Instance.CurrentCar);
        File.Delete(prefs);
    }

    /// <summary>
    /// Path prefix shared by the garage widget's buttons and labels in the tests below.
    /// </summary>
    private const string Garage = "UI Root/CarParkWidget(Clone)/";

    /// <summary>Moves the held pointer into the top ninth of the screen after that many frames.</summary>
    private class DragToTop : MonoBehaviour
    {
        public int Frames;

        private void Update()
        {
            // The pre-decrement moves the pointer only on the Frames-th Update; after that Frames
            // goes negative and never reaches zero again.
            if (--Frames == 0)
            {
                Host.MousePosition = new Vector3(640f, 700f, 0f);
            }
        }
    }

    [Fact]
    public void GarageDragOrbitsTheCarOnlyInTheMiddleBand()
    {
        Program.Boot(null);
        Program.Run("tap \"UI Root/HomePageWidget(Clone)/StartBtn\"");
        Program.Run("wait 1");
        Transform camera = BeforeInGameController.Instance.MainCamera.transform;
        float yaw = camera.eulerAngles.y;
        // Mouse X held at 1 with the pointer at mid-screen starts the drag inside the band. The
        // helper below moves the pointer to the top after 3 of the 30 pressed frames.
        Host.SetAxis("Mouse X", 1f);
        Host.MousePosition = new Vector3(640f, 360f, 0f);
        new GameObject("Drag").AddComponent<DragToTop>().Frames = 3;
        try
        {
            // 3 degrees a frame while in the band (each frame turns by the last frame's drag), none
            // once the drag goes on in the top ninth.
            Host.Press(30);
            // Three turning frames at 3 degrees each give 9 degrees. The range only allows for
            // float error.
            Assert.InRange(camera.eulerAngles.y - yaw, 8.9f, 9.1f);
        }
        finally
        {
            // The axis and pointer are host-wide, so they are put back to rest even when the
            // assert fails; otherwise later tests would see a drag.
            Host.SetAxis("Mouse X", 0f);
            Host.MousePosition = Vector3.zero;
        }
    }

    [Fact]
    public void GarageBuysACarWithItsPriceAndUpgradesItWithCoins()
    {
        Program.Boot(null);
        HeroEntity hero = HeroEntity.Instance;
        CarEntity car = hero.GetCarEntity("JMM_A_01");
        // The car is made unowned at level 0, and the hero gets exactly the buy price
        // (DicCarConfig[1] gold) and the first upgrade price (DicCarConfig[2] copper). Both
        // balances must therefore end at 0.
        car.IsPlayerGeted = false;
        car.Level = 0;
        hero.GoldCoin = car.DicCarConfig[1].GoldCoinPrice;
        hero.CopperCoin = car.DicCarConfig[2].CopperCoinPrice;
        try
        {
            Program.Run("tap \"UI Root/HomePageWidget(Clone)/StartBtn\"");
            Program.Run("wait 1");
            // Two Next taps bring the garage to the car under test; the name and price checks
            // below confirm it.
            Program.Run("tap \"" + Garage + "RightWidget/Btn_goNext\"");
            Program.Run("tap \"" + Garage + "RightWidget/Btn_goNext\"");
            Program.Run("wait 1");
            string screen = Program.Run("screen");
            Assert.Contains("CarNameLabel: Road Hog", screen);
            Assert.Contains("CoinNumLabel: " + car.DicCarConfig[1].GoldCoinPrice, screen);

            // Buying goes through the SureBuyPanel confirm. Afterwards the car must be owned at
            // level 1, paid in full and current.
            Program.Run("tap \"" + Garage + "RightWidget/BuyOrUpgradBtn\"");
            Program.Run("tap \"UI Root/SureBuyPanel(Clone)/SureBtn\"");
            Assert.True(car.IsPlayerGeted);
            Assert.Equal(1, car.Level);
            Assert.Equal(0, hero.GoldCoin);
            Assert.Same(car, hero.CurrentCar);
            Assert.Contains("Congratulations, you've got:Road Hog *1", Program.Run("screen"));

            // An upgrade takes no confirm tap. Once at level 2, the labels must show level 2's HP
            // and the next level's (DicCarConfig[3]) copper price.
            Program.Run("tap \"" + Garage + "RightWidget/BuyOrUpgradBtn\"");
            Program.Run("wait 2");
            Assert.Equal(2, car.Level);
            Assert.Equal(0, hero.CopperCoin);
            screen = Program.Run("screen");
            Assert.Contains("HpSlider/Label: " + car.DicCarConfig[2].RedValue, screen);
            Assert.Contains("ReformSlider/Label: 2", screen);
            Assert.Contains("CoinNumLabel: " + car.DicCarConfig[3].CopperCoinPrice, screen);
        }
        finally
        {
            // HeroEntity outlives this test, so ownership, level and the current car go back to
            // where other tests expect them.
            car.IsPlayerGeted = false;
            car.Level = 0;
            hero.CurrentCar = hero.MyCarList[0];
        }
    }

    [Fact]
    public void GarageUpgradeShortOfCoinsOpensTheRechargePanel()
    {
        Program.Boot(null);
        HeroEntity hero = HeroEntity.Instance;
        CarEntity car = hero.MyCarList[0];
        car.IsPlayerGeted = true;
        car.Level = 1;
        // One coin short of the level-2 price: the upgrade must change neither the level nor the
        // balance, and must open the recharge panel instead.
        hero.CopperCoin = car.DicCarConfig[2].CopperCoinPrice - 1;
        Program.Run("tap \"UI Root/HomePageWidget(Clone)/StartBtn\"");
        Program.Run("wait 1");

        Program.Run("tap \"" + Garage + "RightWidget/BuyOrUpgradBtn\"");
        Assert.Equal(1, car.Level);
        Assert.Equal(car.DicCarConfig[2].CopperCoinPrice - 1, hero.CopperCoin);
        Assert.NotNull(IsInRechargePanel.Instance);
        Assert.Contains("IsInRechargePanel(Clone)/MessageLabel: Not enough coins", Program.Run("screen"));
    }

    [Fact]
    public void EndlessRunStartsFromTheModeMenuAndItsButtonCoolsDownAfter()
    {
        Program.Boot(null);
        HeroEntity.Instance.CurrentCar = HeroEntity.Instance.MyCarList[0];
        HeroEntity.Instance.CurrentCar.IsPlayerGeted = true;
        HeroEntity.Instance.CurrentCar.Level = 1;
        GameTimeCoolSingleton clock = GameTimeCoolSingleton.Instance;
        // A cooldown start of DateTime.MaxValue leaves the endless button usable, as the tap below
        // shows.
        clock.StartGameTimeCd(eMatchLevelType.CarEndLess, DateTime.MaxValue);
        string endless = "tap \"" + Garage + "BottonWidget/CarEndLessModeBtn\"";
        try
        {
            Program.Run("tap \"UI Root/HomePageWidget(Clone)/StartBtn\"");
            Program.Run("wait 1");
            Program.Run("tap \"" + Garage + "BottonWidget/ModelSelectBtn\"");
            Program.Run(endless);
            Assert.Equal(eMatchLevelType.CarEndLess, GameManager.Instance.SelectedMatchLevelType);
            Program.Run("tap \"UI Root/PropSelectWidget(Clone)/StartBtn\"");
            // The prop card's start loads DynLoadingScenes first. After the 3.5 s wait and the aim
            // at the loading widget, the car-mode controller must exist.
            Assert.Equal("DynLoadingScenes", Application.loadedLevelName);
            Program.Run("wait 3.5");
            Program.Run("aim \"UI Root/LoadingScenesWidget\"");
            Assert.NotNull(GameManager.Instance.CarModeCtrl);
            Program.Run("wait 4");
            Program.Run("tap \"UI Root/TheCarModeUICourseWidget(Clone)/Btn\"");

            // The run's three minutes end it; the menu comes back on the garage, the button shut.
            Program.Run("wait 185");
            // The 185 s wait covers the 180 s run plus a few seconds for the menu to come back.
            Assert.Equal("BeforeInGame", Application.loadedLevelName);
            Program.Run("tap \"" + Garage + "BottonWidget/ModelSelectBtn\"");
            // Just after the run the cooldown label reads 09: minutes, and the endless button must
            // open no prop card.
            Assert.Contains("CarEndLessModeBtn/CdLabel: 09:", Program.Run("screen"));
            Program.Run(endless);
            Assert.Null(Host.Find("UI Root/PropSelectWidget(Clone)"));

            // A start 11 minutes back is past that cooldown, so the label must be gone and the
            // button must open the prop card again.
            clock.StartGameTimeCd(eMatchLevelType.CarEndLess, DateTime.Now.AddMinutes(-11));
            Program.Run("wait 0.1");
            Assert.DoesNotContain("CarEndLessModeBtn/CdLabel", Program.Run("screen"));
            Program.Run(endless);
            Assert.NotNull(Host.Find("UI Root/PropSelectWidget(Clone)"));
        }
        finally
        {
            // Resets the cooldown to MaxValue even on failure, so later tests find the endless
            // button open.
            clock.StartGameTimeCd(eMatchLevelType.CarEndLess, DateTime.MaxValue);
        }
    }
}
