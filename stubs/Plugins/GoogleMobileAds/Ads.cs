// Stand-in for the Google Mobile Ads (AdMob) plug-in: ads load on a later frame, and a shown ad closes (after its reward) on a later frame.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class Reward : EventArgs { }

    // What interstitial and rewarded ads share: one load at a time, then one show per load.
    public abstract class FullScreenAd
    {
        public event EventHandler<EventArgs> OnAdClosed;
        protected bool loaded, loading;

        protected void Load()
        {
            if (loaded || loading) return;
            loading = true;
            // Every load succeeds a frame later here, while the real plug-in fetches the ad over
            // the network and can fail.
            PluginRunner.Later(() => { loading = false; loaded = true; });
        }

        public bool IsLoaded() { return loaded; }

        protected void Show(string log, Action beforeClose)
        {
            if (!loaded) return;
            loaded = false;
            AdLog.shown.Add(log);
            // The ad closes by itself a frame later, with the reward always given first; a real ad
            // stays up until the user closes it.
            PluginRunner.Later(() =>
            {
                if (beforeClose != null) beforeClose();
                if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
            });
        }
    }

    public class InterstitialAd : FullScreenAd
    {
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) { Load(); }
        public void Show() { Show("admob interstitial", null); }
    }

    public class RewardBasedVideoAd : FullScreenAd
    {
        public event EventHandler<Reward> OnAdRewarded;

        public static RewardBasedVideoAd Instance
        {
            get
            {
                PluginRunner r = PluginRunner.Get();
                if (r.rewarded == null) r.rewarded = new RewardBasedVideoAd();
                return r.rewarded;
            }
        }

        RewardBasedVideoAd() { }

        public void LoadAd(AdRequest request, string adUnitId) { Load(); }

        public void Show()
        {
            Show("admob rewarded", () =>
            {
                if (OnAdRewarded != null) OnAdRewarded(this, new Reward());
            });
        }
    }

    public class BannerView
    {
        bool loaded, hidden;

        /// <summary>
        /// The arguments are ignored here; a real banner uses them.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        // A banner appears by itself once loaded, unless hidden.
        public void LoadAd(AdRequest request)
        {
            PluginRunner.Later(() =>
            {
                loaded = true;
                if (!hidden) AdLog.shown.Add("admob banner");
            });
        }

        public void Show()
        {
            if (loaded && hidden) AdLog.shown.Add("admob banner");
            hidden = false;
        }

        public void Hide() { hidden = true; }
    }
}
