// Stand-in for the plug-ins' own frame loop: one hidden behaviour, kept across scenes, that ticks tweens and ads.
using System;
using System.Collections.Generic;
using UnityEngine;

public class PluginRunner : MonoBehaviour
{
    static PluginRunner current;
    readonly List<Func<bool>> jobs = new List<Func<bool>>();

    // Per-launch plug-in state: a new runner (a new launch) starts it afresh.
    internal GoogleMobileAds.Api.RewardBasedVideoAd rewarded;
    internal bool unityInitialized, unityReady, unityShowing;

    public static PluginRunner Get()
    {
        if (current == null)
        {
            GameObject go = new GameObject("[Plugins]");
            DontDestroyOnLoad(go);
            current = go.AddComponent<PluginRunner>();
        }
        return current;
    }

    // Runs job once a frame until it returns true.
    public static void Every(Func<bool> job) { Get().jobs.Add(job); }

    // Runs action on a later frame.
    public static void Later(Action action)
    {
        int ticks = 0;
        Every(() => { if (++ticks < 2) return false; action(); return true; });
    }

    void Update()
    {
        foreach (Func<bool> job in jobs.ToArray())
            if (job()) jobs.Remove(job);
    }
}
