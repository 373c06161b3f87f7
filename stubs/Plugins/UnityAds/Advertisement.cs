// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements): ready a frame after Initialize; a shown ad finishes on a later frame.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static void Initialize(string gameId, bool testMode)
        {
            PluginRunner r = PluginRunner.Get();
            if (r.unityInitialized) return;
            r.unityInitialized = true;
            PluginRunner.Later(() => r.unityReady = true);
        }

        public static bool IsReady(string placementId)
        {
            // placementId is ignored here; Unity checks readiness per placement.
            PluginRunner r = PluginRunner.Get();
            return r.unityReady && !r.unityShowing;
        }

        public static void Show(string placementId) { Show(placementId, null); }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            bool ready = IsReady(placementId);
            PluginRunner r = PluginRunner.Get();
            if (ready)
            {
                r.unityShowing = true;
                AdLog.shown.Add("unity " + placementId);
            }
            PluginRunner.Later(() =>
            {
                if (ready) r.unityShowing = false;
                if (showOptions != null && showOptions.resultCallback != null)
                    showOptions.resultCallback(ready ? ShowResult.Finished : ShowResult.Failed);
            });
        }
    }
}
