// Stand-in for NGUI's RealTime: time that runs whatever Time.timeScale is.
using UnityEngine;

public static class RealTime
{
    public static float time => Time.realtimeSinceStartup;

    public static float deltaTime => Time.unscaledDeltaTime;
}
