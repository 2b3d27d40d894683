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
        Program.Run("tap \"UI Root/SignedInWidget(Clone)/SignedInSpriteBg/BackBtn\"");
        Assert.StartsWith("tapped", Program.Run("tap \"UI Root/HomePageWidget(Clone)/StartBtn\""));
        Program.Run("wait 1");
        List<CarEntity> cars = HeroEntity.Instance.MyCarList;

        Program.Run("tap \"UI Root/CarParkWidget(Clone)/RightWidget/Btn_goPre\"");
        Program.Run("wait 1");
        Assert.Contains("CarNameLabel: " + cars[cars.Count - 1].Name, Program.Run("screen"));
        Program.Run("tap \"UI Root/CarParkWidget(Clone)/RightWidget/Btn_goNext\"");
        Program.Run("tap \"UI Root/CarParkWidget(Clone)/RightWidget/Btn_goNext\"");
        Assert.Equal(cars[1].ResName, PlayerPrefs.GetString("HeroEntity_OldCarResName"));

        Program.Boot(prefs);
        Program.Run("wait 1");
        Assert.NotNull(Host.Find("Car/" + cars[1].ResName + "(Clone)"));
        Assert.Same(cars[1], HeroEntity.Instance.CurrentCar);
        File.Delete(prefs);
    }
}
