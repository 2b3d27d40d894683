/*
 * Reports the running platform as an ePlatfromType through one shared instance, and works it out
 * again on every read, with nothing cached.
 */
using UnityEngine;

/// <summary>
/// The platform the game runs on, from the engine's Application.platform.
/// </summary>
public class PlatfromCtr
{
    public static readonly PlatfromCtr Instance = new PlatfromCtr();

    private PlatfromCtr()
    {
    }

    public ePlatfromType PlatfromType
    {
        get
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    return ePlatfromType.eAndroid;
                case RuntimePlatform.IPhonePlayer:
                    return ePlatfromType.eIphone;
                // Any other platform, the editor and desktop players included, counts as eWin.
                default:
                    return ePlatfromType.eWin;
            }
        }
    }
}
