using UnityEngine;

/// <summary>
/// Frame time that keeps running while the game is paused (timeScale 0).
/// </summary>
public class TimeWJ
{
    public static float DeltaTime
    {
        get { return Time.unscaledDeltaTime; }
    }
}
