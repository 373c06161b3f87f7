/*
 * Wraps Unity Ads. Start stores this component in the static unityads and initializes the SDK with
 * AdsIds.unityId. ShowAds shows the "video" placement and ShowRewordAds the "rewardedVideo"
 * placement. Each returns false without showing when its placement is not ready, which lets
 * AdsBehaviour fall back to AdMob. Only rewarded shows report a result: Finished grants the reward
 * through GameInterface, while Skipped or Failed only logs.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds : MonoBehaviour {

    public static UnityAds unityads=null;

    /// <summary>
    /// Passed to Advertisement.Initialize as its test-mode argument.
    /// </summary>
    private bool enableTestMode=false;

    /// <summary>
    /// Overwritten by each show call before it checks readiness.
    /// </summary>
    string zoneId="video";


    // Use this for initialization
    void Start () {
        unityads = this;

        // Initialize in awake or in start (only call it once)
        Advertisement.Initialize(AdsIds.unityId, enableTestMode);
    }
    
   public bool ShowAds()
    {

        this.zoneId = "video";
        if(Advertisement.IsReady(zoneId))
        {
            Advertisement.Show(zoneId);
            return true;
        }
        return false;
    }

    public bool ShowRewordAds()
    {


        this.zoneId = "rewardedVideo";
        if (Advertisement.IsReady(zoneId))
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;
            Advertisement.Show(zoneId, options);
            return true;
        }
        return false;
    }


    /// <summary>
    /// Registered only for rewarded shows, so plain interstitials never grant anything.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                GameInterface.gameInterface.AddCoins(5000);
                break;
            case ShowResult.Skipped:
                Debug.LogWarning("Video was skipped.");
                break;
            case ShowResult.Failed:
                Debug.LogError("Video failed to show.");
                break;
        }
    }
}
