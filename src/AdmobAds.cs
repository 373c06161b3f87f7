/*
 * Loads and shows AdMob ads: a bottom banner, a rewarded video that grants a reward through
 * GameInterface, and up to three interstitial slots that take turns, so one can load while another
 * is shown. Start stores this component in the static admobAds, which other classes use to reach
 * it, and preloads the primary interstitial and the reward video. Showing an interstitial stores a
 * callback in OnEventTrg. That callback runs when the ad closes, when the 2-second CheckTimeOut
 * expires, or at once if no interstitial was ready. The shared flag bShowAdmobIng keeps the close
 * handler and the timeout from both running it.
 */
using UnityEngine;
using System.Collections;
using System;
using GoogleMobileAds.Api;

public class AdmobAds : MonoBehaviour
{
    /// <summary>
    /// Taken from the shared RewardBasedVideoAd.Instance each time loadAdMobRewardVideo runs.
    /// </summary>
    public GoogleMobileAds.Api.RewardBasedVideoAd rewardBasedVideo;


    /// <summary>
    /// Primary interstitial slot, created in Start; CheckInterstitialLoaded and both show methods
    /// read it without a null check, so Start must have run first.
    /// </summary>
    private static GoogleMobileAds.Api.InterstitialAd interstitial;

    /// <summary>
    /// Read from AdsIds once, when the class is first initialized.
    /// </summary>
    public static string BANNERID = AdsIds.admobBannerId;

    public static string INTERSID = AdsIds.admobFullId;
    /// <summary>
    /// Null until Start runs, so callers such as AdsBehaviour depend on this component having
    /// started.
    /// </summary>
    public static AdmobAds admobAds = null;
    /// <summary>
    /// True from the moment an interstitial is shown until its callback has run through either the
    /// close handler or the timeout.
    /// </summary>
    public static bool bShowAdmobIng = false;
    /// <summary>
    /// Callback for the current interstitial request; each show call replaces it through InitEvent.
    /// </summary>
    private Action OnEventTrg;
    // Use this for initialization


    private void Start()
    {
        admobAds = this;

        loadAdMobInterstitial();
        loadAdMobRewardVideo();

    }

    public void loadAdMobRewardVideo()
    {
        rewardBasedVideo = RewardBasedVideoAd.Instance;

        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;

        // Load a video and show it once it's loaded.
        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, AdsIds.admobRewardId);
    }


    /// <summary>
    /// Passes 5000, but GameImpWj chooses the actual reward from GameContext. Requests the next
    /// video at once so one is ready for the following show.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, EventArgs args)
    {
        GameInterface.gameInterface.AddCoins(5000);
        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, AdsIds.admobRewardId);
    }

    /// <summary>
    /// Returns true only when a loaded video was shown. Otherwise it starts a new load and returns
    /// false, which AdsBehaviour uses to fall back to Unity Ads.
    /// </summary>
    public bool ShowAdMobRewardVideo()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            Debug.Log("ShowAdMobRewardVideoShowAdMobRewardVideoShowAdMobRewardVideo");
            rewardBasedVideo.Show();
            return true;
        }
        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, AdsIds.admobRewardId);
        return false;
    }

    public static BannerView _bannerView = null;

    /// <summary>
    /// Each call builds a new BannerView and replaces the static one. Any exception from creating
    /// or loading it is caught and ignored.
    /// </summary>
    public void showBanner()
    {
        try
        {
            _bannerView = new BannerView(BANNERID, AdSize.Banner, AdPosition.Bottom);

            AdRequest adRequest = new AdRequest.Builder()
                .Build();
            _bannerView.LoadAd(adRequest);
        }
        catch (Exception)
        {

        }
    }


    public void displayAdmobBanner()
    {
        // Stays null until showBanner has been called.
        if (_bannerView != null)
        {
            _bannerView.Show();
        }
    }
    public void hideAdmobBanner()
    {
        if (_bannerView != null)
        {
            _bannerView.Hide();
        }
    }

    /// <summary>
    /// Backup slots that stay null until their first load, which is why every check on them tests
    /// for null first.
    /// </summary>
    private static InterstitialAd interstitial2 = null;
    private static InterstitialAd interstitial0 = null;

    /// <summary>
    /// Loads the primary slot only when none of the three slots has an ad ready.
    /// </summary>
    public void loadAdmob()
    {
        if (!CheckInterstitialLoaded())
        {
            loadAdMobInterstitial();
        }
    }

    public bool CheckInterstitialLoaded()
    {
        if (interstitial.IsLoaded())
        {
            return true;
        }
        if (interstitial2 != null && interstitial2.IsLoaded())
        {
            return true;
        }
        if (interstitial0 != null && interstitial0.IsLoaded())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Tries the slots in the order primary, 2, then 0. Showing the primary starts a load into slot
    /// 2, and showing slot 2 or 0 reloads the primary, so the next call finds a fresh ad. Example:
    /// the primary is loaded after Start, so it is shown, slot 2 starts loading, the flag turns
    /// true and the timeout begins. If no slot is ready, slot 0 starts loading and the callback
    /// runs before this returns false.
    /// </summary>
    public bool showAdMobInterstitial(Action action)
    {
        bShowAdmobIng = false;
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            loadAdMobInterstitial2();
            bShowAdmobIng = true;
        }
        else if (interstitial2 != null && interstitial2.IsLoaded())
        {
            interstitial2.Show();
            loadAdMobInterstitial();
            bShowAdmobIng = true;
        }
        else if (interstitial0 != null && interstitial0.IsLoaded())
        {
            interstitial0.Show();
            loadAdMobInterstitial();
            bShowAdmobIng = true;
        }
        else
        {
            loadAdMobInterstitial0();
            bShowAdmobIng = false;
        }

        // Has to come before the coroutine or the direct call below, because both read OnEventTrg.
        InitEvent(action);
        if (bShowAdmobIng)
        {
     
            // Stopping by name first makes the 2-second window count from this show rather than an
            // earlier one.
            StopCoroutine("CheckTimeOut");
            StartCoroutine("CheckTimeOut");
        }
        else
        {
            if (OnEventTrg != null)
            {
                OnEventTrg.Invoke();
            }
        }

        return bShowAdmobIng;
    }

    /// <summary>
    /// Uses the same slot order, reloads and callback handling as showAdMobInterstitial.
    /// </summary>
    public bool showAdMobInterstitialOnly(Action action)
    {
        bShowAdmobIng = false;
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            loadAdMobInterstitial2();
            bShowAdmobIng = true;
        }
        else if (interstitial2 != null && interstitial2.IsLoaded())
        {
            interstitial2.Show();
            loadAdMobInterstitial();
            bShowAdmobIng = true;
        }
        else if (interstitial0 != null && interstitial0.IsLoaded())
        {
            interstitial0.Show();
            loadAdMobInterstitial();
            bShowAdmobIng = true;
        }
        else
        {
            loadAdMobInterstitial0();
            bShowAdmobIng = false;
        }

        InitEvent(action);
        if (bShowAdmobIng)
        {
            StopCoroutine("CheckTimeOut");
            StartCoroutine("CheckTimeOut");
        }
        else
        {
            if (OnEventTrg != null)
            {
                OnEventTrg.Invoke();
            }
        }

        return bShowAdmobIng;
    }

    /// <summary>
    /// Each load creates a new ad object and attaches HandleOnAdClosed, so closing an ad from any
    /// slot reaches the same handler.
    /// </summary>
    public void loadAdMobInterstitial()
    {
        interstitial = new InterstitialAd(INTERSID);
        AdRequest adRequest = new AdRequest.Builder()
            .Build();
        interstitial.LoadAd(adRequest);
        interstitial.OnAdClosed += HandleOnAdClosed;
    }

    public void loadAdMobInterstitial2()
    {
        interstitial2 = new InterstitialAd(INTERSID);
        AdRequest adRequest = new AdRequest.Builder()
            .Build();
        interstitial2.LoadAd(adRequest);
        interstitial2.OnAdClosed += HandleOnAdClosed;
    }

    public void loadAdMobInterstitial0()
    {
        interstitial0 = new InterstitialAd(INTERSID);
        AdRequest adRequest = new AdRequest.Builder()
            .Build();
        interstitial0.LoadAd(adRequest);
        interstitial0.OnAdClosed += HandleOnAdClosed;
    }


    /// <summary>
    /// Must run before a show's callback can fire, since both the timeout and the close handler
    /// invoke whatever is stored here.
    /// </summary>
    public void InitEvent(Action action)
    {
        OnEventTrg = action;

    }
    /// <summary>
    /// Checks every 0.2 s. It ends quietly if the close handler clears the flag first; otherwise it
    /// runs the callback itself. Example: an ad shown at time 10 is checked at 10.0, 10.2 and so
    /// on, and the callback runs at the first check where the elapsed time reaches at least 2.
    /// </summary>
    IEnumerator CheckTimeOut()
    {

        float startTime = Time.time;
        while (bShowAdmobIng)
        {
            if (Time.time - startTime >= 2)
            {
                if (bShowAdmobIng)
                {
                    if (OnEventTrg != null)
                    {
                        // The flag is cleared first so HandleOnAdClosed does not run the action a
                        // second time.
                        bShowAdmobIng = false;

                        OnEventTrg.Invoke();

                        Debug.Log("CheckTimeOut OnEventTrg");
                    }
                }
                // Leaves after 2 s even when no callback was stored.
                break;
            }
            yield return new WaitForSeconds(0.2f);

        }

    }

    /// <summary>
    /// Runs the callback only while the flag is still set, meaning the timeout has not already run
    /// it.
    /// </summary>
    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        if (bShowAdmobIng)
        {
            if (OnEventTrg != null)
            {
                bShowAdmobIng = false;
                OnEventTrg.Invoke();
                Debug.Log("HandleOnAdClosed +OnEventTrg");
            }
        }
    }



}
