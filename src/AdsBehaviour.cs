/*
 * Splits ad requests between Unity Ads and AdMob, falling back to the other network when the first
 * has nothing ready. Start stores this component in the static Instance. AdmobAds.admobAds and
 * UnityAds.unityads must already be set by their own Start before any method here runs. lastTime
 * records every show request. When the app regains focus or resumes, an interstitial is shown only
 * if ads are not removed and at least 2 seconds have passed since that request.
 */
using UnityEngine;

public class AdsBehaviour : MonoBehaviour {

    public static AdsBehaviour Instance;

    /// <summary>
    /// Time of the latest show request, compared against in showAllAdsFromFocus.
    /// </summary>
    float lastTime=0;

    // Use this for initialization
    void Start () {
        Instance=this;
    }

    public void ShowRewordAds()
    {
        lastTime = Time.time;
        // Random.Range with int bounds excludes the maximum, so this yields 0 or 1 and picks
        // either order with equal chance.
        if (Random.Range(0,2)==0)
        {
            if (!UnityAds.unityads.ShowRewordAds())
            {
                AdmobAds.admobAds.ShowAdMobRewardVideo();
            }
        }
        else
        {
            if (!AdmobAds.admobAds.ShowAdMobRewardVideo())
            {
                UnityAds.unityads.ShowRewordAds();
            }
        }
    }

    /// <summary>
    /// Always tries Unity Ads first and AdMob second.
    /// </summary>
    public void ShowRewordAdsChartboost()
    {
        lastTime = Time.time;
        if (!UnityAds.unityads.ShowRewordAds())
        {
            AdmobAds.admobAds.ShowAdMobRewardVideo();
        }
    }


    private int showAdsCount = 0;

    public void showAllAds(System.Action action)
    {
        lastTime = Time.time;
        // i is 0 or 1, and on the very first call it is forced to 1.
        int i = Random.Range(0, 2);
        bool showAds=true;

        if (showAdsCount==0)
        {
            i = 1;
        }
        switch (i)
        {

            case 0:
                showAds = showAdMobInterstitial(action);
                break;

            case 1:
                showAds = showAdMobInterstitial(action);
                break;
        }
        showAdsCount++;
        // showAdMobInterstitial returns false on both of its paths, so the action is never run
        // here. AdmobAds runs it on close, on timeout, or at once when nothing was ready.
        if (showAds)
        {
            if (action != null)
            {
                action.Invoke();
            }
        }

    }

    /// <summary>
    /// When AdMob has no interstitial ready (AdmobAds has then already run the action), a Unity Ads
    /// interstitial is shown instead.
    /// </summary>
    bool showAdMobInterstitial(System.Action action)
    {
        if (!AdmobAds.admobAds.showAdMobInterstitial(action))
        {
            UnityAds.unityads.ShowAds();
            return false;
        }
        return false;
    }

    public bool showAdMobInterstitialOnly(System.Action action)
    {
        lastTime = Time.time;
        return AdmobAds.admobAds.showAdMobInterstitialOnly(action);
    }



    /// <summary>
    /// If Unity Ads shows, this tops up AdMob's interstitials, runs the action right away and
    /// returns true. Otherwise the AdMob interstitial takes over the action and this returns false.
    /// </summary>
    public bool showUnityAds(System.Action action)
    {
        lastTime = Time.time;
        if (!UnityAds.unityads.ShowAds())
        {

            AdmobAds.admobAds.showAdMobInterstitialOnly(action);
            return false;
        }
        else
        {
            AdmobAds.admobAds.loadAdmob();
            if (action != null)
            {
                action.Invoke();
            }
            return true;
        }
        
    }

    public void displayBanner()
    {
        AdmobAds.admobAds.displayAdmobBanner();
    }


    public void hideBanner()
    {
        AdmobAds.admobAds.hideAdmobBanner();
    }

    public void showAllAdsFromFocus()
    {
        // Every show call sets lastTime, so regaining focus within 2 s of one shows no further ad.
        // With ads removed, none shows.
        if (!PlayerManager.Instance.RemoveAds && Time.time-lastTime>=2)
        {
            lastTime = Time.time;
            showAllAds(null);
            // Cleared right after, so the close handler and timeout of the ad just shown treat it
            // as already finished.
            AdmobAds.bShowAdmobIng = false;
        }
    }


    /// <summary>
    /// A focus gain and a resume can both fire on one return to the app. The first call sets
    /// lastTime, so the 2-second check stops the second from showing another ad.
    /// </summary>
    void OnApplicationFocus(bool b)
    {
        if (b)
        {
            if (Instance!=null)
            {
                Instance.showAllAdsFromFocus();
            }
  
        }
        Debug.Log("OnApplicationFocus" + b);
    }

    void OnApplicationPause(bool b)
    {
        if (!b)
        {
            if (Instance != null)
            {
                Instance.showAllAdsFromFocus();
            }
        }
        Debug.Log("OnApplicationPause" + b);
    }

}
